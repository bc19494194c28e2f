/*
 * Client-to-server request to leave the wedding room; doEncode casts m_HallId to a byte, so the
 * destination travels as one byte.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_QuitWeddingRoom : GameMsgBase
    {
        public EWeddingRoomQuitTo m_HallId;
        public GameMsg_C2S_QuitWeddingRoom() : base(GameMsgType.MSG_C2S_QuitWeddingRoom)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_HallId);
            return true;
        }
    }
}
