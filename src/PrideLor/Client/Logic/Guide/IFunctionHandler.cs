
namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// Implementers receive the continue and stop calls when a function guide must resume or halt
    /// outside its normal flow.
    /// </summary>
    public interface IFunctionHandler
    {
        /// <summary>
        /// 特殊情况下功能引导需要继续
        /// </summary>
        void OnGuideContinue();

        /// <summary>
        /// 特殊情况下功能引导需要停止
        /// </summary>
        void OnGuideStop();
    }
}
