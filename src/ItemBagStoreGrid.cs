using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;

/// <summary>
/// The storage view of the bag: a page of cells showing the stored items that the current filter,
/// name search or attribute search selects (sorted by ItemBagSort). The slots up to the storage
/// capacity that hold no item show an empty item; the slots past it can be bought (no item).
/// </summary>
public class ItemBagStoreGrid : MonoBehaviour
{
    [SerializeField]
    private ItemBagStoreItem[] m_Cells;

    private PlayerItem m_PlayerItem;
    private CItemBagFilter m_BagFilter = new CItemBagFilter();
    private ItemBagSort m_Sort = new ItemBagSort();
    private ItemBagFilter m_Filter = ItemBagFilter.ALL;
    private string m_SearchName = null;
    private bool m_SearchAttr = false;
    private byte m_Attr = 0;
    private int m_TotalCount = 0;
    private int m_Page = 0;
    private List<CItemBase> m_Items = new List<CItemBase>();

    public void SetBagItem(PlayerItem playerItem)
    {
        m_PlayerItem = playerItem;
        RefreshPage();
    }

    /// <summary>
    /// The storage capacity: the number of slots the role owns.
    /// </summary>
    public void SetTotalCount(int totalCount)
    {
        m_TotalCount = totalCount;
        RefreshPage();
    }

    /// <summary>
    /// Shows the stored items of a filter; a new filter (or bViolent) starts again from the first
    /// page.
    /// </summary>
    public void RefreshGrid(ItemBagFilter filter, bool bViolent)
    {
        bool changed = m_Filter != filter || m_SearchName != null || m_SearchAttr;
        m_Filter = filter;
        m_SearchName = null;
        m_SearchAttr = false;
        if (changed || bViolent)
        {
            m_Page = 0;
        }
        RefreshPage();
    }

    public bool HasSearchResult(string itemName)
    {
        return GetNameItems(itemName).Count > 0;
    }

    public void ResetByName(string itemName)
    {
        m_SearchName = itemName ?? string.Empty;
        m_SearchAttr = false;
        m_Page = 0;
        RefreshPage();
    }

    public bool HasSearchAttrResult(ItemBagFilter filter, byte nAttr)
    {
        return GetAttrItems(filter, nAttr).Count > 0;
    }

    public void ResetByAttribute(ItemBagFilter filter, byte nAttr)
    {
        m_Filter = filter;
        m_SearchName = null;
        m_SearchAttr = true;
        m_Attr = nAttr;
        m_Page = 0;
        RefreshPage();
    }

    /// <summary>
    /// Selects the items again and fills the cells of the page shown.
    /// </summary>
    public void RefreshPage()
    {
        if (m_SearchName != null)
        {
            m_Items = GetNameItems(m_SearchName);
        }
        else if (m_SearchAttr)
        {
            m_Items = GetAttrItems(m_Filter, m_Attr);
        }
        else
        {
            m_Items = GetStoreItems(m_Filter);
        }
        if (m_Cells == null || m_Cells.Length == 0)
        {
            return;
        }
        int pageSize = m_Cells.Length;
        int slotCount = Mathf.Max(m_Items.Count, m_TotalCount) + 1;
        int maxPage = (slotCount + pageSize - 1) / pageSize;
        m_Page = Mathf.Clamp(m_Page, 0, maxPage - 1);
        ItemBagControl control = GetComponentInParent<ItemBagControl>();
        for (int i = 0; i < pageSize; i++)
        {
            int slot = m_Page * pageSize + i;
            CItemBase itemBase = null;
            if (slot < m_Items.Count)
            {
                itemBase = m_Items[slot];
            }
            else if (slot < m_TotalCount)
            {
                itemBase = new CItemBase();
            }
            if (m_Cells[i] != null)
            {
                m_Cells[i].InitItem(control, itemBase);
            }
        }
    }

    /// <summary>
    /// Redraws the cells of the page shown without selecting the items again.
    /// </summary>
    public void RefreshState()
    {
        for (int i = 0; m_Cells != null && i < m_Cells.Length; i++)
        {
            if (m_Cells[i] != null)
            {
                m_Cells[i].RefreshState();
            }
        }
    }

    private List<CItemBase> GetStoreItems(ItemBagFilter filter)
    {
        List<CItemBase> result = new List<CItemBase>();
        if (m_PlayerItem != null)
        {
            List<CItemBase> stored = m_PlayerItem.GetItemList(Item_Column.ItemBagColumn_Storage);
            for (int i = 0; stored != null && i < stored.Count; i++)
            {
                CItemBase item = stored[i];
                if (item != null && item.IsValid() && item.ItemInfo != null && m_BagFilter.CheckFilter(filter, item))
                {
                    result.Add(item);
                }
            }
        }
        m_Sort.Sort(result);
        return result;
    }

    /// <summary>
    /// Stored items of all kinds whose name holds the text (ordinal, case-sensitive).
    /// </summary>
    private List<CItemBase> GetNameItems(string itemName)
    {
        return string.IsNullOrEmpty(itemName) ? new List<CItemBase>() : ItemBagGrid.ItemsNamed(GetStoreItems(ItemBagFilter.ALL), itemName);
    }

    private List<CItemBase> GetAttrItems(ItemBagFilter filter, byte nAttr)
    {
        List<CItemBase> result = ClothAttributeData.GetItemBagListByAttr(GetStoreItems(filter), nAttr);
        return result ?? new List<CItemBase>();
    }
}
