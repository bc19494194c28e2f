namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// None is 0, meaning no special search; the three real modes are 1 to 3.
    /// </summary>
    public enum MallSpecialSearchType : byte
    {
        None,
        /// <summary>
        /// 团购
        /// </summary>
        GroupBuying,
        /// <summary>
        /// 限量收藏
        /// </summary>
        LimitedEdition,
        /// <summary>
        /// 拍卖行
        /// </summary>
        Auction,
    }
}
