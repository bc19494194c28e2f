namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// A friend request as the accept window shows it: the sender, the titles each side gives the
    /// other, and how it was put into the message box.
    /// </summary>
    public class FriendUIAcceptData
    {
        public uint m_nRoleId;
        public string m_strRoleName = string.Empty;
        public byte m_CallBy;
        public byte m_CallTo;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        public bool m_bInsertMsgBox;
    }
}
