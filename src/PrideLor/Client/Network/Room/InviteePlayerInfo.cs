namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A player the room can invite, as the invitee list message carries it.
    /// </summary>
    public class InviteePlayerInfo
    {
        public uint m_nRoleID;
        public string m_strRoleName = string.Empty;
        public int m_nRoleLevel;
        public byte m_nRoleSex;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;

        public InviteePlayerInfo()
        {
        }

        /// <summary>
        /// Wire order: role id, name, level (ushort), sex, VIP flag, VIP level.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nRoleLevel = DataIn.GetUShort();
            m_nRoleSex = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
        }
    }
}
