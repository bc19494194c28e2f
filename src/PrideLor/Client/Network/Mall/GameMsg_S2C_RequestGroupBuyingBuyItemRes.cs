namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Result of a group-buy request. m_ErrorType 0 is success; the screen picks its tip by the value.
    /// </summary>
    public class GameMsg_S2C_RequestGroupBuyingBuyItemRes : GameMsgBase
    {
        public byte m_ErrorType;
        public RewardItemElem m_Item = new RewardItemElem();
        public uint m_nBuyCount;

        public GameMsg_S2C_RequestGroupBuyingBuyItemRes() : base(GameMsgType.MSG_S2C_RequestGroupBuyingBuyItemRes)
        {
        }

        /// <summary>
        /// Wire order: error type, item, bought count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Item = new RewardItemElem();
            m_Item.doDecode(DataIn);
            m_nBuyCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestGroupBuyingBuyItemRes();
        }
    }
}
