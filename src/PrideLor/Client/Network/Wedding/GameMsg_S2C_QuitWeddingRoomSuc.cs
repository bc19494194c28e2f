/*
 * Server-to-client confirmation of leaving the wedding room; the destination arrives as one byte
 * and is cast straight to EWeddingRoomQuitTo, so a byte matching no member still casts.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_QuitWeddingRoomSuc : GameMsgBase
    {
        public EWeddingRoomQuitTo m_HallId;
        public GameMsg_S2C_QuitWeddingRoomSuc() : base(GameMsgType.MSG_S2C_QuitWeddingRoomSuc)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_HallId = (EWeddingRoomQuitTo)DataIn.GetByte();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitWeddingRoomSuc();
        }
    }
}
