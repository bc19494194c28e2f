/*
 * Turns a list of collected handbook IDs into handbook entries, keeping the order in which the IDs
 * were given.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.Handbook
{
    public class CollectHandbookSeed : IHandbookSeed
    {
        #region 成员变量
        /// <summary>
        /// Holds the caller's list reference, so changes made to that list before
        /// GetHandbookInfoList runs are seen.
        /// </summary>
        private List<uint> mListCollectId;

        #endregion

        #region 构造函数
        public CollectHandbookSeed(List<uint> listCollectId)
        {
            mListCollectId = listCollectId;
        }
        #endregion

        #region 实现接口
        public List<CHandbookInfo> GetHandbookInfoList()
        {
            List<CHandbookInfo> resultList = new List<CHandbookInfo>();

            // A null ID list yields an empty result, and IDs that HandbookInfoMgr cannot resolve
            // are skipped.
            if (mListCollectId != null)
            {
                for (int i = 0; i < mListCollectId.Count; i++)
                {
                    CHandbookInfo info = HandbookInfoMgr.GetHandBookInfo(mListCollectId[i]);
                    if (info != null)
                    {
                        resultList.Add(info); 
                    } 
                }
            }            

            return resultList;
        } 
        #endregion
    }
}
