/*
 * Carries what a reward window needs from its caller. SetReward and AddMoney append to private
 * lists exposed through Rewards and MoneyRewardList, so repeated calls accumulate rather than
 * replace.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// What the reward window shows: the items and money got, a text, and what to run when the
    /// window hides.
    /// </summary>
    public class RewardWndParam
    {
        public RewardWndType m_type;
        public string m_str = string.Empty;
        public object m_ReservedData = null;
        public bool m_PlayAni = false;
        public Callback m_OnHideReward = null;
        public List<object> m_ExtraDataList = new List<object>();
        public List<RewardItemElem> m_rewards = new List<RewardItemElem>();

        /// <summary>
        /// Filled by SetReward; it is separate from the public m_rewards list above, which nothing
        /// here writes.
        /// </summary>
        private List<IItemBriefInfo> m_Rewards = new List<IItemBriefInfo>();
        private List<RewardMoneyElem> m_MoneyRewardList = new List<RewardMoneyElem>();

        public List<IItemBriefInfo> Rewards
        {
            get { return m_Rewards; }
        }

        public List<RewardMoneyElem> MoneyRewardList
        {
            get { return m_MoneyRewardList; }
        }

        /// <summary>
        /// The generic parameter lets a list of any IItemBriefInfo type be passed, and each element
        /// is copied into the interface-typed list; a null list adds nothing.
        /// </summary>
        public void SetReward<T>(List<T> rewards) where T : IItemBriefInfo
        {
            if (rewards != null)
            {
                for (int i = 0; i < rewards.Count; i++)
                {
                    m_Rewards.Add(rewards[i]);
                }
            }
        }

        /// <summary>
        /// A zero amount adds nothing.
        /// </summary>
        public void AddMoney(Money_Type moneyType, uint nAmount)
        {
            if (nAmount > 0)
            {
                m_MoneyRewardList.Add(new RewardMoneyElem(moneyType, nAmount));
            }
        }
    }
}
