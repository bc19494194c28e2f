/*
 * Fills the wish reward panel from a reusable item cache. Listed items come first, then a
 * mysterious entry if flagged, then a money entry if nonzero, and the scroll position is reset
 * last.
 */
using UnityEngine;
using PrideLor.Client.Network;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class FestivalUI_WishItemList : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel m_ParentPanel;

    [SerializeField]
    UISimpleGrid m_ItemGrid;

    [SerializeField]
    GameObject m_Preb;

    DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    public void InitItemList(List<RewardItemElem> itemList,int money,bool mysterious)
    {
        // The cache is created on the first call and reused by later calls.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_ItemGrid, m_ParentPanel);
        }
        // The cache is reset before each fill. For example, three items with mysterious true and
        // money 500 occupy five entries.
        m_ItemCache.ResetCache();
        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            // If OccupyItem returns null, that entry is skipped.
            if (item != null)
            {
                item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }
        }
        if (mysterious == true)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMysterious();
            }
        }

        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }

        m_ParentPanel.ResetPosition();
    }
}
