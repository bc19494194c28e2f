namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// A function guide request: the tip, whether the player may close it, how it shows, the
    /// handler told of continue/stop, and the show type's own parameters in the order
    /// UIFunctionGuideCtrl reads them.
    /// </summary>
    public class FunctionGuideInfo
    {
        public string mTips = string.Empty;
        public bool mCanStop = false;
        public FunctionGuideShowType mShowType = FunctionGuideShowType.Dialog;
        public IFunctionHandler mHandler = null;
        public object[] mParams = new object[0];
    }
}
