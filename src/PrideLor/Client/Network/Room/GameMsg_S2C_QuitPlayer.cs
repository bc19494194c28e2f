/*
 * Incoming notice decoded as six bytes, quit type first, then the leaving role's room type and
 * position and the host's room type, position and state, followed by a prefixed room-password
 * string.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_QuitPlayer : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nHostRoomType;
        public byte m_nHostRoomPos;
        public byte m_nHostRoomState;
        /// <summary>
        /// Defaults to 1 until doDecode runs, after which the first byte read replaces it.
        /// </summary>
        public byte m_nQuitType = 1;

        public string m_strRoomPwd = string.Empty;

        public GameMsg_S2C_QuitPlayer() : base(GameMsgType.MSG_S2C_QuitPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuitType = DataIn.GetByte();
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitPlayer();
        }
    }
}
