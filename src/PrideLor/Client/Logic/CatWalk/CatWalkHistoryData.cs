/*
 * Keeps cat-walk history records in a static map from position index to record, along with a
 * MaxCount value shared by every caller. The map is created on the first AttachHistoryInfo call,
 * which replaces any record already at that index; before that call, lookups return null and
 * checks return false. ReleaseHistoryData empties the map but keeps the instance, and resets
 * MaxCount to 0.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkHistoryData
    {
        private static Dictionary<int, CatWalkHistoryInfo> m_dicIndexToHistory = null;

        private static int m_nMaxCount;

        #region Properties
        public static int MaxCount
        {
            get { return m_nMaxCount; }
            set { m_nMaxCount = value; }
        }
        #endregion

        /// <summary>
        /// 挂接对应排位信息
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="rankInfo"></param>
        public static void AttachHistoryInfo(int nIndex, CatWalkHistoryInfo rankInfo)
        {
            // This is the only place the map is created, so every read method handles a null map
            // itself.
            if (m_dicIndexToHistory == null)
            {
                m_dicIndexToHistory = new Dictionary<int, CatWalkHistoryInfo>();
            }

            if (m_dicIndexToHistory.ContainsKey(nIndex))
            {
                m_dicIndexToHistory[nIndex] = rankInfo;
            }
            else
            {
                m_dicIndexToHistory.Add(nIndex, rankInfo);
            }
        }
        /// <summary>
        /// 获取对应的排位信息
        /// </summary>
        /// <param name="nIndex"></param>
        public static CatWalkHistoryInfo GetHistoryInfo(int nIndex)
        {
            if (m_dicIndexToHistory == null)
            {
                return null;
            }

            // An index attached with a null record also returns null here, while
            // CheckHasHistoryInfo still reports it as present.
            if (m_dicIndexToHistory.ContainsKey(nIndex))
            {
                return m_dicIndexToHistory[nIndex];
            }

            return null;
        }
        /// <summary>
        /// 对应的位置是否存在排位信息
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public static bool CheckHasHistoryInfo(int nIndex)
        {
            if (m_dicIndexToHistory == null)
            {
                return false;
            }

            return m_dicIndexToHistory.ContainsKey(nIndex);
        }
        //释放排位赛的所有数据
        public static void ReleaseHistoryData()
        {
            if (m_dicIndexToHistory != null)
            {
                m_dicIndexToHistory.Clear();
            }

            m_nMaxCount = 0;
        }
    }
}
