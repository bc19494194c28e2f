/*
 * Fills the equipment grid with one item per ID, reusing item objects between calls through
 * DragpanelItemCache.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfocardUI_EquiptList : MonoBehaviour
{
    [SerializeField]
    private InfocardUI_Control m_Control = null;
    [SerializeField]
    private UIPanel m_Panel = null;
    [SerializeField]
    private UISimpleGrid m_EquiptGrid = null;
    [SerializeField]
    private GameObject m_Preb = null;

    private DragpanelItemCache<InfocardUI_EquiptItem> m_ItemCache = null;

    public void InitEquiptItemList(List<uint> equiptList)
    {
        // The cache is created on first use from the prefab and grid, and reused on every later
        // call.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<InfocardUI_EquiptItem>(m_Preb, m_EquiptGrid);
        }

        m_ItemCache.ResetCache();      

        for (int i = 0; i < equiptList.Count; ++i)
        {
            InfocardUI_EquiptItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                // The receiver is set before SetEquiptItemInfo so that the item's buttons can
                // reach m_Control. A null item skips that ID.
                item.m_EventReciv = m_Control;
                item.SetEquiptItemInfo(equiptList[i]);
            }
        }
    }


    private void RefreshPanel(bool state)
    {
        m_Panel.enabled = state;
    }
}
