/*
 * Holds one reward tier of a spend-based medal activity and fills it from a network read buffer,
 * reading fields in a fixed order that must match how the sender wrote them.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    #region 近期活动
    /// <summary>
    /// 消费勋章活动数据
    /// </summary>
    public class CumulativeSpendForMedalRewardData
    {
        public byte m_nLevel = 0;
        public int m_nRequiredNum = 0;
        public bool m_bHasReceived = false;
        public List<int> m_listReward = new List<int>();
        
        public CumulativeSpendForMedalRewardData()
        {
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            m_nRequiredNum = DataIn.GetInt();
            // The ushort count comes before the reward ids. A count of 3 reads three ints into
            // m_listReward before the received flag is read.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_listReward.Add(DataIn.GetInt());
            }
            m_bHasReceived = DataIn.GetBool();
            return true;
        }
    }
    #endregion
}
