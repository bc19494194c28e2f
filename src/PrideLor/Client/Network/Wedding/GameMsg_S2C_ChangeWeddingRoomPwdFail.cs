/*
 * Server-to-client reply that a password change failed; doDecode fills m_Error via
 * GetPerfixString, and the static CreateMsg returns a new empty instance to decode into.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_ChangeWeddingRoomPwdFail : GameMsgBase
    {
        public string m_Error = string.Empty;
        public GameMsg_S2C_ChangeWeddingRoomPwdFail() : base(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdFail)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Error = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeWeddingRoomPwdFail();
        }
    }
}
