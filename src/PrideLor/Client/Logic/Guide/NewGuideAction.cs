namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// Byte-backed; None is 0 and the two guide actions are 1 and 2.
    /// </summary>
    public enum NewGuideAction : byte
    {
        /// <summary>
        /// None - For gm command defalut value
        /// </summary>
        None,
        /// <summary>
        /// 引导使用物品
        /// </summary>
        GuideUseItem,
        /// <summary>
        /// 引导购买物品
        /// </summary>
        GuideBuyItem
    }
}
