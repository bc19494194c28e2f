/*
 * Keeps the StarShow exchange shop in static lists and decides the order in which entries are
 * shown. SerializeMallInfo replaces the master list, sorts it with SortDefault and indexes it by
 * m_nIndex. ArrangeExchangeList marks owned items and builds a baseline with owned entries last,
 * which SetSortList copies into the displayed list. Type filters, name search and fashion sorts
 * rework the baseline or the displayed list. The type groups behind the filters are filled only by
 * RefreshShopData, so type filters return nothing until it has run after shop data arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Item;

using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;

using PrideLor.Client.Logic.Mall;

namespace PrideLor.Client.Logic.StarShow
{
    /// <summary>
    /// All members are static, so every caller shares one shop state.
    /// </summary>
    public class StarShowMallData
    {
        /// <summary>
        /// Master list from the server in SortDefault order; name search scans it.
        /// </summary>
        static List<StarShowMallInfo> s_ShopInfoList = new List<StarShowMallInfo>();
        /// <summary>
        /// List the view reads; SetSortList refills it by copying, and the fashion sorts reorder it
        /// in place.
        /// </summary>
        static List<StarShowMallInfo> s_SortShopInfoList = new List<StarShowMallInfo>();
        /// <summary>
        /// Baseline order of the current view, restored by SortByType under SortType_Begin.
        /// </summary>
        static List<StarShowMallInfo> s_DefultSortList = new List<StarShowMallInfo>();
        /// <summary>
        /// Entries grouped by goods type cast to uint; one entry can sit in several groups.
        /// </summary>
        static Dictionary<uint, List<StarShowMallInfo>> s_dicDataByGoodsType = new Dictionary<uint, List<StarShowMallInfo>>();
        /// <summary>
        /// Created by InitIndexDict; null until the first SerializeMallInfo.
        /// </summary>
        static Dictionary<uint, StarShowMallInfo> s_DicItemByIndex = null;
        /// <summary>
        /// Sort mode read by SortByType; SortType_Begin means the baseline order.
        /// </summary>
        static SortType m_CurSortType = SortType.SortType_Begin;

        public static List<StarShowMallInfo> SortShopInfoList
        {
            get
            {
                return s_SortShopInfoList;
            }
        }

        public static SortType CurSortType
        {
            get
            {
                return m_CurSortType;
            }
            set
            {
                m_CurSortType = value;
            }
        }

        /// <summary>
        /// A null list clears the shop rather than keeping old entries. SortDefault consults IsLock
        /// and CheckCanExchange, so the order reflects the player's state when the data arrives.
        /// </summary>
        public static void SerializeMallInfo(List<StarShowMallInfo> exchangeList)
        {
            s_ShopInfoList.Clear();
            if (exchangeList != null)
            {
                s_ShopInfoList.AddRange(exchangeList);
            }
            s_ShopInfoList.Sort(SortDefault);
            InitIndexDict(s_ShopInfoList);
        }

        /// <summary>
        /// A null entry counts as locked. Otherwise the entry is locked when its fashion
        /// requirement exceeds the player's fashion value: with m_nFashion 500, a value of 300
        /// locks it and 500 does not.
        /// </summary>
        public static bool IsLock(StarShowMallInfo info)
        {
            return info == null ? true : info.m_nFashion > CommonLogic.GetFashionValue();
        }

        /// <summary>
        /// Orders nulls last, then unowned before owned; within equal ownership unlocked before
        /// locked, then exchangeable before not, finally ascending m_nIndex. Example: two unowned,
        /// unlocked entries with indexes 7 and 3, only 7 affordable, sort as 7 then 3.
        /// m_nAlreadyHave is whatever the entry last stored; ArrangeExchangeList is what recomputes
        /// it.
        /// </summary>
        static int SortDefault(StarShowMallInfo x, StarShowMallInfo y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null)
            {
                return 1;
            }
            else if (y == null)
            {
                return -1;
            }
            if (x.m_nAlreadyHave == y.m_nAlreadyHave)
            {
                bool isFashionX = IsLock(x);
                if (isFashionX == IsLock(y))
                {
                    bool canExchangeX = CheckCanExchange(x);
                    if (canExchangeX == CheckCanExchange(y))
                    {
                        return x.m_nIndex.CompareTo(y.m_nIndex);
                    }
                    else
                    {
                        if (canExchangeX)
                        {
                            return -1;
                        }
                        return 1;
                    }
                }
                else
                {
                    if (isFashionX)
                    {
                        return 1;
                    }
                    return -1;
                }
            }
            else
            {
                if (x.m_nAlreadyHave)
                {
                    return 1;
                }
                return -1;
            }
        }


        /// <summary>
        /// Rebuilds the baseline from the master list, then regroups by type from that baseline, so
        /// each type group also lists owned entries last.
        /// </summary>
        public static void RefreshShopData()
        {
            ArrangeExchangeList(s_ShopInfoList);
            AddToTypeDic(s_DefultSortList);
        }

        /// <summary>
        /// Same rebuild as RefreshShopData but leaves the type groups as they are.
        /// </summary>
        public static void RefreshAllType()
        {
            ArrangeExchangeList(s_ShopInfoList);
        }

        /// <summary>
        /// The source is read completely into the baseline before SetSortList clears the displayed
        /// list, so passing the displayed list as its own source still yields its entries, with
        /// owned ones moved last.
        /// </summary>
        public static void RefreshSortList()
        {
            ArrangeExchangeList(s_SortShopInfoList);
        }

        /// <summary>
        /// Writes m_nAlreadyHave into each non-null entry, then rebuilds the baseline as unowned
        /// entries followed by owned ones, each keeping input order, and copies it to the displayed
        /// list. Example: A, B, C with B owned gives A, C, B. Null entries are dropped.
        /// </summary>
        public static void ArrangeExchangeList(List<StarShowMallInfo> exchangeList)
        {
            s_DefultSortList.Clear();
            List<StarShowMallInfo> alreadyInfoList = new List<StarShowMallInfo>();
            for (int i = 0; i < exchangeList.Count; i++)
            {
                StarShowMallInfo info = exchangeList[i];
                if (info == null)
                {
                    continue;
                }
                bool alread = CheckAlreadyHave(info.m_ExchangeItem.m_nItemID);
                info.m_nAlreadyHave = alread;
                if (alread)
                {
                    alreadyInfoList.Add(info);
                    continue;
                }
                s_DefultSortList.Add(info);
            }
            s_DefultSortList.AddRange(alreadyInfoList);
            SetSortList(s_DefultSortList);
        }

        /// <summary>
        /// SortType_Begin restores the baseline; the fashion modes sort the displayed list in
        /// place, so they act on whatever filter or search result is shown. Any other sort type
        /// changes nothing.
        /// </summary>
        public static void SortByType()
        {
            if (m_CurSortType == SortType.SortType_Begin)
            {
                SetSortList(s_DefultSortList);
            }
            else if (m_CurSortType == SortType.SortType_Fashion_Down)
            {
                s_SortShopInfoList.Sort(CompareGoodsFashionDown);
            }
            else if (m_CurSortType == SortType.SortType_Fashion_UP)
            {
                s_SortShopInfoList.Sort(CompareGoodsFashionUP);
            }
        }

        /// <summary>
        /// Starts true and clears the flag when any required item count, Pt, PtBind or Money falls
        /// short; a zero cost is not checked, and every requirement is evaluated even after one
        /// fails. With no main player or item store the result stays true. Example: needing 3 of an
        /// item while holding 2 gives false.
        /// </summary>
        public static bool CheckCanExchange(StarShowMallInfo exchangeInfo)
        {
            bool exchange = true;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null)
            {
                for (int j = 0; j < exchangeInfo.m_ListRequestItem.Count; j++)
                {
                    uint playerHaveCnt = player.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[j].m_nItemID);
                    if (playerHaveCnt < exchangeInfo.m_ListRequestItem[j].m_nCount)
                    {
                        exchange = false;
                    }
                }
                uint own = 0u;
                if (exchangeInfo.m_nMBCount > 0u)
                {
                    own = player.RoleAttr.Pt;
                    if (own < exchangeInfo.m_nMBCount)
                    {
                        exchange = false;
                    }
                }
                if (exchangeInfo.m_nBindMBCount > 0u)
                {
                    own = player.RoleAttr.PtBind;
                    if (own < exchangeInfo.m_nBindMBCount)
                    {
                        exchange = false;
                    }
                }
                if (exchangeInfo.m_nGoldCoin > 0u)
                {
                    own = player.RoleAttr.Money;
                    if (own < exchangeInfo.m_nGoldCoin)
                    {
                        exchange = false;
                    }
                }
            }
            return exchange;
        }

        /// <summary>
        /// Replaces the baseline and displayed list with the entries of the given types,
        /// concatenated in array order.
        /// </summary>
        public static void RefreshSortList(GoodsType[] types)
        {
            List<StarShowMallInfo> infoList = GetGoodsListByTypeArr(types);
            if (infoList != null)
            {
                SetResultList(infoList);
            }
        }

        /// <summary>
        /// Replaces the baseline and displayed list with the search result, which scans the master
        /// list, not the current view.
        /// </summary>
        public static void RefreshByName(string searchName)
        {
            List<StarShowMallInfo> infoList = GetGoodsListByGoodsName(searchName);
            if (infoList != null)
            {
                SetResultList(infoList);
            }
        }

        /// <summary>
        /// An entry filed under several of the requested types is added once per type. Types with
        /// no group are skipped, so the result is never null.
        /// </summary>
        static List<StarShowMallInfo> GetGoodsListByTypeArr(GoodsType[] types)
        {
            List<StarShowMallInfo> infoList = new List<StarShowMallInfo>();
            for (int i = 0; i < types.Length; i++)
            {
                List<StarShowMallInfo> goodTypeList = GetGoodsListByType(types[i]);
                if (goodTypeList != null)
                {
                    infoList.AddRange(goodTypeList);
                }
            }
            return infoList;
        }

        /// <summary>
        /// Clears and refills the groups: every goods type reported for an entry's item gets the
        /// entry appended, creating the group on first use, so groups keep input order.
        /// </summary>
        static void AddToTypeDic(List<StarShowMallInfo> exchangeList)
        {
            s_dicDataByGoodsType.Clear();
            if (exchangeList != null)
            {
                CItemInfo itemInfo = null;
                uint itemID = 0u;
                for (int i = 0; i < exchangeList.Count; i++)
                {
                    itemID = exchangeList[i].m_ExchangeItem.m_nItemID;
                    itemInfo = ItemDataMgr.GetByID(itemID);
                    List<GoodsType> goodsTypeList = GoodsCategory.GetTypesByItemInfo(itemInfo);
                    int typeListCount = goodsTypeList.Count;
                    for (int k = 0; k < typeListCount; k++)
                    {
                        GoodsType type = goodsTypeList[k];
                        if (s_dicDataByGoodsType.ContainsKey((uint)type))
                        {
                            s_dicDataByGoodsType[(uint)type].Add(exchangeList[i]);
                        }
                        else
                        {
                            List<StarShowMallInfo> infoList = new List<StarShowMallInfo>();
                            infoList.Add(exchangeList[i]);
                            s_dicDataByGoodsType.Add((uint)type, infoList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copying into the baseline means a later SortType_Begin returns to this filtered result
        /// rather than the full shop.
        /// </summary>
        static void SetResultList(List<StarShowMallInfo> exchangeList)
        {
            s_DefultSortList.Clear();
            s_DefultSortList.AddRange(exchangeList);
            SetSortList(s_DefultSortList);
        }

        /// <summary>
        /// Counts an item as owned only when the item store returns it, IsEquip is true and Matune
        /// equals -1; with no player or item store the answer is false.
        /// </summary>
        static bool CheckAlreadyHave(uint itemID)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                if (player.RoleItem != null)
                {
                    CItemBase cloth = player.RoleItem.GetItemByType(itemID);
                    if (cloth != null && cloth.IsEquip() && cloth.Matune == -1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// TryGetValue sets the out list to null when the type has no group, so callers get null
        /// for unknown types.
        /// </summary>
        static List<StarShowMallInfo> GetGoodsListByType(GoodsType type)
        {
            List<StarShowMallInfo> infoList = new List<StarShowMallInfo>();
            s_dicDataByGoodsType.TryGetValue((uint)type, out infoList);
            return infoList;
        }

        /// <summary>
        /// Keeps entries matching the current gender whose name contains the text; string.Contains
        /// is ordinal and case-sensitive, and empty text matches every name. Non-cloth and new
        /// cloth items come first in master order, then cloth items that are not new.
        /// </summary>
        static List<StarShowMallInfo> GetGoodsListByGoodsName(string strName)
        {
            List<StarShowMallInfo> result = new List<StarShowMallInfo>();
            List<StarShowMallInfo> tempList = new List<StarShowMallInfo>();
            List<StarShowMallInfo> clothLastList = new List<StarShowMallInfo>();
            StarShowMallInfo info = null;
            CItemInfo item = null;
            uint itemID = 0u;
            for (int i = 0; i < s_ShopInfoList.Count; i++)
            {
                info = s_ShopInfoList[i];
                itemID = info.m_ExchangeItem.m_nItemID;
                item = ItemDataMgr.GetByID(itemID);
                if (MallGenderFilter.IsCurrentSexGood(item.m_SexNeed) && item.m_strName.Contains(strName))
                {
                    if (item.IsCloth())
                    {
                        if (item.m_bIsNew)
                        {
                            tempList.Add(info);
                        }
                        else
                        {
                            clothLastList.Add(info);
                        }
                    }
                    else
                    {
                        tempList.Add(info);
                    }
                }
            }
            result.AddRange(tempList);
            result.AddRange(clothLastList);
            return result;
        }

        /// <summary>
        /// Copies entries, so later changes to the source list do not alter the displayed one.
        /// </summary>
        static void SetSortList(List<StarShowMallInfo> sortList)
        {
            s_SortShopInfoList.Clear();
            s_SortShopInfoList.AddRange(sortList);
        }

        /// <summary>
        /// The first entry with a given m_nIndex is kept and a later duplicate only logs a warning.
        /// A null list leaves the old lookup untouched.
        /// </summary>
        static void InitIndexDict(List<StarShowMallInfo> exchangeList)
        {
            if (exchangeList != null)
            {
                StarShowMallInfo info = null;
                uint index = 0u;
                if (s_DicItemByIndex == null)
                {
                    s_DicItemByIndex = new Dictionary<uint, StarShowMallInfo>();
                }
                s_DicItemByIndex.Clear();
                for (int i = 0; i < exchangeList.Count; i++)
                {
                    info = exchangeList[i];
                    if (info != null)
                    {
                        index = info.m_nIndex;
                        if (!s_DicItemByIndex.ContainsKey(index))
                        {
                            s_DicItemByIndex.Add(index, info);
                        }
                        else
                        {
                            Debug.LogWarning("StarShowMallData.InitIndexDict index already contains, index:" + index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the lookup was never built or the index is absent.
        /// </summary>
        static StarShowMallInfo GetInfoByIndex(uint index)
        {
            StarShowMallInfo info = null;
            if (s_DicItemByIndex != null)
            {
                if (s_DicItemByIndex.ContainsKey(index))
                {
                    info = s_DicItemByIndex[index];
                }
            }
            return info;
        }

        /// <summary>
        /// Entries with handbook info sort before those without; two without it, or equal fashion
        /// values, fall back to ascending m_nIndex. Otherwise negation puts higher values first:
        /// 800 against 500 compares as 1, negated to -1, so 800 leads.
        /// </summary>
        static int CompareGoodsFashionDown(StarShowMallInfo x, StarShowMallInfo y)
        {
            Data.Handbook.CHandbookInfo h_InfoX = StaticData.HandbookInfoMgr.GetHandBookInfo(x.m_ExchangeItem.m_nItemID);
            Data.Handbook.CHandbookInfo h_InfoY = StaticData.HandbookInfoMgr.GetHandBookInfo(y.m_ExchangeItem.m_nItemID);
            if (h_InfoX == null || h_InfoY == null)
            {
                if (h_InfoX != null)
                {
                    return -1;
                }
                else if (h_InfoY != null)
                {
                    return 1;
                }
                return x.m_nIndex.CompareTo(y.m_nIndex);
            }
            else
            {
                if (h_InfoX.m_nFashionValue == h_InfoY.m_nFashionValue)
                {
                    return x.m_nIndex.CompareTo(y.m_nIndex);
                }
                return -h_InfoX.m_nFashionValue.CompareTo(h_InfoY.m_nFashionValue);
            }
        }

        /// <summary>
        /// Mirror of the descending comparer: entries lacking handbook info come first, then
        /// fashion values ascend, with m_nIndex breaking ties.
        /// </summary>
        static int CompareGoodsFashionUP(StarShowMallInfo x, StarShowMallInfo y)
        {
            Data.Handbook.CHandbookInfo h_InfoX = StaticData.HandbookInfoMgr.GetHandBookInfo(x.m_ExchangeItem.m_nItemID);
            Data.Handbook.CHandbookInfo h_InfoY = StaticData.HandbookInfoMgr.GetHandBookInfo(y.m_ExchangeItem.m_nItemID);
            if (h_InfoX == null || h_InfoY == null)
            {
                if (h_InfoX != null)
                {
                    return 1;
                }
                else if (h_InfoY != null)
                {
                    return -1;
                }
                return x.m_nIndex.CompareTo(y.m_nIndex);
            }
            else
            {
                if (h_InfoX.m_nFashionValue == h_InfoY.m_nFashionValue)
                {
                    return x.m_nIndex.CompareTo(y.m_nIndex);
                }
                return h_InfoX.m_nFashionValue.CompareTo(h_InfoY.m_nFashionValue);
            }
        }
    }
}
