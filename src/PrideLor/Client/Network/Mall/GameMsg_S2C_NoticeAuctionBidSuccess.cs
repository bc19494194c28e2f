namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Auction notice with an empty body: the player's bid was won.
    /// </summary>
    public class GameMsg_S2C_NoticeAuctionBidSuccess : GameMsgBase
    {
        public GameMsg_S2C_NoticeAuctionBidSuccess() : base(GameMsgType.MSG_S2C_NoticeAuctionBidSuccess)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeAuctionBidSuccess();
        }
    }
}
