/*
 * Holds two independent static caches: ranking rows indexed by rank, which Serialize fills from a
 * list, and the reward rows and rule texts that SetRewardInfo copies from a server reply. Each
 * cache is replaced whole rather than merged, and ClearDatas empties both. Rows are looked up by
 * rank, and reward rows are read in fixed-size pages.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Ranking;

namespace PrideLor.Client.Logic.Rank
{
    /// <summary>
    /// The ranking entries of the page last shown, by rank, and the reward rules of the ranking
    /// last opened.
    /// </summary>
    public class RankingData
    {
        private static Dictionary<ushort, CRankingDataInfo> m_DicRankingData = new Dictionary<ushort, CRankingDataInfo>();
        private static List<CRankingRewardsInfo> m_RewardsInfoList = new List<CRankingRewardsInfo>();
        private static string m_RewardRules = string.Empty;
        private static string m_IntegralRules = string.Empty;

        public static string RewardRules
        {
            get { return m_RewardRules; }
        }

        public static string IntegralRukes
        {
            get { return m_IntegralRules; }
        }

        /// <summary>
        /// Number of reward rows of the ranking last opened.
        /// </summary>
        public static int TotalCount
        {
            get { return m_RewardsInfoList.Count; }
        }

        public static void Serialize(List<CRankingDataInfo> rankingDatas)
        {
            m_DicRankingData.Clear();
            if (rankingDatas != null)
            {
                for (int i = 0; i < rankingDatas.Count; ++i)
                {
                    // A rank that appears twice keeps the later entry; a null list leaves the
                    // cache empty.
                    m_DicRankingData[rankingDatas[i].Rank] = rankingDatas[i];
                }
            }
        }

        public static CRankingDataInfo GetRankingDataInfo(ushort rank)
        {
            CRankingDataInfo info;
            // An absent rank leaves info at its default, which is returned as is.
            m_DicRankingData.TryGetValue(rank, out info);
            return info;
        }

        public static void SetRewardInfo(GameMsg_S2C_GetRankingRewardInfoSuc msg)
        {
            m_RewardRules = msg.m_RewardRules;
            m_IntegralRules = msg.m_IntegralRules;
            m_RewardsInfoList.Clear();
            m_RewardsInfoList.AddRange(msg.m_RewardsInfoList);
        }

        /// <summary>
        /// The reward rows of one zero-based page; a page past the end is empty.
        /// </summary>
        public static List<CRankingRewardsInfo> GetCurrentPageData(int page, int count)
        {
            List<CRankingRewardsInfo> list = new List<CRankingRewardsInfo>();
            // A negative page or a count of zero or less returns an empty list.
            if (page >= 0 && count > 0)
            {
                // Example: page 2 with count 5 over 12 rows gives begin 10, so rows 10 and 11 are
                // returned; page 3 starts at 15 and returns nothing.
                int begin = page * count;
                for (int i = begin; i < begin + count && i < m_RewardsInfoList.Count; ++i)
                {
                    list.Add(m_RewardsInfoList[i]);
                }
            }
            return list;
        }

        public static void ClearDatas()
        {
            m_DicRankingData.Clear();
            m_RewardsInfoList.Clear();
            m_RewardRules = string.Empty;
            m_IntegralRules = string.Empty;
        }
    }
}
