namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The auction states, as the byte MallSpecialData.m_AuctionState holds (0: not open, as for
    /// the other sections).
    /// </summary>
    public static class AuctionStateHead
    {
        public const byte kNormalStateComingSoon = 1;
        public const byte kNormalStateOnSale = 2;
        public const byte kNormalStateFinish = 3;
    }
}
