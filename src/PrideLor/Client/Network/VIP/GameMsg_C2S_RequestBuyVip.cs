namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Buys the VIP card m_nVipCardID; the server checks the price and answers with
    /// GameMsg_S2C_RequestBuyVipRes.
    /// </summary>
    public class GameMsg_C2S_RequestBuyVip : GameMsgBase
    {
        public uint m_nVipCardID = 0;

        public GameMsg_C2S_RequestBuyVip() : base(GameMsgType.MSG_C2S_RequestBuyVip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVipCardID);
            return true;
        }
    }
}
