namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The inviter information could not be fetched; m_strError is the tip key.
    /// </summary>
    public class GameMsg_S2C_GetInvitationInviterInfoFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetInvitationInviterInfoFail() : base(GameMsgType.MSG_S2C_GetInvitationInviterInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvitationInviterInfoFail();
        }
    }
}
