namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// A medal on an info card: its kind (MedalKindEnum) and its ID.
    /// </summary>
    public class MedalInfoCardKeys
    {
        public int m_nType;
        public int m_nMedalId;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nMedalId = DataIn.GetInt();
        }
    }
}
