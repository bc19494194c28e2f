/*
 * Client-to-server message carrying a new wedding room password; doEncode writes m_NewPwd as a
 * single string and returns true.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_ChangeWeddingRoomPwd : GameMsgBase
    {
        public string m_NewPwd = string.Empty;
        public GameMsg_C2S_ChangeWeddingRoomPwd() : base(GameMsgType.MSG_C2S_ChangeWeddingRoomPwd)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_NewPwd);
            return true;
        }
    }
}
