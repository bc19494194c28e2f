using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Several players of one room type left at once; the host may have changed.
    /// </summary>
    public class GameMsg_S2C_QuitMany : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public List<byte> m_lstRoleRoomPos = new List<byte>();
        public byte m_nHostRoomType;
        public byte m_nHostRoomPos;
        public byte m_nHostRoomState;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_S2C_QuitMany() : base(GameMsgType.MSG_S2C_QuitMany)
        {
        }

        /// <summary>
        /// Wire order: room type, a ushort count and the positions, host type, host position,
        /// host state, room password.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleRoomType = DataIn.GetByte();
            m_lstRoleRoomPos.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_lstRoleRoomPos.Add(DataIn.GetByte());
            }
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitMany();
        }
    }
}
