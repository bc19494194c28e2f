namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Auction notice with an empty body: the player's bid was outbid.
    /// </summary>
    public class GameMsg_S2C_NoticeAuctionBidSurpassed : GameMsgBase
    {
        public GameMsg_S2C_NoticeAuctionBidSurpassed() : base(GameMsgType.MSG_S2C_NoticeAuctionBidSurpassed)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeAuctionBidSurpassed();
        }
    }
}
