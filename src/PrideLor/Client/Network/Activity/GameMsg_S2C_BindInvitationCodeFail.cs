/*
 * Failure notice for binding an invitation code; the whole body is one string.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Binding an invitation code failed; m_strError is the tip key.
    /// </summary>
    public class GameMsg_S2C_BindInvitationCodeFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_BindInvitationCodeFail() : base(GameMsgType.MSG_S2C_BindInvitationCodeFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Only one string is read, and doDecode returns true whatever that string is.
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BindInvitationCodeFail();
        }
    }
}
