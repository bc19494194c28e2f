/*
 * Holds the catwalk rewards on the client: the current list, the season list, a previous-period
 * list and a count of rewards not yet received. The setters store lists by reference and flag that
 * each kind has arrived. The range getters return pages of a list for display, clipped at the end.
 * ReleaseRewardInfo clears the current and season lists and their flags, but leaves the unreceived
 * count, the previous-period list and the reward window as they are.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkRewardData
    {
        private static bool m_hasGetNormalReward = false;

        private static bool m_hasGetSeasonReward = false;

        /// <summary>
        /// SetRewardList raises this by one for each entry not yet got, and SetNoReceiveRewardCount
        /// overwrites it. Nothing here lowers it when a reward is received.
        /// </summary>
        private static short m_nNoReceiveRewardCount = 0;

        private static List<CatWalkRewardInfo> m_listCurrRewards = null;

        private static List<CatWalkRewardInfo> m_listSeasonRewardInfo = null;

        public static bool HasGetNormalReward
        {
            get { return m_hasGetNormalReward; }
        }
        public static bool HasGetSeasonReward
        {
            get { return m_hasGetSeasonReward; }
        }

        public static int CurrRewardsCount
        {
            get
            {
                if (m_listCurrRewards == null)
                {
                    return 0;
                }
                return m_listCurrRewards.Count;
            }
        }

        public static int SeasonRewardsCount
        {
            get
            {
                if (m_listSeasonRewardInfo == null)
                {
                    return 0;
                }
                return m_listSeasonRewardInfo.Count;
            }
        }

        public static short RewardCount
        {
            get
            {
                return m_nNoReceiveRewardCount;
            }
        }

        public static void SetNoReceiveRewardCount(short nCount)
        {
            m_nNoReceiveRewardCount = nCount;
        }

        /// <summary>
        /// Every entry with the key is marked received and loses its key, so GetRewardInfo no
        /// longer finds it by that key. The current list must already be set.
        /// </summary>
        public static void SetRewardHasFinish(string strKey)
        {
            for (int i = 0; i < m_listCurrRewards.Count; i++)
            {
                CatWalkRewardInfo rewardInfo = m_listCurrRewards[i];
                if (rewardInfo.m_strRewardKey == strKey)
                {
                    rewardInfo.m_strRewardKey = null;
                    rewardInfo.m_isReceived = true;
                }
            }
        }

        /// <summary>
        /// Returns a page, or null for a negative start, a start past the end or a missing list.
        /// Example: with 7 rewards, begin 5 and count 4 gives 5 + 4 &gt; 7, so 2 entries are
        /// returned (5 and 6).
        /// </summary>
        public static List<CatWalkRewardInfo> GetCurrRewardsListRange(int nBegin, int nCount)
        {
            if (nBegin < 0)
            {
                return null;
            }
            if (m_listCurrRewards != null)
            {
                if (nBegin >= m_listCurrRewards.Count)
                {
                    return null;
                }
                int nRealCount = nCount;
                if (nBegin + nCount > m_listCurrRewards.Count)
                {
                    nRealCount = m_listCurrRewards.Count - nBegin;
                }
                // GetRange returns a new list holding the same entries. Changing an entry shows in
                // the stored list, but removing one from the page does not.
                return m_listCurrRewards.GetRange(nBegin, nRealCount);
            }
            return null;
        }

        /// <summary>
        /// The reward window shown on the timetable's End row, as DateTime ticks. No message
        /// carries it: it stays 0 until some code sets it.
        /// </summary>
        public static long BeginTime = 0;
        public static long EndTime = 0;

        /// <summary>
        /// The previous period's rewards, listed before the current ones. No message carries them:
        /// they stay empty until SetLastRewardList is called.
        /// </summary>
        private static List<CatWalkRewardInfo> m_listLastRewards = null;

        public static int LastRewardsCount
        {
            get { return m_listLastRewards != null ? m_listLastRewards.Count : 0; }
        }

        public static void SetLastRewardList(List<CatWalkRewardInfo> listLastRewards)
        {
            m_listLastRewards = listLastRewards;
        }

        /// <summary>
        /// Same cut as GetCurrRewardsListRange, over the previous period's rewards.
        /// </summary>
        public static List<CatWalkRewardInfo> GetLastRewardsListRange(int nBegin, int nCount)
        {
            if (nBegin < 0 || m_listLastRewards == null || nBegin >= m_listLastRewards.Count)
            {
                return null;
            }
            int nRealCount = nCount;
            if (nBegin + nCount > m_listLastRewards.Count)
            {
                nRealCount = m_listLastRewards.Count - nBegin;
            }
            return m_listLastRewards.GetRange(nBegin, nRealCount);
        }

        /// <summary>
        /// Clips the same way as the current list but has no negative-start check. A missing list
        /// is logged and returns null.
        /// </summary>
        public static List<CatWalkRewardInfo> GetSeasonRewardsListRange(int nBegin, int nCount)
        {
            if (m_listSeasonRewardInfo != null)
            {
                if (nBegin >= m_listSeasonRewardInfo.Count)
                {
                    return null;
                }
                int nRealCount = nCount;
                if (nBegin + nCount > m_listSeasonRewardInfo.Count)
                {
                    nRealCount = m_listSeasonRewardInfo.Count - nBegin;
                }
                return m_listSeasonRewardInfo.GetRange(nBegin, nRealCount);
            }
            Debug.Log("CatWalkData GetCurrentRewardListRange,m_listSeasonRewardInfo is null.");
            return null;
        }

        /// <summary>
        /// Marks the normal rewards as arrived even for a null list. The unreceived count is added
        /// to, not reset: two calls with 3 unreceived each leave 6 unless SetNoReceiveRewardCount
        /// runs between them.
        /// </summary>
        public static void SetRewardList(List<CatWalkRewardInfo> listCurrRewards)
        {
            m_hasGetNormalReward = true;
            if (listCurrRewards != null)
            {
                for (int i = 0; i < listCurrRewards.Count; i++)
                {
                    if (!listCurrRewards[i].HasGet)
                    {
                        m_nNoReceiveRewardCount++;
                    }
                }
            }
            m_listCurrRewards = listCurrRewards;
        }

        public static void SetSeasonRewardList(List<CatWalkRewardInfo> listSeasonRewardInfo)
        {
            m_hasGetSeasonReward = true;
            m_listSeasonRewardInfo = listSeasonRewardInfo;
        }
        /// <summary>
        /// Returns the item of the first entry with this key, or null. An entry already passed to
        /// SetRewardHasFinish has a null key, so a real key no longer matches it.
        /// </summary>
        public static RewardItem GetRewardInfo(string strKey)
        {
            for (int i = 0; i < m_listCurrRewards.Count; i++)
            {
                if (m_listCurrRewards[i].m_strRewardKey == strKey)
                {
                    return m_listCurrRewards[i].m_RewardItem;
                }
            }
            return null;
        }
        public static void ReleaseRewardInfo()
        {
            m_hasGetNormalReward = false;
            m_hasGetSeasonReward = false;
            if (m_listCurrRewards != null)
            {
                m_listCurrRewards.Clear();
                m_listCurrRewards = null;
            }
            if (m_listSeasonRewardInfo != null)
            {
                m_listSeasonRewardInfo.Clear();
                m_listSeasonRewardInfo = null;
            }
        }
    }
}
