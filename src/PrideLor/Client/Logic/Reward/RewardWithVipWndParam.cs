using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// The reward window that also shows the VIP extra: a title, a text, the rewards and where
    /// they came from.
    /// </summary>
    public class RewardWithVipWndParam
    {
        public string m_strTitle;
        public string m_strContent;
        public byte m_nGetRewardFrom;
        public List<RewardItemAndMoney> m_ListRewards = new List<RewardItemAndMoney>();

        public RewardWithVipWndParam(string strTitle, string strContent, byte nGetRewardFrom)
        {
            m_strTitle = strTitle;
            m_strContent = strContent;
            m_nGetRewardFrom = nGetRewardFrom;
        }

        public void SetReward(List<RewardItemAndMoney> rewards)
        {
            if (rewards != null)
            {
                m_ListRewards.AddRange(rewards);
            }
        }
    }
}
