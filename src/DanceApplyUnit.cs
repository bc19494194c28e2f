/*
 * One page cell of the overlapped application grid, which fills a UISimpleGrid with application
 * items for its page. Entries come from the pager shared through the parent DanceApplyGrid.
 * OnCellCreate must run first, because it fetches the grid, pager and application window that the
 * other callbacks use. Select and refresh both set the shared pager's current page from the
 * zero-based cell index, fetch that page's entries and rebuild items from a lazily created item
 * cache; refresh also reapplies each item's mark from the window's ItemMarkDic. Hiding or
 * disabling the cell deactivates its cached items.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;

[RequireComponent(typeof(UISimpleGrid))]
public class DanceApplyUnit : UIOverlappedCell
{
    MyDanceGroupUI_Manage_Application m_Application;
    [SerializeField]
    GameObject m_ApplyItemPrefab;
    [SerializeField]
    UISimpleGrid m_SimpleGrid;
    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    DanceApplyGrid m_DanceApplyGrid;
    DividePagUseCases m_ApplyUse;
    DragpanelItemCache<MyDanceGroupUI_Manage_ApplyItem> m_ItemCache;

    public int ApplyPageIndex
    {
        get
        {
            return mCellIndex;
        }
    }


    /// <summary>
    /// Reuses the hide path so cached items do not stay active while the cell is off.
    /// </summary>
    void OnDisable()
    {
        OnCellHide();
    }


    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The passed index is not stored here; the cell starts at index 0.
        mCellIndex = 0;

        m_DanceApplyGrid = parent.GetComponent<DanceApplyGrid>();
        // Every cell gets the same DividePagUseCases instance, so setting CurPageNumber in one
        // cell changes the page seen by all cells and by the grid.
        m_ApplyUse = m_DanceApplyGrid.DanceUseCases;
        m_Application = m_DanceApplyGrid.DanceApplication;
    }

    public override void OnCellSelect(int nCellIndex)
    {
        StartCoroutine(m_DanceApplyGrid.Loading());
        // Cell indexes are zero-based and pages one-based, so cell 0 is page 1. The setter also
        // clamps the value to the page count.
        m_ApplyUse.CurPageNumber = nCellIndex + 1;
        List<ApplyMemberInfo> curItems = m_ApplyUse.GetCurrentPageItems();
        GetApplyItems(curItems);
        int pageCount = m_ApplyUse.GetPageCount();
        // Tells the parent grid which cell is current and how many pages exist, then the window
        // label shows the clamped page number against that count.
        mParentGrid.SyncCell(nCellIndex, pageCount);

        m_Application.ShowPageLabel(m_ApplyUse.CurPageNumber, pageCount);
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        m_ApplyUse.CurPageNumber = nCellIndex + 1;
        if (m_ItemCache != null)
        {
            // Hide every cached item first, so items left over from a page with more entries do
            // not stay visible after fewer are rebuilt.
            for (int i = m_ItemCache.ItemList.Count, index = 0; index < i; index++)
            {
                MyDanceGroupUI_Manage_ApplyItem applyItem = m_ItemCache.ItemList[index];
                if (applyItem != null)
                {
                    applyItem.gameObject.SetActive(false);
                }
                else
                {
                    Debug.LogError("DanceApplyUnit OnCellRefresh failed.MyDanceGroupUI_Manage_ApplyItem can not be null.");
                }
            }

            List<ApplyMemberInfo> curItems = m_ApplyUse.GetCurrentPageItems();
            GetApplyItems(curItems);

            for (int i = m_ItemCache.ItemList.Count, index = 0; index < i; index++)
            {
                MyDanceGroupUI_Manage_ApplyItem applyItem = m_ItemCache.ItemList[index];
                if (applyItem != null)
                {
                    // Marks are keyed by RoleID in the window, so a mark follows the applicant and
                    // not the item slot; a role with no entry is shown unmarked.
                    bool bKey = m_Application.ItemMarkDic.ContainsKey(applyItem.RoleID);
                    if (bKey)
                    {
                        bool bState = m_Application.ItemMarkDic[applyItem.RoleID];
                        applyItem.SetItemState(bState);
                    }
                    else
                    {
                        applyItem.SetItemState(false);
                    }
                }
                else
                {
                    Debug.LogError("DanceApplyUnit OnCellRefresh failed.MyDanceGroupUI_Manage_ApplyItem can not be null.");
                }
            }
        }

    }

    public override void OnCellShow(int nCellIndex)
    {

    }

    public override void OnCellHide()
    {
        if (m_ItemCache != null)
        {
            for (int i = m_ItemCache.ItemList.Count, index = 0; index < i; index++)
            {
                MyDanceGroupUI_Manage_ApplyItem applyItem = m_ItemCache.ItemList[index];
                if (applyItem != null)
                {
                    applyItem.gameObject.SetActive(false);
                }
                else
                {
                    Debug.LogError("DanceApplyUnit OnCellHide failed.MyDanceGroupUI_Manage_ApplyItem can not be null.");
                }
            }
        }
    }

    void GetApplyItems(List<ApplyMemberInfo> items)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MyDanceGroupUI_Manage_ApplyItem>(m_ApplyItemPrefab, m_SimpleGrid, m_Shifting);
        }
        m_ItemCache.ResetCache();

        // The pager returns null for an empty page, so in that case nothing is occupied after the
        // reset.
        if (items != null)
        {
            for (int i = 0; i < items.Count; ++i)
            {
                MyDanceGroupUI_Manage_ApplyItem friendListItem = m_ItemCache.OccupyItem();
                if (friendListItem != null)
                {
                    // AttachData runs only once per item and hands it the application window
                    // inside an object list; later pages only call RefreshData with the new entry.
                    if (!friendListItem.HasInit())
                    {
                        List<object> parentScript = new List<object>();
                        parentScript.Add(m_Application);
                        friendListItem.AttachData(parentScript);
                    }
                    friendListItem.RefreshData(items[i]);
                }
            }
        }
    }
}
