using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The room's dance mode and every player's team colour.
    /// </summary>
    public class GameMsg_S2C_UpdateWholeRoomTeamInfo : GameMsgBase
    {
        public byte m_RoomDanceMode;
        public List<RoleRoomTeamInfo> m_ListRoleRoomTeamInfo = new List<RoleRoomTeamInfo>();

        public GameMsg_S2C_UpdateWholeRoomTeamInfo() : base(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo)
        {
        }

        /// <summary>
        /// Wire order: dance mode, a ushort count and the role team entries.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomDanceMode = DataIn.GetByte();
            m_ListRoleRoomTeamInfo.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RoleRoomTeamInfo info = new RoleRoomTeamInfo();
                info.doDecode(DataIn);
                m_ListRoleRoomTeamInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateWholeRoomTeamInfo();
        }
    }
}
