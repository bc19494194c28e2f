namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// One row of the lobby's room list.
    /// </summary>
    public class RoomBriefInfo
    {
        public uint m_nRoomID;
        public string m_strRoomName = string.Empty;
        public bool m_bHasPwd;
        public bool m_bHasStart;
        public bool m_bTop;
        public byte m_nModeID;
        public byte m_nRoomColor;
        public byte m_nRoomCapacity = 4;
        public byte[] m_szPlayerSex = new byte[4];

        public RoomBriefInfo()
        {
        }

        /// <summary>
        /// Wire order: id, name, password flag, started flag, top flag, mode, colour, capacity,
        /// then always 4 sex bytes.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_bHasStart = DataIn.GetBool();
            m_bTop = DataIn.GetBool();
            m_nModeID = DataIn.GetByte();
            m_nRoomColor = DataIn.GetByte();
            m_nRoomCapacity = DataIn.GetByte();
            for (int i = 0; i < m_szPlayerSex.Length; ++i)
            {
                m_szPlayerSex[i] = DataIn.GetByte();
            }
        }
    }
}
