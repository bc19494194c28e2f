/*
 * Caches cat-walk replay entries in a static map keyed by slot index, filled page by page with
 * three slots per page, and tracks one selected replay. AttachCatWalkReplayInfo writes a page's
 * entries and blanks that page's unused slots. SelectCatWalkReplayInfo picks one slot's entry, and
 * the round queries then read cloth and pose-score data from that selection.
 * ReleaseCatWalkReplayPKData drops the map and the selection but leaves TotalCount as set.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkReplayData
    {
        private static Dictionary<int, CatWalkReplayInfo> m_dicCatWalkReplayInfo = null;
        private static uint m_nTotalCount = 0;

        private static CatWalkReplayInfo m_SelectReplayInfo = null;
        #region Properties
        public static CatWalkReplayInfo SelectReplayInfo
        {
            get { return m_SelectReplayInfo; }
        }
        public static uint TotalCount
        {
            get { return m_nTotalCount; }
            set { m_nTotalCount = value; }
        }
        #endregion
        /// <summary>
        /// 判断某个位置是否存在节目回放信息
        /// </summary>
        /// <param name="nIndex"></param>
        public static bool CheckHasReplayInfo(int nIndex)
        {
            if (m_dicCatWalkReplayInfo == null)
            {
                return false;
            }
            // A slot blanked with null by AttachCatWalkReplayInfo still counts as present, so a
            // true result does not mean GetCatWalkReplayInfo returns an entry.
            return m_dicCatWalkReplayInfo.ContainsKey(nIndex);
        }
        /// <summary>
        /// 获取某个位置的节目回放信息
        /// </summary>
        /// <param name="nIndex"></param>
        public static CatWalkReplayInfo GetCatWalkReplayInfo(int nIndex)
        {
            if (m_dicCatWalkReplayInfo == null)
            {
                return null;
            }
            if (m_dicCatWalkReplayInfo.ContainsKey(nIndex))
            {
                return m_dicCatWalkReplayInfo[nIndex];
            }
            return null;
        }
        /// <summary>
        /// 挂载节目回放信息
        /// </summary>
        /// <param name="nPage"></param>
        /// <param name="listInfo"></param>
        public static void AttachCatWalkReplayInfo(uint nPage, List<CatWalkReplayInfo> listInfo)
        {
            if (m_dicCatWalkReplayInfo == null)
            {
                m_dicCatWalkReplayInfo = new Dictionary<int, CatWalkReplayInfo>();
            }

            // Page n owns keys n*3 to n*3+2; for example, page 2 with two entries writes keys 6
            // and 7 from the list and sets key 8 to null.
            int nBegin = (int)nPage * 3;
            int nIndex = 0;
            for (; nIndex < listInfo.Count; nIndex++)
            {
                if (m_dicCatWalkReplayInfo.ContainsKey(nBegin + nIndex))
                {
                    m_dicCatWalkReplayInfo[nBegin + nIndex] = listInfo[nIndex];
                }
                else
                {
                    m_dicCatWalkReplayInfo.Add(nBegin + nIndex, listInfo[nIndex]);
                }
            }

            // Padding up to three replaces any entry left at these keys by an earlier fetch of the
            // same page with null.
            for (; nIndex < 3; nIndex++)
            {
                if (m_dicCatWalkReplayInfo.ContainsKey(nBegin + nIndex))
                {
                    m_dicCatWalkReplayInfo[nBegin + nIndex] = null;
                }
                else
                {
                    m_dicCatWalkReplayInfo.Add(nBegin + nIndex, null);
                }
            }
        }
        /// <summary>
        /// 释放节目回放的数据
        /// </summary>
        public static void ReleaseCatWalkReplayPKData()
        {
            if (m_dicCatWalkReplayInfo != null)
            {
                m_dicCatWalkReplayInfo.Clear();
                m_dicCatWalkReplayInfo = null;
            }

            m_SelectReplayInfo = null;
        }
        /// <summary>
        /// 选择按钮选择某一个节目回放
        /// </summary>
        /// <param name="nIndex"></param>
        public static void SelectCatWalkReplayInfo(int nIndex)
        {
            // The map is used without a null check, so a page must have been attached first;
            // selecting a slot that was padded with null makes the selection null.
            if (m_dicCatWalkReplayInfo.ContainsKey(nIndex))
            {
                m_SelectReplayInfo = m_dicCatWalkReplayInfo[nIndex];
            }
            else
            {
                Debug.LogError("CatWalkReplayData SelectCatWalkReplayInfo, m_dicCatWalkReplayInfo not ContainsKey" + nIndex);
            }
        }
        /// <summary>
        /// 获取某一回合的穿衣服集合
        /// </summary>
        /// <param name="nRound"></param>
        /// <returns></returns>
        public static Dictionary<uint, TShowClothGroup> GetReplayRoundCloth(int nRound)
        {
            // Needs a selected replay. Each entry of m_dicRounds must have a record at index
            // nRound, and a role ID that appears under two entries makes Add throw, so role IDs
            // must be unique across them.
            Dictionary<uint, TShowClothGroup> dicCloth = new Dictionary<uint, TShowClothGroup>();
            //挨着遍历队伍中的每一个成员，合成单一的服饰集合
            foreach (KeyValuePair<uint, List<TShowRecordRound>> rowRound in m_SelectReplayInfo.m_dicRounds)
            {
                foreach (KeyValuePair<uint, TShowClothGroup> rowCloth in rowRound.Value[nRound].m_dicRoleClothes)
                {
                    dicCloth.Add(rowCloth.Key, rowCloth.Value);
                }
            }

            return dicCloth;
        }
        /// <summary>
        /// 获取某一回合，某一个部位的pose分数
        /// </summary>
        /// <param name="nRound"></param>
        /// <param name="nRoleID"></param>
        /// <param name="nMovePart"></param>
        /// <returns></returns>
        public static byte GetReplayPoseScore(int nRound, uint nRoleID, byte nMovePart)
        {
            // Entries are searched in dictionary order, and the first one holding both the role
            // and the part returns its score; 0 is returned when none does, which looks the same
            // as a recorded score of 0.
            foreach (KeyValuePair<uint, List<TShowRecordRound>> rowRound in m_SelectReplayInfo.m_dicRounds)
            {
                if (rowRound.Value[nRound].m_dicRoleScore.ContainsKey(nRoleID))
                {
                    Dictionary<byte, byte> dicScore = rowRound.Value[nRound].m_dicRoleScore[nRoleID];
                    if (dicScore.ContainsKey(nMovePart))
                    {
                        return dicScore[nMovePart];
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// 这个节目中是否含有某一回合
        /// </summary>
        /// <param name="nRound"></param>
        /// <returns></returns>
        public static bool CheckHasRound(uint nRound)
        {
            if (m_SelectReplayInfo == null)
            {
                return false;
            }
            return m_SelectReplayInfo.CheckHasRound(nRound);
        }
    }
}
