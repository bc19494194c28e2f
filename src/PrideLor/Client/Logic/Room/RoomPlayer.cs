using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.Room
{
    /// <summary>
    /// One player of the current room as RoomData keeps it: who, where (type and position), state,
    /// team and marks. The character in the scene is a separate PlayerBase that RoomData keeps
    /// beside it (RoomPlayerData).
    /// </summary>
    public class RoomPlayer
    {
        public uint RoleID { get; set; }
        public string RoleName { get; set; }
        public Sex_Type RoleSex { get; set; }
        public RoleRoomType RoleType { get; set; }
        public int RolePos { get; set; }
        public RoleRoomState RoleState { get; set; }
        public bool IsHost { get; set; }
        public bool IsVIP { get; set; }
        public ushort VIPLevel { get; set; }
        public bool IsBoss { get; set; }
        /// <summary>
        /// 2 marks an audience member and 3 a live room operator, as the messages give it.
        /// </summary>
        public byte RoleKind { get; set; }
        public RoomTeamColor TeamColor { get; set; }
        public HeartBeatTeam HBTeam { get; set; }
        public int DownloadProgress { get; set; }

        private RoomMark m_MarkInfo = new RoomMark();
        public RoomMark MarkInfo
        {
            get { return m_MarkInfo; }
        }

        /// <summary>
        /// Lantern details of the player, filled by the lantern room player info reply.
        /// </summary>
        public LanternRoomPlayerInfo m_LanternInfo;

        /// <summary>
        /// The vehicle the player rides in the room, whose it is and the seat on it (0: none).
        /// </summary>
        public uint m_nCurVehicleID = 0;
        public uint m_nCurVehicleOwnerID = 0;
        public int m_nCurVehiclePos = 0;

        /// <summary>
        /// Set when a pet skill of the player took effect in the last match; the result screen
        /// reads it once and clears it.
        /// </summary>
        public bool m_bHasPetSkill = false;

        public bool CheckHasPetSkill()
        {
            return m_bHasPetSkill;
        }

        public void ClearPetSkill()
        {
            m_bHasPetSkill = false;
        }

        public RoomPlayer()
        {
            RoleName = string.Empty;
        }

        public RoomPlayer(RoomPlayerInfo info) : this()
        {
            SetInfo(info);
        }

        /// <summary>
        /// Copies a decoded room player record in.
        /// </summary>
        public void SetInfo(RoomPlayerInfo info)
        {
            RoleID = info.m_nRoleID;
            RoleName = info.m_strRoleName ?? string.Empty;
            RoleSex = info.m_bIsBoy ? Sex_Type.Male : Sex_Type.Female;
            RoleKind = info.m_nRoleType;
            RoleType = info.m_nRoleType == (byte)RoleRoomType.Audience || info.m_nRoleType == (byte)RoleRoomType.Operator
                ? (RoleRoomType)info.m_nRoleType : RoleRoomType.Dancer;
            RolePos = info.m_nRolePos;
            RoleState = (RoleRoomState)info.m_nRoleState;
            IsHost = info.m_bIsHost;
            IsVIP = info.m_bIsVIP;
            VIPLevel = info.m_nVIPLevel;
            IsBoss = info.m_bIsBoss;
            TeamColor = (RoomTeamColor)info.m_nRoleTeamColor;
            HBTeam = (HeartBeatTeam)info.m_nHeartBeatTeam;
        }
    }
}
