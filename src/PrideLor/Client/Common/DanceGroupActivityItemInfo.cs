namespace PrideLor.Client.Common
{
    /// <summary>
    /// One line of the dance group activity list: its type, time text and info text.
    /// </summary>
    public class DanceGroupActivityItemInfo
    {
        public DanceGroupActivityType m_nType;
        public string m_StrTime = string.Empty;
        public string m_StrInfo = string.Empty;
    }
}
