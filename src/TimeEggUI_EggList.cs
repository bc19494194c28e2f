/*
 * Fills a draggable grid with one TimeEggUI_EggItem per egg, reusing items from a cache that is
 * created on first use and reset on every call. Any item the cache cannot supply is skipped, an
 * empty list leaves the grid empty, and the parent panel's position is reset after filling.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.TimeEgg;

public class TimeEggUI_EggList : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [UnityEngine.SerializeField]
    private UISimpleGrid m_Grid;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_Preb;

    private DragpanelItemCache<TimeEggUI_EggItem> m_ItemCache;

    public void InitEggList(List<TimeEggInfo> itemList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<TimeEggUI_EggItem>(m_Preb, m_Grid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();
        for (int i = 0; i < itemList.Count; i++)
        {
            TimeEggUI_EggItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.Init(itemList[i]);
            }
        }
        m_ParentPanel.ResetPosition();
    }
}
