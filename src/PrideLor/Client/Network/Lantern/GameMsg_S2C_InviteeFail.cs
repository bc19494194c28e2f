namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// An invitation the main player sent failed; m_strError is the tip key.
    /// </summary>
    public class GameMsg_S2C_InviteeFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_InviteeFail() : base(GameMsgType.MSG_S2C_InviteeFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeFail();
        }
    }
}
