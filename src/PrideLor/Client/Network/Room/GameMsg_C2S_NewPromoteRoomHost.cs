/*
 * Outgoing request naming a room member by two bytes, its role room type and then its position,
 * written in that order.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewPromoteRoomHost : GameMsgBase
    {
        public byte m_nNewHostRoleRoomType;
        public byte m_nNewHostRoleRoomPos;

        public GameMsg_C2S_NewPromoteRoomHost() : base(GameMsgType.MSG_C2S_NewPromoteRoomHost)
        {
        }

        /// <summary>
        /// Always returns true, since nothing is checked before the two bytes are written.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nNewHostRoleRoomType);
            DataOut.PutByte(m_nNewHostRoleRoomPos);
            return true;
        }
    }
}
