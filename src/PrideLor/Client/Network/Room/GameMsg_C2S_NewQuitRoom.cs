/*
 * Outgoing quit request whose only payload is the m_nQuitTo byte; the encoder writes it unchecked
 * and always reports success.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewQuitRoom : GameMsgBase
    {
        public byte m_nQuitTo;

        public GameMsg_C2S_NewQuitRoom() : base(GameMsgType.MSG_C2S_NewQuitRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nQuitTo);
            return true;
        }
    }
}
