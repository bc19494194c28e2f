/*
 * Server-to-client reply that leaving the wedding room failed, decoded as an m_ErrorType byte then
 * m_Error via GetPerfixString; CreateMsg returns a new empty instance.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_QuitWeddingRoomFail : GameMsgBase
    {
        public byte m_ErrorType = 0;
        public string m_Error = string.Empty;
        public GameMsg_S2C_QuitWeddingRoomFail() : base(GameMsgType.MSG_S2C_QuitWeddingRoomFail)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            m_Error = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitWeddingRoomFail();
        }
    }
}
