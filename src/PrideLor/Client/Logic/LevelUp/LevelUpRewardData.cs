/*
 * Holds the reward details for the level just reached and the next level. Each level has normal
 * and VIP money, bound coin and item lists.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.LevelUp
{
    public class LevUpRewardParam
    {
        public ushort m_ThisLev;
        public int m_nUnLockFunID;
        public int m_ThisLevMoney;
        public int m_ThisLevBindMCoin;
        public int m_ThisLevVIPMoney;
        public int m_ThisLevVIPBindMCoin;
        public List<RewardItemElem> m_ThisLevReward = new List<RewardItemElem>();
        public List<RewardItemElem> m_ThisLevVIPReward = new List<RewardItemElem>();

        public ushort m_NextLev;
        public int m_NextLevMoney;
        public int m_NextLevBindMCoin;
        public int m_NextLevVIPMoney;
        public int m_NextLevVIPBindMCoin;
        public List<RewardItemElem> m_NextLevReward = new List<RewardItemElem>();
        public List<RewardItemElem> m_NextLevVIPReward = new List<RewardItemElem>();
    }

    public class LevelUpRewardData
    {
        /// <summary>
        /// Set by other code; a non-null value is what makes the reward window count as needed.
        /// </summary>
        public static LevUpRewardParam m_RewardData;

        public static bool IsNeedShowRewardWnd
        {
            get { return m_RewardData != null; }
        }

        /// <summary>
        /// Flag shared between callers while the level-up effect plays; nothing here changes it.
        /// </summary>
        public static bool m_IsLevUpEffectPlaying = false;
    }
}
