using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// 商场界面中种类的信息接口
    /// </summary>
    public interface IMallUICategoryInfo
    {
        /// <summary>
        /// 种类名称
        /// </summary>
        string CategoryName { get; }

        /// <summary>
        /// 包含的商品类型
        /// </summary>
        GoodsType[] GoodsTypes { get; }
    }
}
