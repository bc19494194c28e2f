using System;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// One player of a dance room as the room messages carry it: who, where (room type and
    /// position), in which state and team. doDecode reads the ordinary room layout,
    /// doDecode_Lantern and doDecode_Challenge the shorter layouts of the lantern and the dance
    /// group rooms.
    /// </summary>
    public class RoomPlayerInfo
    {
        public uint m_nRoleID;
        public string m_strRoleName = string.Empty;
        public bool m_bIsBoy;
        /// <summary>
        /// RoleRoomType: 1 dancer, 2 audience (3 marks a live room operator).
        /// </summary>
        public byte m_nRoleType = 1;
        public byte m_nRolePos;
        /// <summary>
        /// RoleRoomState.
        /// </summary>
        public byte m_nRoleState;
        public bool m_bIsHost;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        /// <summary>
        /// RoomTeamColor.
        /// </summary>
        public byte m_nRoleTeamColor;
        /// <summary>
        /// HeartBeatTeam.
        /// </summary>
        public byte m_nHeartBeatTeam;
        public bool m_bIsBoss;

        public RoomPlayerInfo()
        {
        }

        /// <summary>
        /// Wire order: role id, name, sex flag, room type, position, state, host flag, VIP flag,
        /// VIP level, team colour, heart-beat team.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_bIsBoy = DataIn.GetBool();
            m_nRoleType = DataIn.GetByte();
            m_nRolePos = DataIn.GetByte();
            m_nRoleState = DataIn.GetByte();
            m_bIsHost = DataIn.GetBool();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_nRoleTeamColor = DataIn.GetByte();
            m_nHeartBeatTeam = DataIn.GetByte();
        }

        /// <summary>
        /// The writing side of doDecode, in the same order.
        /// </summary>
        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strRoleName);
            DataOut.PutBool(m_bIsBoy);
            DataOut.PutByte(m_nRoleType);
            DataOut.PutByte(m_nRolePos);
            DataOut.PutByte(m_nRoleState);
            DataOut.PutBool(m_bIsHost);
            DataOut.PutBool(m_bIsVIP);
            DataOut.PutUShort(m_nVIPLevel);
            DataOut.PutByte(m_nRoleTeamColor);
            DataOut.PutByte(m_nHeartBeatTeam);
        }

        /// <summary>
        /// Lantern rooms: role id, name, sex flag, room type, position, state, host flag, VIP
        /// flag, VIP level, boss flag.
        /// </summary>
        public void doDecode_Lantern(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_bIsBoy = DataIn.GetBool();
            m_nRoleType = DataIn.GetByte();
            m_nRolePos = DataIn.GetByte();
            m_nRoleState = DataIn.GetByte();
            m_bIsHost = DataIn.GetBool();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_bIsBoss = DataIn.GetBool();
        }

        /// <summary>
        /// Dance group challenge and big mama rooms: role id, name, sex flag, position, VIP flag,
        /// VIP level, boss flag. Everyone there dances.
        /// </summary>
        public void doDecode_Challenge(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_bIsBoy = DataIn.GetBool();
            m_nRoleType = 1;
            m_nRolePos = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_bIsBoss = DataIn.GetBool();
        }
    }
}
