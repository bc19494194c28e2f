/*
 * Outgoing request to enter a room, sent as byte, byte, unsigned 32-bit room ID, byte.
 */
using System;
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewTryEnterRoom : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nPhoneOS;
        public UInt32 m_nRoomID;
        public byte m_nRoomType;

        public GameMsg_C2S_NewTryEnterRoom() : base(GameMsgType.MSG_C2S_NewTryEnterRoom)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            DataOut.PutByte(m_nPhoneOS);
            // The room ID is the only multi-byte field, so its width and byte order come from
            // NetWriteBuffer.PutUInt.
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutByte(m_nRoomType);
            return true;
        }
    }
}
