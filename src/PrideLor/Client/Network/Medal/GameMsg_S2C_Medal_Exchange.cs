namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Result of an exchange (eMedalExchangeRes) and the medal it was for.
    /// </summary>
    public class GameMsg_S2C_Medal_Exchange : GameMsgBase
    {
        public byte m_nErrorCode;
        public int m_nID;

        public GameMsg_S2C_Medal_Exchange()
            : base(GameMsgType.MSG_S2C_MEDAL_EXCHANGE)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            m_nID = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_Exchange();
        }
    }
}
