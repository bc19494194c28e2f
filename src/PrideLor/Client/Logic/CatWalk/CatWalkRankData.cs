/*
 * Caches dance-group rank entries by rank index, with the local group's rank and the total count
 * kept as plain settable values. The dictionary is created on the first AttachRankInfo and dropped
 * by ReleaseRankData. Lookups before the first attach, or after a release, report nothing instead
 * of failing.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Network;


namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkRankData
    {
        private static uint m_nSelfGroupRank = 0;       //自己排名
        private static uint m_nMaxRankCount = 0;       //排名总数
        private static Dictionary<uint, CatWalkRankGroupInfo> m_dicRankInfo = null;

        public static uint SelfGroupRank
        {
            get { return m_nSelfGroupRank; }
            set { m_nSelfGroupRank = value; }
        }
        public static uint MaxRankCount
        {
            get { return m_nMaxRankCount; }
            set { m_nMaxRankCount = value; }
        }

        #region 排名信息
        /// <summary>
        /// A repeated index replaces the stored entry. A null rankInfo is stored as given, so
        /// CheckHasRankInfo can return true while GetRankGroupInfo returns null.
        /// </summary>
        public static void AttachRankInfo(uint nRankIndex, CatWalkRankGroupInfo rankInfo)
        {
            if (m_dicRankInfo == null)
            {
                m_dicRankInfo = new Dictionary<uint, CatWalkRankGroupInfo>();
            }
            if (m_dicRankInfo.ContainsKey(nRankIndex))
            {
                m_dicRankInfo[nRankIndex] = rankInfo;
            }
            else
            {
                m_dicRankInfo.Add(nRankIndex, rankInfo);
            }
        }
        public static CatWalkRankGroupInfo GetRankGroupInfo(uint nRankIndex)
        {
            if (m_dicRankInfo == null)
            {
                return null;
            }
            if (m_dicRankInfo.ContainsKey(nRankIndex))
            {
                return m_dicRankInfo[nRankIndex];
            }
            return null;
        }

        public static bool CheckHasRankInfo(uint nRankIndex)
        {
            if (m_dicRankInfo == null)
            {
                return false;
            }
            return m_dicRankInfo.ContainsKey(nRankIndex);
        }

        public static void ReleaseRankData()
        {
            if (m_dicRankInfo != null)
            {
                m_dicRankInfo.Clear();
                m_dicRankInfo = null;
            }
        }
        #endregion

    }
}
