namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// A news entry of the message box as the server sent it.
    /// </summary>
    public class MsgSnsInfo
    {
        public uint m_nID;
        public string m_StrIcon = string.Empty;
        public string m_strTitle = string.Empty;
        public string m_strData = string.Empty;
        public string m_strLink = string.Empty;
        public bool m_hasLink;
    }
}
