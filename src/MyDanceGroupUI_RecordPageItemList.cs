/*
 * Creates one tab for each RecordPageType from RecordPageType_Tod up to, but not including,
 * RecordPageType_End. The items come from a cache that is built on the first call. Each call
 * resets the cache before occupying items again, names each tab and routes its clicks to the
 * record control, then resets the panel scroll.
 */
using UnityEngine;

public class MyDanceGroupUI_RecordPageItemList : MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_Record m_Control;

    [SerializeField]
    private UIDraggablePanel m_DragPanel;

    [SerializeField]
    private UISimpleGrid m_DragGrid;

    [SerializeField]
    private GameObject m_Prefab;

    private DragpanelItemCache<MyDanceGroupUI_RecordPageItem> m_ItemCache;

    public void InitList()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MyDanceGroupUI_RecordPageItem>(m_Prefab, m_DragGrid, m_DragPanel);
        }
        m_ItemCache.ResetCache();

        for (RecordPageType botton = RecordPageType.RecordPageType_Tod; botton < RecordPageType.RecordPageType_End; ++botton)
        {
            MyDanceGroupUI_RecordPageItem itemInfo = m_ItemCache.OccupyItem();
            // A null item from the cache skips that page type without stopping the loop.
            if (itemInfo != null)
            {
                itemInfo.SetName(botton);
                itemInfo.SetButtonMessage(m_Control);
            }
        }

        m_DragPanel.ResetPosition();
    }
}
