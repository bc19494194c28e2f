namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// A medal shown on another player: its kind (MedalKindEnum), its ID and its icon.
    /// </summary>
    public class MedalDisplayInfo
    {
        public int m_nType;
        public int m_nMedalId;
        public string m_strIcon = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nMedalId = DataIn.GetInt();
            m_strIcon = DataIn.GetPerfixString();
        }
    }
}
