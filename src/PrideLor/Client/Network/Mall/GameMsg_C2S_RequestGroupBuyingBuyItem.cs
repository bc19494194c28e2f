namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Joins a group buy; the server checks price, pay type and stock.
    /// </summary>
    public class GameMsg_C2S_RequestGroupBuyingBuyItem : GameMsgBase
    {
        public ushort m_ItemIndex;
        public uint m_ItemID;
        public uint m_BuyCount;

        public GameMsg_C2S_RequestGroupBuyingBuyItem() : base(GameMsgType.MSG_C2S_RequestGroupBuyingBuyItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_ItemIndex);
            DataOut.PutUInt(m_ItemID);
            DataOut.PutUInt(m_BuyCount);
            return true;
        }
    }
}
