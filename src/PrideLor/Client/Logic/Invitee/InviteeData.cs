/*
 * Plain data holders for invitations: room invites carry room type, song mode and VIP details,
 * studio invites carry only room and role, and amusement invites add room and role names.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Invitee 
{
    public class InviteeData
    {
        public byte RoomType { get; set; }
        public uint RoomID { get; set; }
        public SongMode SongMode { get; set; }
        public string InviterName { get; set; }
        public uint RoleId { get; set; }
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
    }


    public class StudioInviteeData
    {
        public uint RoomID { get; set; }
        public string InviterName { get; set; }
        public uint RoleId { get; set; }
    }

    public class AmusementInviteData
    {
        public uint m_RoomID;
        public uint m_RoleID;
        public bool m_IsVIP = false;
        public ushort m_VIPLevel;
        public string m_RoomName = string.Empty;
        public string m_RoleName = string.Empty;
    }


}
