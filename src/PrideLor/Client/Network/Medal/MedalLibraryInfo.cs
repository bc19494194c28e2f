namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// One handbook entry: the medal ID and its kind (MedalKindEnum).
    /// </summary>
    public class MedalLibraryInfo
    {
        public int m_nMedalId;
        public byte m_nType;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nMedalId = DataIn.GetInt();
            m_nType = DataIn.GetByte();
        }
    }
}
