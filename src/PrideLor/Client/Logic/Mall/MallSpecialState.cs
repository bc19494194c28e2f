namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// None is 0; ComingSoon, OnSale and Finished follow as 1, 2 and 3.
    /// </summary>
    public enum MallSpecialState : byte
    {
        None,
        /// <summary>
        /// 即将开卖
        /// </summary>
        ComingSoon,
        /// <summary>
        /// 开放搜索
        /// </summary>
        OnSale,
        /// <summary>
        /// 搜索结束
        /// </summary>
        Finished,
    }
}
