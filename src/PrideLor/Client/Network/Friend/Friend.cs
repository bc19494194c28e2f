/*
 * Keeps the client's view of one friend in FriendInfo and decodes the server's friend record in
 * FriendMsgInfo. FriendInfo can be filled from another FriendInfo, from a FriendMsgInfo or
 * FriendMsgOnlineInfo, or from a PlayerInfo. Each source sets a different subset of fields and
 * leaves the rest as they were.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Friend
{
    public class FriendInfo
    {
        public uint m_nRoleID;
        public string m_strRoleName;
        public string m_strNotes;
        public string m_strLineName = String.Empty;
        public ushort m_nLev;
        public Int32 m_nRoomID;
        public byte m_nSex;
        /// <summary>
        /// The line number: 0 or above means online and -1 or below means offline, as IsOnLine
        /// shows.
        /// </summary>
        private int m_nLine;
        public byte m_State;
        public bool m_bPlaying;
        public byte m_bRelationType;
        public byte m_bSenderCallBy;
        public byte m_bSenderCallTo;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        public byte m_nConstellation;
        public uint m_nOfflineTime;
        public CreateRoomType m_nRoomType;

        public bool IsOnLine
        {
            get { return m_nLine > -1; }
        }

        public int Line
        {
            get { return m_nLine; }
            set { m_nLine = value; }
        }

        /// <summary>
        /// Copies every field, including the private line number. Strings are shared by reference,
        /// and a null info throws NullReferenceException.
        /// </summary>
        public void CopyFrom(FriendInfo info)
        {
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strRoleName;
            m_strNotes = info.m_strNotes;
            m_nLev = info.m_nLev;
            m_nSex = info.m_nSex;
            m_nLine = info.m_nLine;
            m_strLineName = info.m_strLineName;
            m_nRoomID = info.m_nRoomID;
            m_State = info.m_State;
            m_bRelationType = info.m_bRelationType;
            m_bSenderCallBy = info.m_bSenderCallBy;
            m_bSenderCallTo = info.m_bSenderCallTo;
            m_bIsVIP = info.m_bIsVIP;
            m_nVIPLevel = info.m_nVIPLevel;
            m_bPlaying = info.m_bPlaying;
            m_nConstellation = info.m_nConstellation;
            m_nOfflineTime = info.m_nOfflineTime;
            m_nRoomType = info.m_nRoomType;
        }

        /// <summary>
        /// The offline record has no line, room, room type, state, playing flag, constellation or
        /// offline time, so those keep their previous values. The order in which this and the
        /// online overload are called decides which values remain.
        /// </summary>
        public void SetFriendMsgInfo(FriendMsgInfo info)
        {
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strName;
            m_strNotes = info.m_strNotes;
            m_nLev = info.m_nLevel;
            m_nSex = info.m_nSex;
            m_bRelationType = info.m_nRelationType;
            m_bSenderCallBy = info.m_bCallBy;
            m_bSenderCallTo = info.m_bCallTo;
            m_bIsVIP = info.m_bIsVIP;
            m_nVIPLevel = info.m_nVIPLevel;
        }

        public void SetFriendMsgInfo(FriendMsgOnlineInfo info)
        {
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strName;
            m_strNotes = info.m_strNotes;
            m_nLev = info.m_nLevel;
            m_nSex = info.m_nSex;
            m_nLine = info.m_nLine;
            m_strLineName = info.m_strLineName;
            // Convert.ToInt32 checks the range instead of wrapping, so a room id outside Int32's
            // range throws OverflowException.
            m_nRoomID = Convert.ToInt32(info.m_nRoomID);
            m_State = info.m_bState;
            m_bRelationType = info.m_nRelationType;
            m_bSenderCallBy = info.m_bCallBy;
            m_bSenderCallTo = info.m_bCallTo;
            m_bIsVIP = info.m_bIsVIP;
            m_nVIPLevel = info.m_nVIPLevel;
            m_nOfflineTime = info.m_nOfflineTime;
            // The enum cast keeps the raw number even when it matches no CreateRoomType member.
            m_nRoomType = (CreateRoomType)info.m_nRoomType;
        }

        public void SetPlayerInfo(PlayerInfo info)
        {
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strName;
            m_nLev = info.m_nLevel;
            m_nSex = info.m_nSex;
            m_nConstellation = info.m_nConstellation;
            // VIP status is derived here: any VIP level above 0 counts as VIP, so level 0 clears
            // the flag.
            m_bIsVIP = (info.m_nVIPLevel > 0);
            m_nVIPLevel = info.m_nVIPLevel;
        }
    }

    public class FriendMsgInfo
    {
        public uint m_nRoleID;
        public string m_strName;
        public string m_strNotes;
        public byte m_nSex;
        public ushort m_nLevel;
        public byte m_nRelationType;
        public byte m_bCallBy;
        public byte m_bCallTo;
        public bool m_bIsVIP;
        public UInt16 m_nVIPLevel;

        public void doDecode(NetReadBuffer DataIn)
        {
            // The wire order is id, name, notes, sex, level, relation type, the two call bytes,
            // the VIP flag and the VIP level.
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_strNotes = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_nRelationType = DataIn.GetByte();
            m_bCallBy = DataIn.GetByte();
            m_bCallTo = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
        }
    }
}
