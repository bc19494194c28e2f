namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Total mark of one team of a team-mode match.
    /// </summary>
    public class RoleTeamMarkInfo
    {
        public byte m_eRoomTeamColor;
        public uint m_TeamMark;

        public RoleTeamMarkInfo()
        {
        }

        /// <summary>
        /// Wire order: team colour, mark.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_eRoomTeamColor = DataIn.GetByte();
            m_TeamMark = DataIn.GetUInt();
        }
    }
}
