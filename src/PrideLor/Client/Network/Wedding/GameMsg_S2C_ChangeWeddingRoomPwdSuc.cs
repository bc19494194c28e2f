/*
 * Server-to-client confirmation of a password change, whose body is the password read with
 * GetPerfixString into m_NewPwd; CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_ChangeWeddingRoomPwdSuc : GameMsgBase
    {
        public string m_NewPwd = string.Empty;
        public GameMsg_S2C_ChangeWeddingRoomPwdSuc() : base(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_NewPwd = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeWeddingRoomPwdSuc();
        }
    }
}
