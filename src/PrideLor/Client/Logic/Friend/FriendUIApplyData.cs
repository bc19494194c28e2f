namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// What the add-friend window shows and sends: the target role and whether the request goes
    /// to the message box.
    /// </summary>
    public class FriendUIApplyData
    {
        public uint m_nRoleId;
        public string m_strRoleName = string.Empty;
        public byte m_bSex;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        public bool m_bInsertMsgBox;
    }
}
