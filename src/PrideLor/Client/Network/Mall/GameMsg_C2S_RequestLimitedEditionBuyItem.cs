namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Buys one limited-edition item; the server checks price, pay type and stock.
    /// </summary>
    public class GameMsg_C2S_RequestLimitedEditionBuyItem : GameMsgBase
    {
        public ushort m_ItemIndex;
        public uint m_ItemID;

        public GameMsg_C2S_RequestLimitedEditionBuyItem() : base(GameMsgType.MSG_C2S_RequestLimitedEditionBuyItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_ItemIndex);
            DataOut.PutUInt(m_ItemID);
            return true;
        }
    }
}
