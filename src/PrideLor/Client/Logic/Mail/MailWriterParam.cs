namespace PrideLor.Client.Logic.Mail
{
    /// <summary>
    /// Who the mail writer window writes to, and the title it starts with.
    /// </summary>
    public class MailWriterParam
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
        public string m_DefaultTitle = string.Empty;
    }
}
