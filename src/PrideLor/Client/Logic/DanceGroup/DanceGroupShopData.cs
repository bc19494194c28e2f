/*
 * Keeps the dance group shop's goods and derives the list the shop window shows from them. A
 * successful shop info answer stores the goods in m_ListExchangeList and rebuilds the base order.
 * A category or name filter can replace that base order with its matches. SetSortList then copies
 * the base order into m_ListSortExchangeList and sorts it by fashion value if a fashion sort is
 * chosen. The window reads pages of that sorted list, so every change to the goods or the filter
 * must end in SetSortList.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// The dance group shop goods as the server sent them (m_ListExchangeList), the current base
    /// order (filtered by category or name) and the sorted list that the window pages through.
    /// </summary>
    public class DanceGroupShopData
    {
        public static List<DanceGroupShopExchangeInfo> m_ListExchangeList = new List<DanceGroupShopExchangeInfo>();
        public static List<DanceGroupShopExchangeInfo> m_ListSortExchangeList = new List<DanceGroupShopExchangeInfo>();
        private static List<DanceGroupShopExchangeInfo> m_ListDefaultSortList = new List<DanceGroupShopExchangeInfo>();
        /// <summary>
        /// False until the first successful shop info answer, and false again after ClearData.
        /// </summary>
        private static bool m_bHasInitData = false;
        /// <summary>
        /// SortType_Begin means no fashion sort, so the base order is shown as it is.
        /// </summary>
        private static SortType m_CurSortType = SortType.SortType_Begin;

        public static bool HasInitData
        {
            get { return m_bHasInitData; }
        }

        public static SortType CurSortType
        {
            get { return m_CurSortType; }
            set { m_CurSortType = value; }
        }

        public static void RequestData()
        {
            GameMsg_C2S_DanceGroupShopGetInfo msg = new GameMsg_C2S_DanceGroupShopGetInfo();
            NetworkMgr.SendMsg(msg);
        }

        /// <summary>
        /// Keeps the goods of a successful shop info answer and resets the lists to all goods,
        /// those not yet owned first.
        /// </summary>
        public static void SerializeShopInfo(List<DanceGroupShopExchangeInfo> exchangeList)
        {
            m_ListExchangeList.Clear();
            if (exchangeList != null)
            {
                m_ListExchangeList.AddRange(exchangeList);
            }
            m_CurSortType = SortType.SortType_Begin;
            m_bHasInitData = true;
            RefreshDefaultGoodsList();
        }

        public static void ClearData()
        {
            m_ListExchangeList.Clear();
            m_ListSortExchangeList.Clear();
            m_ListDefaultSortList.Clear();
            m_CurSortType = SortType.SortType_Begin;
            m_bHasInitData = false;
        }

        /// <summary>
        /// Rebuilds the base order from every good, with unowned goods first and owned goods last,
        /// each group in server order.
        /// </summary>
        public static void RefreshDefaultGoodsList()
        {
            List<DanceGroupShopExchangeInfo> preList = new List<DanceGroupShopExchangeInfo>();
            m_ListDefaultSortList.Clear();
            for (int i = 0; i < m_ListExchangeList.Count; i++)
            {
                DanceGroupShopExchangeInfo info = m_ListExchangeList[i];
                if (info != null)
                {
                    // The flag is stored on the good itself and refreshed each time this runs, so
                    // it follows what the player holds now.
                    info.m_nAlreadyHave = CheckAlreadyHave(info.m_ExchangeItem.m_nItemID);
                    if (info.m_nAlreadyHave)
                    {
                        preList.Add(info);
                    }
                    else
                    {
                        m_ListDefaultSortList.Add(info);
                    }
                }
            }
            // Owned goods go after the unowned ones. For example, with goods A (owned), B and C,
            // the order becomes B, C, A.
            m_ListDefaultSortList.AddRange(preList);
            SetSortList();
        }

        /// <summary>
        /// Keeps the goods whose item falls in any of the given goods types.
        /// </summary>
        public static void RefreshSortList(GoodsType[] goodsTypes)
        {
            // A null goodsTypes leaves the base order empty, so the window shows no goods.
            m_ListDefaultSortList.Clear();
            if (goodsTypes != null)
            {
                for (int i = 0; i < m_ListExchangeList.Count; i++)
                {
                    DanceGroupShopExchangeInfo info = m_ListExchangeList[i];
                    // A good whose item gives no type list never matches any goods type.
                    List<GoodsType> types = GoodsCategory.GetTypesByItemInfo(ItemDataMgr.GetByID(info.m_ExchangeItem.m_nItemID));
                    for (int j = 0; j < goodsTypes.Length; j++)
                    {
                        if (types != null && types.Contains(goodsTypes[j]))
                        {
                            m_ListDefaultSortList.Add(info);
                            break;
                        }
                    }
                }
            }
            SetSortList();
        }

        /// <summary>
        /// Keeps the goods for the current sex whose item name contains searchName.
        /// </summary>
        public static void RefreshByName(string searchName)
        {
            m_ListDefaultSortList.Clear();
            for (int i = 0; i < m_ListExchangeList.Count; i++)
            {
                DanceGroupShopExchangeInfo info = m_ListExchangeList[i];
                Data.Item.CItemInfo itemInfo = ItemDataMgr.GetByID(info.m_ExchangeItem.m_nItemID);
                if (itemInfo != null && itemInfo.m_strName != null && MallGenderFilter.IsCurrentSexGood(itemInfo.m_SexNeed) && itemInfo.m_strName.Contains(searchName))
                {
                    m_ListDefaultSortList.Add(info);
                }
            }
            SetSortList();
        }

        public static void SortByType()
        {
            // The fashion sorts reorder the current sorted list in place. Any other type resets it
            // to the base order, which undoes an earlier sort.
            if (m_CurSortType == SortType.SortType_Fashion_UP)
            {
                m_ListSortExchangeList.Sort(CompareFashionUp);
            }
            else if (m_CurSortType == SortType.SortType_Fashion_Down)
            {
                m_ListSortExchangeList.Sort(CompareFashionDown);
            }
            else
            {
                m_ListSortExchangeList.Clear();
                m_ListSortExchangeList.AddRange(m_ListDefaultSortList);
            }
        }

        /// <summary>
        /// One page of the sorted list; a page past the end gives the last page.
        /// </summary>
        public static List<DanceGroupShopExchangeInfo> GetExchangListBytePage(int page, int count)
        {
            List<DanceGroupShopExchangeInfo> result = new List<DanceGroupShopExchangeInfo>();
            if (count <= 0)
            {
                return result;
            }
            int total = m_ListSortExchangeList.Count;
            // The number of pages is rounded up. For example, 25 goods with a count of 10 give
            // (25+9)/10 = 3 pages.
            int pageCount = (total + count - 1) / count;
            if (pageCount == 0)
            {
                // An empty list still counts as one page, so the clamp below lands on page 0 and
                // returns an empty result.
                pageCount = 1;
            }
            if (page >= pageCount)
            {
                // With 25 goods and a count of 10, page 5 is clamped to page 2, which returns
                // goods 20 to 24.
                page = pageCount - 1;
            }
            if (page < 0)
            {
                page = 0;
            }
            for (int i = page * count; i < page * count + count && i < total; ++i)
            {
                result.Add(m_ListSortExchangeList[i]);
            }
            return result;
        }

        /// <summary>
        /// True when the main player holds every requested item and enough of the priced money.
        /// </summary>
        public static bool CheckCanExchange(DanceGroupShopExchangeInfo exchangeInfo)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (exchangeInfo == null || mainPlayer == null || mainPlayer.RoleItem == null || mainPlayer.RoleAttr == null)
            {
                return false;
            }
            // Each requested item is checked against the player's total count of that item id.
            for (int i = 0; i < exchangeInfo.m_ListRequestItem.Count; i++)
            {
                if (mainPlayer.RoleItem.GetAllItemTotalCount(exchangeInfo.m_ListRequestItem[i].m_nItemID) < exchangeInfo.m_ListRequestItem[i].m_nCount)
                {
                    return false;
                }
            }
            // A price of 0 in any money skips the check for that money.
            if (exchangeInfo.m_nMBCount > 0 && mainPlayer.RoleAttr.Pt < exchangeInfo.m_nMBCount)
            {
                return false;
            }
            if (exchangeInfo.m_nBindMBCount > 0 && mainPlayer.RoleAttr.PtBind < exchangeInfo.m_nBindMBCount)
            {
                return false;
            }
            if (exchangeInfo.m_nGoldCoin > 0 && mainPlayer.RoleAttr.Money < exchangeInfo.m_nGoldCoin)
            {
                return false;
            }
            return true;
        }

        private static void SetSortList()
        {
            m_ListSortExchangeList.Clear();
            m_ListSortExchangeList.AddRange(m_ListDefaultSortList);
            if (m_CurSortType != SortType.SortType_Begin)
            {
                SortByType();
            }
        }

        private static bool CheckAlreadyHave(uint itemID)
        {
            // A good counts as owned only when the player holds an equip item of that id whose
            // Matune is -1. Without a main player or role items, nothing counts as owned.
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleItem != null)
            {
                CItemBase itemBase = mainPlayer.RoleItem.GetItemByType(itemID);
                if (itemBase != null && itemBase.IsEquip() && itemBase.Matune == -1)
                {
                    return true;
                }
            }
            return false;
        }

        private static uint GetFashionValue(DanceGroupShopExchangeInfo info)
        {
            // Goods with no handbook entry get a fashion value of 0, so an ascending sort puts
            // them first.
            Data.Handbook.CHandbookInfo handbook = HandbookInfoMgr.GetHandBookInfo(info.m_ExchangeItem.m_nItemID);
            return handbook != null ? handbook.m_nFashionValue : 0;
        }

        private static int CompareFashionUp(DanceGroupShopExchangeInfo x, DanceGroupShopExchangeInfo y)
        {
            int res = GetFashionValue(x).CompareTo(GetFashionValue(y));
            // Equal fashion values fall back to m_nIndex, which gives a fixed order because
            // List.Sort is not stable.
            return res != 0 ? res : x.m_nIndex.CompareTo(y.m_nIndex);
        }

        private static int CompareFashionDown(DanceGroupShopExchangeInfo x, DanceGroupShopExchangeInfo y)
        {
            // Negating the whole comparison also reverses the m_nIndex order of equal fashion
            // values.
            return -CompareFashionUp(x, y);
        }
    }
}
