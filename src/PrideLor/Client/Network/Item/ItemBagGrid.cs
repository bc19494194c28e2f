/*
 * Keeps the bag's visible item list in step with the player's items and the chosen view. Each
 * reset or page refresh first rebuilds m_Items from the PlayerItem through BuildItems, according
 * to the mode (filter, name or attribute). It then either reinitialises the list from the start or
 * refills the current page. Cells register through RequestSearch, and Update takes one queued cell
 * per frame, cuts its page out of m_Items and clears the list's Loading flag once the queue is
 * empty. SetBagItem must be called before any items can appear, because every item lookup returns
 * an empty list while no PlayerItem is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Role;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The bag's item list behind the paged cells: it keeps the items that the current filter,
    /// name search or attribute search selects (sorted by ItemBagSort) and fills each cell
    /// (ItemBag_ItemUnit) with its page when the cell asks, one request per frame.
    /// </summary>
    public class ItemBagGrid : MonoBehaviour
    {
        private enum SearchMode
        {
            Filter,
            Name,
            Attribute,
        }

        [SerializeField]
        private ItemBag_ItemList m_ItemList;

        private PlayerItem m_PlayerItem;
        private CItemBagFilter m_BagFilter = new CItemBagFilter();
        private ItemBagSort m_Sort = new ItemBagSort();
        private SearchMode m_Mode = SearchMode.Filter;
        private ItemBagFilter m_Filter = ItemBagFilter.ALL;
        private string m_SearchName = string.Empty;
        private byte m_SearchAttr = 0;
        /// <summary>
        /// Items of the current view in sort order; BuildItems replaces the whole list, so pages
        /// cut from it reflect the last rebuild.
        /// </summary>
        private List<CItemBase> m_Items = new List<CItemBase>();
        /// <summary>
        /// Cells waiting to be filled, first in first out; a cell is queued at most once.
        /// </summary>
        private List<ItemBag_ItemUnit> m_Requests = new List<ItemBag_ItemUnit>();
        /// <summary>
        /// Every cell that has registered and has not been removed; RefreshState and
        /// CheckItemOnCurrentPage walk this list.
        /// </summary>
        private List<ItemBag_ItemUnit> m_Units = new List<ItemBag_ItemUnit>();

        private ItemBag_ItemList ItemList
        {
            get
            {
                // Falls back to a child component when none was set in the inspector, and keeps it
                // for later calls.
                if (m_ItemList == null)
                {
                    m_ItemList = GetComponentInChildren<ItemBag_ItemList>();
                }
                return m_ItemList;
            }
        }

        public void SetBagItem(PlayerItem playerItem)
        {
            m_PlayerItem = playerItem;
            BuildItems();
        }

        /// <summary>
        /// Shows the items of a filter from the first page. bViolent rebuilds even when the filter
        /// is the one shown.
        /// </summary>
        public void ResetFilter(ItemBagFilter filter, bool bViolent)
        {
            // Computed before the fields change, so it compares against the view now shown;
            // switching from a name or attribute search to a filter counts as a change even when
            // the filter is the same.
            bool changed = m_Mode != SearchMode.Filter || m_Filter != filter;
            m_Mode = SearchMode.Filter;
            m_Filter = filter;
            BuildItems();
            if (changed || bViolent)
            {
                ReinitList();
            }
            else
            {
                // Same filter and not forced: the page position is kept and only the page's
                // contents are refilled.
                RefreshPage();
            }
        }

        /// <summary>
        /// Selects the current filter's or search's items again and refills the page shown.
        /// </summary>
        public void RefreshCurFilterType()
        {
            RefreshPage();
        }

        public void RefreshPage()
        {
            BuildItems();
            if (ItemList != null)
            {
                ItemList.Loading = true;
                ItemList.RefreshCurrent();
            }
        }

        /// <summary>
        /// Redraws the state (worn, cool-down, ...) of the items shown.
        /// </summary>
        public void RefreshState()
        {
            for (int i = 0; i < m_Units.Count; i++)
            {
                if (m_Units[i] != null)
                {
                    m_Units[i].RefresItemDetialInfo();
                }
            }
        }

        public void RefreshState(CItemBase itemBase)
        {
            // Any non-null item redraws every registered cell; the item itself is not used to
            // narrow the redraw.
            if (itemBase != null)
            {
                RefreshState();
            }
        }

        /// <summary>
        /// True when a change in the column can change the items shown.
        /// </summary>
        public bool CheckIsNeedRefresh(Item_Column column, CItemBase itemBase)
        {
            // A name search spans all kinds, so it checks the columns of ALL; the filter and
            // attribute modes check the stored filter's columns.
            ItemBagFilter filter = m_Mode == SearchMode.Name ? ItemBagFilter.ALL : m_Filter;
            return m_BagFilter.GetFilterColumns(filter).Contains(column);
        }

        public bool CheckItemOnCurrentPage(uint itemType)
        {
            for (int i = 0; i < m_Units.Count; i++)
            {
                if (m_Units[i] != null && m_Units[i].CheckItemOnCurrentPage(itemType))
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasSearchResult(string itemName)
        {
            // Runs the full search without changing the view, so a caller can test for results
            // before switching to them.
            return GetNameItems(itemName).Count > 0;
        }

        public void ResetByName(string itemName)
        {
            m_Mode = SearchMode.Name;
            // Null becomes the empty string, which selects no items.
            m_SearchName = itemName ?? string.Empty;
            BuildItems();
            ReinitList();
        }

        public bool HasSearchAttrResult(ItemBagFilter filter, byte nAttr)
        {
            return GetAttrItems(filter, nAttr).Count > 0;
        }

        public void ResetByAttribute(ItemBagFilter filter, byte nAttr)
        {
            m_Mode = SearchMode.Attribute;
            m_Filter = filter;
            m_SearchAttr = nAttr;
            BuildItems();
            ReinitList();
        }

        /// <summary>
        /// A cell asks for the items of the page it shows; it is filled on a later frame.
        /// </summary>
        public void RequestSearch(ItemBag_ItemUnit unit)
        {
            if (unit != null)
            {
                if (!m_Units.Contains(unit))
                {
                    m_Units.Add(unit);
                }
                if (!m_Requests.Contains(unit))
                {
                    m_Requests.Add(unit);
                }
            }
        }

        public void DestorySearch(ItemBag_ItemUnit unit)
        {
            m_Requests.Remove(unit);
            m_Units.Remove(unit);
        }

        void Update()
        {
            // At most one cell is filled per frame, which spreads the work of a full list reset
            // over several frames.
            if (m_Requests.Count > 0)
            {
                ItemBag_ItemUnit unit = m_Requests[0];
                m_Requests.RemoveAt(0);
                if (unit != null)
                {
                    FillUnit(unit);
                }
                // Loading is cleared only after the last queued cell has been filled.
                if (m_Requests.Count == 0 && ItemList != null)
                {
                    ItemList.Loading = false;
                }
            }
        }

        private void FillUnit(ItemBag_ItemUnit unit)
        {
            // Example: ItemCount 10 with 23 items gives maxPage 3, so a requested page 5 is
            // clamped to 2, start is 20 and count is 3. A cell with ItemCount 0 is treated as
            // holding one item per page.
            int pageSize = unit.ItemCount > 0 ? unit.ItemCount : 1;
            int total = m_Items.Count;
            // With no items, maxPage is 1, so the clamp range stays valid and page 0 is used.
            int maxPage = total == 0 ? 1 : (total + pageSize - 1) / pageSize;
            int page = Mathf.Clamp(unit.ItemPage, 0, maxPage - 1);
            int start = page * pageSize;
            int count = Mathf.Min(pageSize, total - start);
            // count can be zero only when there are no items, since the clamped start is always
            // below a non-zero total; in that case the cell gets an empty list.
            List<CItemBase> pageItems = count > 0 ? m_Items.GetRange(start, count) : new List<CItemBase>();
            // The cell receives the clamped page, not the one it asked for, together with the
            // total item count.
            unit.InitItems(page, total, pageItems);
        }

        private void ReinitList()
        {
            if (ItemList != null)
            {
                ItemList.Loading = true;
                ItemList.ReinitList(2);
            }
        }

        private void BuildItems()
        {
            if (m_Mode == SearchMode.Name)
            {
                m_Items = GetNameItems(m_SearchName);
            }
            else if (m_Mode == SearchMode.Attribute)
            {
                m_Items = GetAttrItems(m_Filter, m_SearchAttr);
            }
            else
            {
                m_Items = GetFilterItems(m_Filter);
            }
        }

        private List<CItemBase> GetFilterItems(ItemBagFilter filter)
        {
            List<CItemBase> result = new List<CItemBase>();
            if (m_PlayerItem != null)
            {
                List<Item_Column> columns = m_BagFilter.GetFilterColumns(filter);
                for (int i = 0; i < columns.Count; i++)
                {
                    List<CItemBase> columnItems = m_PlayerItem.GetItemList(columns[i]);
                    for (int j = 0; columnItems != null && j < columnItems.Count; j++)
                    {
                        CItemBase item = columnItems[j];
                        // Only items that pass IsValid and the filter are kept, which ensures
                        // ItemInfo is set for the later name lookup in ItemsNamed.
                        if (item != null && item.IsValid() && item.ItemInfo != null && m_BagFilter.CheckFilter(filter, item))
                        {
                            result.Add(item);
                        }
                    }
                }
            }
            // Sorted once here, so name search results, which keep this list's order, come out in
            // the same order.
            m_Sort.Sort(result);
            return result;
        }

        /// <summary>
        /// Items of all kinds whose name holds the text (ordinal, case-sensitive).
        /// </summary>
        private List<CItemBase> GetNameItems(string itemName)
        {
            // An empty or null text matches nothing rather than everything.
            return string.IsNullOrEmpty(itemName) ? new List<CItemBase>() : ItemsNamed(GetFilterItems(ItemBagFilter.ALL), itemName);
        }

        /// <summary>
        /// The items whose name holds the text (ordinal, case-sensitive); the storage grid searches the same way.
        /// </summary>
        public static List<CItemBase> ItemsNamed(List<CItemBase> all, string itemName)
        {
            List<CItemBase> result = new List<CItemBase>();
            // all must not hold null items or items without info; GetFilterItems ensures this for
            // the bag's own calls.
            for (int i = 0; i < all.Count; i++)
            {
                string name = all[i].ItemInfo.m_strName;
                if (name != null && name.Contains(itemName))
                {
                    result.Add(all[i]);
                }
            }
            return result;
        }

        private List<CItemBase> GetAttrItems(ItemBagFilter filter, byte nAttr)
        {
            List<CItemBase> result = ClothAttributeData.GetItemBagListByAttr(GetFilterItems(filter), nAttr);
            // A null result from the attribute lookup becomes an empty list, so Count can always
            // be read.
            return result ?? new List<CItemBase>();
        }
    }
}
