/*
 * Builds the guide-review list from ViewGuideInfo entries, taking items from a DragpanelItemCache
 * over the grid. A frame later it positions the draggable panel, either jumping to the entry of
 * the given mode or resetting to the start.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

public class ViewItemList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_ItemsGrid;
    [SerializeField]
    private GameObject m_Preb;
    [SerializeField]
    private UIViewGuide_Ctrl m_ViewGuideCtrl;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private Transform m_DockTL;
    [SerializeField]
    private Transform m_DockBR;
    private DragpanelItemCache<ViewGuideItem> m_ItemCache;

    public void InitItemList(List<ViewGuideInfo> itemList, bool needJump, SongMode curMode)
    {
        if (m_ItemCache == null)
        {
            // The cache is created on first use and reset on every call.
            m_ItemCache = new DragpanelItemCache<ViewGuideItem>(m_Preb, m_ItemsGrid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();
        Vector3 zero = Vector3.zero;
        ViewGuideInfo item = default(ViewGuideInfo);
        for (int i = 0; i < itemList.Count; i++)
        {
            ViewGuideItem target = m_ItemCache.OccupyItem();
            item = itemList[i];
            if (target != null)
            {
                if (!target.HasInit())
                {
                    target.DragablePanelItemShow(m_DockTL, m_DockBR);
                }
                target.SetViewGuideCtrl(m_ViewGuideCtrl);
                target.Init(item);
                // Records the position of the Mode entry equal to curMode; if none matches, the
                // destination stays Vector3.zero.
                if ((item.m_GuideType == ViewGuideType.Mode) && (((SongMode) ((byte) item.m_Data)) == curMode))
                {
                    zero = target.transform.position;
                }
            }
        }
        // Empties the caller's list.
        itemList.Clear();
        base.StartCoroutine(SetPanelPosition(needJump, zero));
    }

    private IEnumerator SetPanelPosition(bool needJump, Vector3 destPos)
    {
        // Waits one frame before moving the panel; the destination was already captured above.
        yield return 1;
        if (needJump)
        {
            m_ParentPanel.JumpToDestPosition(destPos, m_Dock.position);
        }
        else
        {
            m_ParentPanel.ResetPosition();
        }
    }
}
