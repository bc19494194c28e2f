/*
 * Per-player room state: role id, current and maximum crystal counts, free and paid ten-draw
 * counters, and the current zone and stage. doDecode fills them in that order. The reset methods
 * overwrite the counters, and MinusTenTimeCount spends one draw.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternRoomPlayerInfo
    {
        public uint m_nRoleID;  //角色ID
        public ushort m_nCurCrystalCount = 0;  //当前的水晶数量
        public ushort m_nMaxCrystalCount = 0;  //最大水晶数量
        public ushort m_nFreeTenCount = 0; //免费的10次 计数器
        public ushort m_nTenCount = 0;  //抽取10次计数器
        public byte m_nCurZoneID = 0;
        public byte m_nCurStageID = 0; //现在本地图索引

        public LanternRoomPlayerInfo() { }
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nCurCrystalCount = DataIn.GetUShort();
            m_nMaxCrystalCount = DataIn.GetUShort();
            m_nFreeTenCount = DataIn.GetUShort();
            m_nTenCount = DataIn.GetUShort();
            m_nCurZoneID = DataIn.GetByte();
            m_nCurStageID = DataIn.GetByte();
        }

        public void ResetFreeTenTimeCount(ushort freeCount)
        {
            m_nFreeTenCount = freeCount;
        }
        public void ResetTenTimeCount(ushort count)
        {
            m_nTenCount = count;
        }
        /// <summary>
        /// Spends the free counter first and touches the paid counter only when the free one is 0;
        /// neither goes below 0. Example: free 2, paid 5 gives free 1; free 0, paid 5 gives paid 4;
        /// both 0 stay unchanged.
        /// </summary>
        public void MinusTenTimeCount()
        {
            if (m_nFreeTenCount > 0)
            {
                m_nFreeTenCount--;
                if (m_nFreeTenCount < 0)
                {
                    m_nFreeTenCount = 0;
                }
            }
            else
            {
                if (m_nTenCount > 0)
                {
                    m_nTenCount--;
                }
            }
        }
    }
}
