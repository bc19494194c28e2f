using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One tier of the buy-item-for-medal activity: tier byte, item type uint, count to buy
    /// ushort, count bought ushort, a ushort count of medal IDs, then the received flag.
    /// </summary>
    public class BuyItemGotMedalRewardData
    {
        public byte m_nLevel = 0;
        public uint m_nItemType = 0;
        public ushort m_nItemCount = 0;
        public ushort m_nCurrentCount = 0;
        public List<int> m_listReward = new List<int>();
        public bool m_bHasReceived = false;

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetUShort();
            m_nCurrentCount = DataIn.GetUShort();
            m_listReward.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                m_listReward.Add(DataIn.GetInt());
            }
            m_bHasReceived = DataIn.GetBool();
            return true;
        }
    }
}
