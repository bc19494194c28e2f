namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A player near the own map position (LBS): who, how far, on which line, and the relation
    /// to the main player.
    /// </summary>
    public class NearbyPlayer
    {
        public uint m_nRoleID;
        public string m_strRoleName = string.Empty;
        public byte m_nSex;
        public ushort m_nLevel;
        public ushort m_nVIPLevel;
        public byte m_callTo;
        public bool isStranger;
        public int m_nLine;
        public float m_fDist;
        public float m_fX;
        public float m_fY;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_nVIPLevel = DataIn.GetUShort();
            m_callTo = DataIn.GetByte();
            isStranger = DataIn.GetBool();
            m_nLine = DataIn.GetInt();
            m_fDist = DataIn.GetFloat();
            m_fX = DataIn.GetFloat();
            m_fY = DataIn.GetFloat();
        }
    }
}
