/*
 * Sends one byte, the room type, when a dancer's music has ended. doEncode writes it and doDecode
 * reads the same single byte back.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A dancer's music has ended.
    /// </summary>
    public class GameMsg_C2S_EndRoom : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_EndRoom() : base(GameMsgType.MSG_C2S_EndRoom)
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
