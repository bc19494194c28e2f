namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The team colour of one role in a team-mode room.
    /// </summary>
    public class RoleRoomTeamInfo
    {
        public uint m_nRoleID;
        public byte m_eRoomTeamColor;

        public RoleRoomTeamInfo()
        {
        }

        /// <summary>
        /// Wire order: role id, team colour.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_eRoomTeamColor = DataIn.GetByte();
        }
    }
}
