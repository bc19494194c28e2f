/*
 * Keeps the local player's cat-walk outfit groups in static state shared by every caller.
 * SetClothGroup stores a map from group index to outfit and then rebuilds a list of the same
 * indices sorted by ascending outfit score; DeleteClothGroup removes an index from both
 * collections. The free-slot search and slot validation both use a capacity of MaxGroups plus the
 * bonus for the player's VIP level. ReleaseData resets the role ID and drops both collections,
 * leaving IsBoy, MaxGroups and the mall-best data untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.VIP;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkEquipData
    {
        private static uint m_nRoleID = 0;
        private static bool m_IsBoy = false;
        /// <summary>
        /// Group indices from m_dicClothItems in ascending score order; only ArrayClothGroup
        /// rebuilds it, and it is null until SetClothGroup has run with a non-empty map.
        /// </summary>
        private static List<byte> m_listArrClothItem = null;
        private static Dictionary<byte, CatWalkClothGridInfo> m_dicClothItems = null;
        private static byte m_nMaxGroups = 0;
        private static List<CItemBase> m_listMallBest = new List<CItemBase>();
        private static bool m_hasMallBest = false;

        #region Properties
        public static bool IsBoy
        {
            get { return m_IsBoy; }
            set { m_IsBoy = value; }
        }
        public static uint RoleID
        {
            get { return m_nRoleID; }
            set { m_nRoleID = value; }
        }
        public static byte MaxGroups
        {
            set { m_nMaxGroups = value; }
            get { return m_nMaxGroups; }
        }
        public static bool HasMallBest
        {
            set { m_hasMallBest = value; }
            get { return m_hasMallBest; }
        }
        public static List<byte> ListArrClothItem
        {
            get { return m_listArrClothItem; }
        }
        #endregion

        /// <summary>
        /// 玩家最热搭配集合
        /// </summary>
        /// <param name="listMallBest"></param>
        public static void SetMallBest(List<CItemBase> listMallBest)
        {
            // The list is kept by reference, and HasMallBest is a separate flag that this setter
            // does not change.
            m_listMallBest = listMallBest;
        }
        /// <summary>
        /// 获取玩家最热搭配集合
        /// </summary>
        public static List<CItemBase> GetMallBest()
        {
            return m_listMallBest;
        }

        /// <summary>
        /// 接收服饰组
        /// </summary>
        /// <param name="dicClothItems"></param>
        public static void SetClothGroup(Dictionary<byte, CatWalkClothGridInfo> dicClothItems)
        {
            // The caller's dictionary is kept by reference, so changes made through either side
            // are shared; ReleaseData clears it in place.
            m_dicClothItems = dicClothItems;
            ArrayClothGroup();
        }

        /// <summary>
        /// 删除某套服饰
        /// </summary>
        /// <param name="nIndex"></param>
        public static void DeleteClothGroup(byte nIndex)
        {
            // Both collections are dereferenced without null checks, so this may be called only
            // after SetClothGroup has stored a non-empty map; a missing index is logged, not
            // thrown.
            if (m_listArrClothItem.Contains(nIndex))
            {
                m_listArrClothItem.Remove(nIndex);
            }
            else
            {
                Debug.LogError("CatWalkEquipData DeleteClothGroup,m_listArrClothItem not Contains key " + nIndex);
            }

            if (m_dicClothItems.ContainsKey(nIndex))
            {
                m_dicClothItems.Remove(nIndex);
            }
            else
            {
                Debug.LogError("CatWalkEquipData DeleteClothGroup,m_dicClothItems not Contains key " + nIndex);
            }
        }

        /// <summary>
        /// 私有方法，排序逻辑
        /// </summary>
        private static void ArrayClothGroup()
        {
            // A null or empty map logs an error and leaves m_listArrClothItem as it was, so the
            // sorted list can still hold indices from an earlier call.
            if (m_dicClothItems != null && m_dicClothItems.Count > 0)
            {
                List<byte> listKey = new List<byte>();
                List<int> listScore = new List<int>();

                foreach (KeyValuePair<byte, CatWalkClothGridInfo> row in m_dicClothItems)
                {
                    listKey.Add(row.Key);
                    listScore.Add(row.Value.nScore);
                }

                // Every pair (i, j) is compared and swapped when score i is below score j, which
                // leaves the lists in ascending score order. Example: keys 0, 1, 2 enumerated with
                // scores 30, 10, 20 end as keys 1, 2, 0. Keys and scores are swapped together so
                // each key stays beside its own score.
                for (int i = 0; i < listKey.Count; i++)
                {
                    for (int j = 0; j < listKey.Count; j++)
                    {
                        if (listScore[i] < listScore[j])
                        {
                            byte nTmp = listKey[i];
                            listKey[i] = listKey[j];
                            listKey[j] = nTmp;

                            int nTmpScore = listScore[i];
                            listScore[i] = listScore[j];
                            listScore[j] = nTmpScore;
                        }
                    }
                }

                m_listArrClothItem = listKey;

                listScore = null;
                listKey = null;
            }
            else
            {
                Debug.LogError("CatWalkEquipData ArrayClothGroup,m_dicClothItems Is Empty.");
            }
        }
        /// <summary>
        /// 获取某套服饰的信息
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public static CatWalkClothGridInfo GetClothInfo(byte nIndex)
        {
            if (m_dicClothItems != null && m_dicClothItems.ContainsKey(nIndex))
            {
                return m_dicClothItems[nIndex];
            }

            return null;
        }

        /// <summary>
        /// 获取一个空闲的换装栏
        /// </summary>
        public static byte GetFreeGroupID()
        {
            byte nGroupID = 0;
            if (m_listArrClothItem != null)
            {
                bool bHasFreeGroup = false;
                // Capacity is the base count plus the VIP bonus; the sum is a byte, so a total
                // above 255 wraps. A VIP level without privilege info falls back to the base
                // count.
                byte nMaxCanUse = m_nMaxGroups;

                if (CommonLogicData.MainPlayer.RoleAttr.IsVIP)
                {
                    CVIPPrivilegeInfo vipPrivilege = VIPData.Instance.GetVIPPrivilegeInfoByLevel(CommonLogicData.MainPlayer.RoleAttr.VIPLevel);

                    if (vipPrivilege != null)
                    {
                        nMaxCanUse += (byte)vipPrivilege.m_nMaxCatWalkClothCount;
                    }
                    else
                    {
                        Debug.LogError("CatWalkEquipData GetFreeGroupID,No VIP Info " + CommonLogicData.MainPlayer.RoleAttr.VIPLevel);
                    }
                }
                // Returns the lowest index below capacity that no group uses. Example: capacity 5
                // with groups 0, 1 and 3 in use gives 2. When every index is taken, or the sorted
                // list is null, the result is 0, the same value returned when slot 0 is actually
                // free.
                for (byte i = 0; i < nMaxCanUse; i++)
                {
                    if (!m_listArrClothItem.Contains(i))
                    {
                        nGroupID = i;
                        bHasFreeGroup = true;
                        break;
                    }
                }

                if (!bHasFreeGroup)
                {
                    Debug.LogError("CatWalkEquipData GetFreeGroupID, Can't Find a Free GroupID");
                }
            }

            return nGroupID;
        }

        /// <summary>
        /// 查验某件衣服是否被装备
        /// </summary>
        /// <param name="nItemID"></param>
        /// <returns></returns>
        public static bool CheckItemHasInUse(uint nItemID)
        {
            if (m_dicClothItems != null)
            {
                foreach (KeyValuePair<byte, CatWalkClothGridInfo> row in m_dicClothItems)
                {
                    foreach (KeyValuePair<ItemCloth_Type, CEquipItem> row2 in row.Value.m_dicCloth)
                    {
                        // The argument is compared with each equipped item's m_nType in every slot
                        // of every group, and the first match returns true.
                        if (row2.Value.m_ItemInfo.m_nType == nItemID)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 检测某个换装栏位能不能用
        /// </summary>
        /// <param name="nGroupID"></param>
        /// <returns></returns>
        public static bool CheckGroupIDCanBeUse(byte nGroupID)
        {
            // Checks against the base maximum plus the VIP level's bonus, matching GetFreeGroupID.
            byte nMaxCanUse = m_nMaxGroups;
            if (CommonLogicData.MainPlayer.RoleAttr.IsVIP)
            {
                CVIPPrivilegeInfo vipPrivilege = VIPData.Instance.GetVIPPrivilegeInfoByLevel(CommonLogicData.MainPlayer.RoleAttr.VIPLevel);
                if (vipPrivilege != null)
                {
                    nMaxCanUse += (byte)vipPrivilege.m_nMaxCatWalkClothCount;
                }
            }

            // Valid indices run from 0 to capacity minus one; with capacity 5, index 4 passes and
            // index 5 is rejected.
            if (nGroupID >= nMaxCanUse)
            {
                Debug.LogError("CatWalkEquipData CheckGroupIDCanBeUse,nGroupID > m_nMaxGroups : " + nGroupID + "," + m_nMaxGroups);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 节目结束，释放数据
        /// </summary>
        public static void ReleaseData()
        {
            m_nRoleID = 0;
            // Clearing before nulling also empties the dictionary the caller passed to
            // SetClothGroup and any list a caller got from ListArrClothItem, since both are shared
            // references.
            if (m_listArrClothItem != null)
            {
                m_listArrClothItem.Clear();
                m_listArrClothItem = null;
            }

            if (m_dicClothItems != null)
            {
                m_dicClothItems.Clear();
                m_dicClothItems = null;
            }
        }
    }
}
