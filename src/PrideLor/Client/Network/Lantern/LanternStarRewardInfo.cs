/*
 * One star reward: byte index, gained flag, ushort stars needed, a ushort count of RewardItemElem
 * records, then the int money amount.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternStarRewardInfo
    {
        public byte m_RewardIndex;
        public bool m_HasGained;
        public ushort m_StarDemanded;
        public int m_Money;

        public List<RewardItemElem> m_Reward = new List<RewardItemElem>();

        public LanternStarRewardInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RewardIndex = DataIn.GetByte();
            m_HasGained = DataIn.GetBool();
            m_StarDemanded = DataIn.GetUShort();

            ushort RewardCount = DataIn.GetUShort();
            for (int i = 0; i < RewardCount; ++i)
            {
                RewardItemElem Elem = new RewardItemElem();
                Elem.doDecode(DataIn);
                m_Reward.Add(Elem);
            }

            // Money comes after the whole reward list, so it can be read only once every reward
            // record has been consumed.
            m_Money = DataIn.GetInt();
        }
    }
}
