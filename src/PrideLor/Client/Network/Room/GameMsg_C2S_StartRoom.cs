/*
 * Sends one byte, the room type, when the host starts the match. doEncode writes that byte and
 * doDecode reads it back, so the message round-trips unchanged.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host starts the match.
    /// </summary>
    public class GameMsg_C2S_StartRoom : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_StartRoom() : base(GameMsgType.MSG_C2S_StartRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomType = DataIn.GetByte();
            return true;
        }
    }
}
