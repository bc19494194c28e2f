namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Result of an auction bid. m_ErrorType 0 is success; the screen picks its tip by the value.
    /// </summary>
    public class GameMsg_S2C_RequestAuctionBidRes : GameMsgBase
    {
        public byte m_ErrorType;
        public RewardItemElem m_Item = new RewardItemElem();

        public GameMsg_S2C_RequestAuctionBidRes() : base(GameMsgType.MSG_S2C_RequestAuctionBidRes)
        {
        }

        /// <summary>
        /// Wire order: error type, item.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Item = new RewardItemElem();
            m_Item.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestAuctionBidRes();
        }
    }
}
