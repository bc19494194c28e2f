/*
 * Keeps the client-side catalogue of the lantern shop and the filtered, sorted and paged views the
 * shop screen reads. SerializeLanternShopExchange stores the server list sorted by m_LockZone and
 * then m_nIndex, and builds the index lookup and the guide list from it. RefreshShopData rebuilds
 * the baseline order, with owned items moved last, and files it into per-GoodsType buckets.
 * RefreshSortList, RefreshByName and SortByType replace or reorder m_SortShopInfoList, which is
 * the only list GetExchangListBytePage pages through. All state is static, so every caller shares
 * one copy.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Lantern;
using UnityEngine;
namespace PrideLor.Client.Logic.Lantern
{
    public class LanternShopData
    {
        // 当前所有道具
        public static List<LanternShopItemInfo> m_ShopInfoList = new List<Network.Lantern.LanternShopItemInfo>();
        // 当前搜索列表
        public static List<LanternShopItemInfo> m_SortShopInfoList = new List<Network.Lantern.LanternShopItemInfo>();
        // 当前排序结果
        private static List<LanternShopItemInfo> m_DefultSortList = new List<Network.Lantern.LanternShopItemInfo>();
        // 商品分类字典
        private static Dictionary<uint, List<LanternShopItemInfo>> s_dicDataByGoodsType = new Dictionary<uint, List<Network.Lantern.LanternShopItemInfo>>();
        /// <summary>
        /// Maps m_nIndex to its shop entry; created on first use and rebuilt by each
        /// SerializeLanternShopExchange.
        /// </summary>
        private static Dictionary<uint, LanternShopItemInfo> s_DicItemByIndex = null;
        /// <summary>
        /// Entries forced to the front of every page while the lantern mall guide runs; stays null
        /// until guide indices arrive.
        /// </summary>
        private static List<LanternShopItemInfo> s_GuideShowList = null;
        private static SortType m_CurSortType = SortType.SortType_Begin;
        /// <summary>
        /// Setting this does not reorder anything; SortByType has to be called afterwards.
        /// </summary>
        public static SortType CurSortType
        {
            get { return m_CurSortType; }
            set { m_CurSortType = value; }
        }

        /// <summary>
        /// The index dictionary has to be built before the guide list, because InitGuideList
        /// resolves the guide indices through it. The views and type buckets are not rebuilt here;
        /// RefreshShopData does that.
        /// </summary>
        public static void SerializeLanternShopExchange(List<uint> guideShowIndex, List<LanternShopItemInfo> exchangeList)
        {
            m_ShopInfoList.Clear();
            m_ShopInfoList.AddRange(exchangeList);
            m_ShopInfoList.Sort(CompareGoodsZoneUP);
            InitIndexDict(m_ShopInfoList);// 记录索引道具
            InitGuideList(guideShowIndex);
        }

        //打开商城刷新数据
        public static void RefreshShopData()
        {
            // This rebuilds the baseline and the view first, because AddToTypeDic files
            // m_DefultSortList. Each bucket therefore keeps the owned-last order.
            ArrangeExchangeList(m_ShopInfoList);
            AddToTypeDic(m_DefultSortList);
        }

        //排序后刷新所有道具界面
        public static void RefreshAllType()
        {
            // Leaves the type buckets as they are, so type filters still use the order from the
            // last RefreshShopData.
            ArrangeExchangeList(m_ShopInfoList);
        }

        /// <summary>
        /// Null entries are dropped. Each remaining entry has m_nAlreadyHave stamped on it, and
        /// owned entries are moved after unowned ones, keeping their relative order. For example,
        /// A(owned), B, C(owned), D becomes B, D, A, C. The input is read fully before SetSortList
        /// runs, so passing m_SortShopInfoList itself is fine.
        /// </summary>
        public static void ArrangeExchangeList(List<LanternShopItemInfo> exchangeList)
        {
            m_DefultSortList.Clear();
            List<LanternShopItemInfo> preList = new List<LanternShopItemInfo>();
            for (int i = 0; i < exchangeList.Count; i++)
            {
                LanternShopItemInfo item = exchangeList[i];
                if (item != null)
                {
                    bool destHave = CheckAlreadyHave(item.m_ExchangeItem.m_nItemID);
                    item.m_nAlreadyHave = destHave;
                    if (destHave)
                    {
                        preList.Add(item);
                    }
                    else
                    {
                        m_DefultSortList.Add(item);
                    }
                }
            }
            m_DefultSortList.AddRange(preList);
            SetSortList(m_DefultSortList);
        }

        /// <summary>
        /// SortType_Begin and any other value leave the view unchanged. Both fashion comparers
        /// break ties on m_nIndex, so the result does not depend on the sort's instability as long
        /// as indices are unique.
        /// </summary>
        public static void SortByType()
        {
            if (m_CurSortType == SortType.SortType_Defalut)
            {
                SetSortList(m_DefultSortList);
            }
            else if (m_CurSortType == SortType.SortType_Fashion_Down)
            {
                m_SortShopInfoList.Sort(CompareGoodsFashionDown);
            }
            else if (m_CurSortType == SortType.SortType_Fashion_UP)
            {
                m_SortShopInfoList.Sort(CompareGoodsFashionUP);
            }
        }

        /// <summary>
        /// count must be positive. Out-of-range pages are clamped to the last page. For example, 23
        /// items with count 10 give 3 pages, so page 5 becomes page 2 and returns items 20 to 22.
        /// An empty view counts as one page and returns an empty list. A negative page stops at the
        /// first index and returns nothing, apart from any guide entries.
        /// </summary>
        public static List<LanternShopItemInfo> GetExchangListBytePage(int page, int count)
        {
            List<LanternShopItemInfo> result = new List<LanternShopItemInfo>();

            int curCount = m_SortShopInfoList.Count;
            int pageCount = curCount / count;
            if (curCount % count > 0)
            {
                pageCount++;
            }
            if (pageCount == 0)
            {
                pageCount = 1;
            }
            if (page >= pageCount)
            {
                page = pageCount - 1;
            }
            for (int i = page * count; i < page * count + count; ++i)
            {
                if (i >= 0 && i < curCount)
                {
                    result.Add(m_SortShopInfoList[i]);
                }
                else
                {
                    break;
                }
            }

            // Guide entries are taken out of the page wherever they were and then put at the
            // front. The page is then cut back to count. For example, a full page of 10 plus 2
            // guide entries that were not on it becomes 12 and is trimmed to 10, dropping its last
            // two items.
            if (LanternData.IsLanternMallGuide && s_GuideShowList != null)
            {
                for (int i = 0; i < s_GuideShowList.Count; i++)
                {
                    result.Remove(s_GuideShowList[i]);
                }
                result.InsertRange(0, s_GuideShowList);
                if (result.Count > count)
                {
                    result.RemoveRange(count, result.Count - count);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks every requirement without stopping early: item counts via GetAllItemTotalCount,
        /// then Pt, PtBind and Money against the costs that are above zero. When there is no main
        /// player or no RoleItem, it returns true.
        /// </summary>
        public static bool CheckCanExchange(LanternShopItemInfo exchangeInfo)
        {
            bool isEnough = true;
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                for (int i = 0; i < exchangeInfo.m_ListRequestItem.Count; i++)
                {
                    uint itemCount = mainPlayer.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[i].m_nItemID);       
                    if (itemCount < exchangeInfo.m_ListRequestItem[i].m_nCount)
                    {
                        isEnough = false;
                    }
                }
                uint currMBCount = 0;
                if (exchangeInfo.m_nMBCount > 0)
                {
                    currMBCount = mainPlayer.RoleAttr.Pt;
                    if (currMBCount < exchangeInfo.m_nMBCount)
                    {
                        isEnough = false;
                    }
                }
                if (exchangeInfo.m_nBindMBCount > 0)
                {
                    currMBCount = mainPlayer.RoleAttr.PtBind;
                    if (currMBCount < exchangeInfo.m_nBindMBCount)
                    {
                        isEnough = false;
                    }
                }

                if (exchangeInfo.m_nGoldCoin > 0)
                {
                    currMBCount = mainPlayer.RoleAttr.Money;
                    if (currMBCount < exchangeInfo.m_nGoldCoin)
                    {
                        isEnough = false;
                    }
                }
            }
            return isEnough;
        }

        /// <summary>
        /// Replaces both the baseline and the view with the concatenated buckets. The current sort
        /// type is not reapplied.
        /// </summary>
        public static void RefreshSortList(GoodsType[] types)
        {
            List<LanternShopItemInfo> conditionList = GetGoodsListByTypeArr(types);
            if (conditionList != null)
            {
                SetResultList(conditionList);
            }
        }

        /// <summary>
        /// Like the type filter, this resets the baseline and the view, but it uses the name-search
        /// order.
        /// </summary>
        public static void RefreshByName(string searchName)
        {
            List<LanternShopItemInfo> conditionList = GetGoodsListByGoodsName(searchName);
            if (conditionList != null)
            {
                SetResultList(conditionList);
            }
        }

        /// <summary>
        /// Buckets are appended in the order of types. An item filed under more than one of the
        /// requested types is added once per type. Types with no bucket add nothing.
        /// </summary>
        private static List<LanternShopItemInfo> GetGoodsListByTypeArr(GoodsType[] types)
        {
            List<LanternShopItemInfo> curConditions = new List<LanternShopItemInfo>();
            for (int i = 0; i < types.Length; i++)
            {
                List<LanternShopItemInfo> typeList = GetGoodsListByType(types[i]);
                if (typeList != null)
                {
                    curConditions.AddRange(typeList);
                }
            }

            return curConditions;
        }

        /// <summary>
        /// Clears all buckets first, so types that no longer have items disappear. GoodsCategory
        /// decides which types each exchanged item belongs to.
        /// </summary>
        private static void AddToTypeDic(List<LanternShopItemInfo> exchangeList)
        {
            s_dicDataByGoodsType.Clear();
            if (exchangeList != null)
            {
                Data.Item.CItemInfo itemInfo = null;
                uint itemId = 0;
                for (int i = 0; i < exchangeList.Count; i++)
                {
                    itemId = exchangeList[i].m_ExchangeItem.m_nItemID;
                    itemInfo = ItemDataMgr.GetByID(itemId);
                    List<GoodsType> types = GoodsCategory.GetTypesByItemInfo(itemInfo);
                    for (int j = 0, length = types.Count; j < length; j++)
                    {
                        GoodsType key = types[j];
                        if (s_dicDataByGoodsType.ContainsKey((uint)key))
                        {
                            s_dicDataByGoodsType[(uint)key].Add(exchangeList[i]);
                        }
                        else
                        {
                            List<LanternShopItemInfo> eachList = new List<LanternShopItemInfo>();
                            eachList.Add(exchangeList[i]);
                            s_dicDataByGoodsType.Add((uint)key, eachList);
                        }
                    }
                }
            }

        }

        private static void SetResultList(List<LanternShopItemInfo> exchangeList)
        {
            m_DefultSortList.Clear();
            m_DefultSortList.AddRange(exchangeList);
            SetSortList(m_DefultSortList);
        }

        /// <summary>
        /// Returns true only when the player holds an item of that id for which IsEquip is true and
        /// whose Matune is -1.
        /// </summary>
        private static bool CheckAlreadyHave(uint itemID)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                CItemBase itemBase = mainPlayer.RoleItem.GetItemByType(itemID);
                if (itemBase != null && itemBase.IsEquip() && itemBase.Matune == -1)   //匹配枚举
                {
                    return true;
                }
            }
            return false;
        }

        //按商品种类获取
        private static List<LanternShopItemInfo> GetGoodsListByType(GoodsType type)
        {
            List<LanternShopItemInfo> typeList = new List<LanternShopItemInfo>();
            // TryGetValue sets typeList to null when the key is absent, so callers get null and
            // not an empty list.
            s_dicDataByGoodsType.TryGetValue((byte)type, out typeList);
            return typeList;
        }

        /// <summary>
        /// Only goods matching the current gender filter whose m_strName contains strName are kept,
        /// using a case-sensitive substring test. An empty strName matches every name. Cloth items
        /// that are not marked m_bIsNew go after the rest, and each group keeps catalogue order.
        /// </summary>
        private static List<LanternShopItemInfo> GetGoodsListByGoodsName(string strName)
        {
            List<LanternShopItemInfo> exchangeItemInfo = new List<LanternShopItemInfo>();
            List<LanternShopItemInfo> normalList = new List<LanternShopItemInfo>();
            List<LanternShopItemInfo> preList = new List<LanternShopItemInfo>();
            LanternShopItemInfo shopInfo = null;
            Data.Item.CItemInfo itemInfo = null;
            uint itemID = 0;
            for (int i = 0; i < m_ShopInfoList.Count; i++)
            {
                shopInfo = m_ShopInfoList[i];
                itemID = shopInfo.m_ExchangeItem.m_nItemID;
                itemInfo = ItemDataMgr.GetByID(itemID);
                if (MallGenderFilter.IsCurrentSexGood(itemInfo.m_SexNeed) && itemInfo.m_strName.Contains(strName))
                {
                    if (itemInfo.IsCloth())
                    {
                        if (itemInfo.m_bIsNew)
                        {
                            normalList.Add(shopInfo);
                        }
                        else
                        {
                            preList.Add(shopInfo);
                        }
                    }
                    else
                    {
                        normalList.Add(shopInfo);
                    }
                }
            }
            exchangeItemInfo.AddRange(normalList);
            exchangeItemInfo.AddRange(preList);
            return exchangeItemInfo;
        }

        private static void SetSortList(List<LanternShopItemInfo> sortList)
        {
            m_SortShopInfoList.Clear();
            m_SortShopInfoList.AddRange(sortList);
        }

        /// <summary>
        /// A null guideShowIndex leaves the previous guide list untouched. Indices that are not in
        /// the lookup are logged and skipped, so the guide list can be shorter than the input.
        /// </summary>
        private static void InitGuideList(List<uint> guideShowIndex)
        {
            if (guideShowIndex != null)
            {
                LanternShopItemInfo tempInfo = null;
                if (s_GuideShowList == null)
                {
                    s_GuideShowList = new List<LanternShopItemInfo>();
                }
                s_GuideShowList.Clear();
                for (int i = 0; i < guideShowIndex.Count; i++)
                {
                    tempInfo = GetInfoByIndex(guideShowIndex[i]);
                    if (tempInfo != null)
                    {
                        s_GuideShowList.Add(tempInfo);
                    }
                    else
                    {
                        Debug.LogError("LanternShopData.InitGuideList info can not be null");
                    }
                }
            }
        }

        /// <summary>
        /// On duplicate m_nIndex values the first entry wins and later ones are only logged.
        /// </summary>
        private static void InitIndexDict(List<LanternShopItemInfo> exchangeList)
        {
            if (exchangeList != null)
            {
                LanternShopItemInfo itemInfo = null;
                uint index = 0;
                if (s_DicItemByIndex == null)
                {
                    s_DicItemByIndex = new Dictionary<uint, LanternShopItemInfo>();
                }
                s_DicItemByIndex.Clear();
                for (int i = 0; i < exchangeList.Count; i++)
                {
                    itemInfo = exchangeList[i];
                    if (itemInfo != null)
                    {
                        index = itemInfo.m_nIndex;
                        if (!s_DicItemByIndex.ContainsKey(index))
                        {
                            s_DicItemByIndex.Add(index, itemInfo);
                        }
                        else
                        {
                            Debug.LogWarning("LanternShopData.InitIndexDict index already contains, index:" + index);
                        }
                    }
                }
            }
        }

        private static LanternShopItemInfo GetInfoByIndex(uint index)
        {
            LanternShopItemInfo info = null;
            if (s_DicItemByIndex != null && s_DicItemByIndex.ContainsKey(index))
            {
                info = s_DicItemByIndex[index];
            }
            return info;
        }

        /// <summary>
        /// Entries with handbook data come before those without. Within each group, higher
        /// m_nFashionValue comes first, then higher m_nIndex. Entries without handbook data compare
        /// only by m_nIndex, descending.
        /// </summary>
        private static int CompareGoodsFashionDown(LanternShopItemInfo x, LanternShopItemInfo y)//时装值降序
        {
            Data.Handbook.CHandbookInfo handbookX = Data.StaticData.HandbookInfoMgr.GetHandBookInfo(x.m_ExchangeItem.m_nItemID);
            Data.Handbook.CHandbookInfo handbookY = Data.StaticData.HandbookInfoMgr.GetHandBookInfo(y.m_ExchangeItem.m_nItemID);
            if (handbookX == null || handbookY == null)
            {
                if (handbookX != null)
                {
                    return -1;
                }
                else if (handbookY != null)
                {
                    return 1;
                }
                else
                {
                    return -x.m_nIndex.CompareTo(y.m_nIndex);
                }
            }
            else
            {
                if (handbookX.m_nFashionValue == handbookY.m_nFashionValue)
                {
                    return -x.m_nIndex.CompareTo(y.m_nIndex);
                }

                return -handbookX.m_nFashionValue.CompareTo(handbookY.m_nFashionValue);
            }
        }

        /// <summary>
        /// This is the exact mirror of the descending comparer: entries without handbook data come
        /// first, then fashion value ascending and m_nIndex ascending.
        /// </summary>
        private static int CompareGoodsFashionUP(LanternShopItemInfo x, LanternShopItemInfo y)//时装值升序
        {
            Data.Handbook.CHandbookInfo handbookX = Data.StaticData.HandbookInfoMgr.GetHandBookInfo(x.m_ExchangeItem.m_nItemID);
            Data.Handbook.CHandbookInfo handbookY = Data.StaticData.HandbookInfoMgr.GetHandBookInfo(y.m_ExchangeItem.m_nItemID);
            if (handbookX == null || handbookY == null)
            {
                if (handbookX != null)
                {
                    return 1;
                }
                else if (handbookY != null)
                {
                    return -1;
                }
                else
                {
                    return x.m_nIndex.CompareTo(y.m_nIndex);
                }
            }
            else
            {
                if (handbookX.m_nFashionValue == handbookY.m_nFashionValue)
                {
                    return x.m_nIndex.CompareTo(y.m_nIndex);
                }

                return handbookX.m_nFashionValue.CompareTo(handbookY.m_nFashionValue);
            }
        }

        /// <summary>
        /// Sorts by m_LockZone ascending and breaks ties by m_nIndex ascending. This is the
        /// catalogue order set on load.
        /// </summary>
        private static int CompareGoodsZoneUP(LanternShopItemInfo x, LanternShopItemInfo y)//地域升序
        {
            if (x.m_LockZone == y.m_LockZone)
            {
                return x.m_nIndex.CompareTo(y.m_nIndex);
            }
            return x.m_LockZone.CompareTo(y.m_LockZone);
        }
    }
}
