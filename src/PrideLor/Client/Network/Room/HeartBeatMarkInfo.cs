namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Result of one heart-beat team at the end of a match.
    /// </summary>
    public class HeartBeatMarkInfo
    {
        public byte m_HeartBeatTeam;
        public uint m_HeartBeatMark;
        public uint m_HeartBeatTeamMark;

        public HeartBeatMarkInfo()
        {
        }

        /// <summary>
        /// Wire order: team, heart-beat mark, team mark.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_HeartBeatTeam = DataIn.GetByte();
            m_HeartBeatMark = DataIn.GetUInt();
            m_HeartBeatTeamMark = DataIn.GetUInt();
        }
    }
}
