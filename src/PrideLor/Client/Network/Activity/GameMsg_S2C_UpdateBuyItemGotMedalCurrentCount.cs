namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The bought count of one buy-item-for-medal tier changed: the tier, then the count.
    /// </summary>
    public class GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount : GameMsgBase
    {
        public byte m_nIndex = 0;
        public ushort m_nCurrentCount = 0;

        public GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount() : base(GameMsgType.MSG_S2C_UpdateBuyItemGotMedalCurrentCount)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nCurrentCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount();
        }
    }
}
