/*
 * Friend entry for giving and getting vit. doDecode reads six uints: role id, contact number, then
 * the give and get counts, each followed by its time. The name, online flag and offline time are
 * not read here.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternVitFriendInfo
    {
        public uint m_nFriendRoleID;
        public string m_UserName = string.Empty;
        public uint m_nContactNum;
        public uint m_nGiveVitNum;
        public uint m_nGiveVitTime;
        public uint m_nGetVitNum;
        public uint m_nGetVitTime;
        public bool m_IsOnline;
        public uint m_nOfflineTime;


        public LanternVitFriendInfo() { }

        public bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer returns false and leaves every field as it was.
            if (null != DataIn)
            {
                m_nFriendRoleID = DataIn.GetUInt();
                m_nContactNum = DataIn.GetUInt();
                m_nGiveVitNum = DataIn.GetUInt();
                m_nGiveVitTime = DataIn.GetUInt();
                m_nGetVitNum = DataIn.GetUInt();
                m_nGetVitTime = DataIn.GetUInt();

                return true;
            }

            return false;
        }
    }
}
