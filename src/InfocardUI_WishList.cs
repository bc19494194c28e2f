/*
 * Fills the wish grid with one pooled item per ID, wiring each item to m_Control before setting
 * its data.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfocardUI_WishList : MonoBehaviour
{
    [SerializeField]
    private InfocardUI_Control m_Control = null;
    [SerializeField]
    private UISimpleGrid m_WishGrid = null;
    [SerializeField]
    private GameObject m_Preb = null;

    private DragpanelItemCache<InfocardUI_WishItem> m_ItemCache = null;

    public void InitWishItemList(List<uint> wishList)
    {
        // The cache is created once from the prefab and grid, then reset and reused on every later
        // call.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<InfocardUI_WishItem>(m_Preb, m_WishGrid);
        }

        m_ItemCache.ResetCache();

        for (int i = 0; i < wishList.Count; ++i)
        {
            // A null item skips that ID, so the grid can hold fewer entries than the list.
            InfocardUI_WishItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.m_EventReciv = m_Control;
                item.SetWishItemInfo(wishList[i]);
            }
        }
    }
}
