namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The auction states, as the byte MallSpecialData.m_AuctionState holds.
    /// </summary>
    public static class AuctionStateHead
    {
        public const byte kNormalStateComingSoon = 0;
        public const byte kNormalStateOnSale = 1;
        public const byte kNormalStateFinish = 2;
    }
}
