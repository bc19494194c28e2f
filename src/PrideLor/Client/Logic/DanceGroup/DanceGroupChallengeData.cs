/*
 * Holds the dance group challenge state in static fields shared by every caller; the public
 * constructor adds no instance state. Server configuration arrives through SyncChallengeConfig,
 * progress and chance cost arrive through the two Refresh methods, and claimable storey rewards
 * are added one by one, removed one by one or cleared together. ChallengeClosed resets the storey
 * index, the reward list and the last score, while GetCurStoreyPage turns the current storey into
 * a page number.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

namespace PrideLor.Client.Logic.DanceGroup
{
    public class DanceGroupChallengeData
    {
        public DanceGroupChallengeData()
        { }

        /// <summary>
        /// RefreshCurStoreyIndex overwrites this and ChallengeClosed sets it to 0;
        /// SyncChallengeConfig leaves it alone.
        /// </summary>
        public static int m_nCurStoreyIndex = 4;

        public static int m_nTotalStoreyCount = 0;
        public static UInt16 m_nRequestLevel = 0;
        public static byte m_nInspireMoneyType = 1;
        public static UInt32 m_nInspireMoneyCount = 100;
        public static byte m_nChanceMoneyType = 0;
        public static UInt32 m_nChanceMoneyCount = 0;
        public static string m_strChallengeHelp = string.Empty;

        public static List<int> m_ListRewardStorey = new List<int>();
        public static ChallengeScoreInfo m_ScoreInfo = null;

        /// <summary>
        /// Copies configuration only, so chance money and the current storey keep their values, and
        /// the reward list is replaced by the message's list rather than merged with it.
        /// </summary>
        public static void SyncChallengeConfig(GameMsg_S2C_SyncChallengeConfig msg)
        {
            m_nTotalStoreyCount = msg.m_nTotalStoreyCount;
            m_nRequestLevel = msg.m_nRequestLevel;
            m_nInspireMoneyType = msg.m_nInspireMoneyType;
            m_nInspireMoneyCount = msg.m_nInspireMoneyCount;
            m_strChallengeHelp = msg.m_strChallengeHelp;
            m_ListRewardStorey = msg.m_ListRewardStorey;
        }

        public static void ChallengeClosed()
        {
            m_nCurStoreyIndex = 0;
            m_ListRewardStorey.Clear();
            m_ScoreInfo = null;
        }

        public static void RefreshCurStoreyIndex(int newIndex)
        {
            m_nCurStoreyIndex = newIndex;
        }

        public static void RefreshChanceMoney(byte newType, UInt32 newCount)
        {
            m_nChanceMoneyType = newType;
            m_nChanceMoneyCount = newCount;
        }

        public static void AddStoreyReward(int storeyIndex)
        {
            // The Contains check keeps each storey at most once, so a repeated notice for the same
            // storey adds nothing.
            if (!m_ListRewardStorey.Contains(storeyIndex))
            {
                m_ListRewardStorey.Add(storeyIndex);
            }
        }

        public static void RemoveStoreyReward(bool isGetAll, int storeyIndex)
        {
            // When isGetAll is true, storeyIndex is ignored; otherwise an index that is not in the
            // list is a no-op.
            if (isGetAll)
            {
                m_ListRewardStorey.Clear();
            }
            else
            {
                if (m_ListRewardStorey.Contains(storeyIndex))
                {
                    m_ListRewardStorey.Remove(storeyIndex);
                }
            }
        }

        /// <summary>
        /// Treats the storey index as 1-based and pages as 0-based, so the last storey of a page
        /// stays on that page: with 5 per page, index 10 gives 10/5 = 2 with remainder 0, so page
        /// 1, and index 11 gives page 2. perPageCount must be nonzero or the division throws.
        /// </summary>
        public static int GetCurStoreyPage(int perPageCount)
        {
            int ret = 0;
            int perCount = m_nCurStoreyIndex;
            ret = perCount / perPageCount;
            if (m_nCurStoreyIndex % perPageCount == 0)
            {
                ret--;
            }
            return ret;
        }

        public static void AddChallengeScoreInfo(ChallengeScoreInfo scoreInfo)
        {
            m_ScoreInfo = scoreInfo;
        }

        public static void ClearChallengeScoreInfo()
        {
            m_ScoreInfo = null;
        }
    }
}
