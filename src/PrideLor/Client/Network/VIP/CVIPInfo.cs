/*
 * doDecode reads five fields in a fixed order (bool, ushort, uint, uint, bool) and overwrites
 * every one of them. GameMsg_S2C_UpdateVIPInfo holds one of these and fills it through that
 * method.
 */
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The player's own VIP state as the server sends it.
    /// </summary>
    public class CVIPInfo
    {
        public bool m_bValid = false;
        public ushort m_nLevel = 0;
        public uint m_nExp = 0;
        public uint m_nExpiredTime = 0;
        public bool m_bCanGetGrowth = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_bValid = DataIn.GetBool();
            m_nLevel = DataIn.GetUShort();
            m_nExp = DataIn.GetUInt();
            m_nExpiredTime = DataIn.GetUInt();
            m_bCanGetGrowth = DataIn.GetBool();
        }
    }
}
