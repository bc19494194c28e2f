/*
 * Builds an outgoing request whose body is two bytes: the room type, then the role room state.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewChangeRoleRoomState : GameMsgBase
    {
        public byte m_nRoomType;
        public byte m_nRoleRoomState;

        public GameMsg_C2S_NewChangeRoleRoomState() : base(GameMsgType.MSG_C2S_NewChangeRoleRoomState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Field order here is the wire order, so swapping these two writes changes what the
            // receiver reads.
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nRoleRoomState);
            return true;
        }
    }
}
