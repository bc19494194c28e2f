namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// An item exchange reward could not be claimed; the reason text.
    /// </summary>
    public class GameMsg_S2C_ExchangeItemFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_ExchangeItemFail() : base(GameMsgType.MSG_S2C_ExchangeItemFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExchangeItemFail();
        }
    }
}
