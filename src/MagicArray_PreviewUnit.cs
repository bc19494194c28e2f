/*
 * One page of the bottom reward list inside an overlapped grid. When the grid selects or refreshes
 * the cell, it marks the list loading and asks the parent control for the page numbered by
 * mCellIndex. The response returns through InitPreviews, which lays out up to m_nPreviewCount
 * cached items and tells the grid the page count. Hiding resets the cell and makes the control
 * stop tracking it.
 */
using System.Collections.Generic;
using UnityEngine;

using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;

public class MagicArray_PreviewUnit : UIOverlappedCell 
{
    [SerializeField]
    private UISimpleGrid                    m_SimpleGrid;
    [SerializeField]
    private GameObject                      m_GoPreviewPrefab;
    /// <summary>
    /// Items per page, also sent as the request count; Awake raises values below 1 to 1, so the
    /// page-count divisions here and in the control never divide by zero.
    /// </summary>
    [SerializeField]
    private int                             m_nPreviewCount             = 7;
    [SerializeField]
    private Vector3                         m_VectShifting              = Vector3.zero;
    
    private int                             m_nShowCount                = 0;
    private MagicArray_PreviewControl         m_PreviewControl;
    private MagicArray_PreviewList            m_PreviewList;
    private DragpanelItemCache<MagicArray_PreviewItem> m_ItemCache = null;

    public int PreviewPage { get { return mCellIndex; } }
    public int PreviewCount { get{ return m_nPreviewCount; } }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid     = parent;
        mCellIndex      = 0;
        m_PreviewControl   = NGUITools.FindInParents<MagicArray_PreviewControl>(gameObject); 
        m_PreviewList      = NGUITools.FindInParents<MagicArray_PreviewList>(gameObject);
    }

    /// <summary>
    /// Requests only when the grid's index matches the cell's own; a mismatch is logged and nothing
    /// is sent.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_PreviewList != null)
            {
                m_PreviewList.IsLoading = true;
            }

            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        m_nShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_PreviewList != null)
            {
                m_PreviewList.IsLoading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_PreviewList != null)
        {
            m_PreviewList.IsLoading = false;
        }
    }

    /// <summary>
    /// Resets the index and count, drops the control's reference to this cell, and returns shown
    /// items to the cache.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex      = 0;
        m_nShowCount    = 0;
        if (m_PreviewControl != null)
        {
            m_PreviewControl.DestorySearch(this);
        }
        HideAllPreview();
    }

    /// <summary>
    /// Shows min(m_nPreviewCount, previewList.Count) items after returning earlier ones to the
    /// cache. Pages round up: 15 items at 7 per page leave 15 % 7 = 1, so 15 / 7 + 1 = 3 pages,
    /// while 14 items give exactly 2.
    /// </summary>
    public void InitPreviews(int curPage, int totalCount, List<RewardItemElem> previewList)
    {
        if (m_PreviewList != null)
        {
            m_PreviewList.IsLoading = false;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MagicArray_PreviewItem>(m_GoPreviewPrefab, m_SimpleGrid, m_VectShifting);
        }

        HideAllPreview();

        m_nShowCount = (m_nPreviewCount > previewList.Count ? previewList.Count : m_nPreviewCount);
        
        for(int i = 0; i < m_nShowCount; i++)
        {
            MagicArray_PreviewItem tempItem = m_ItemCache.OccupyItem();
            if(tempItem != null)
            {
                tempItem.InitPreview(previewList[i], transform, m_PreviewControl);
            }
        }
        
        mCellIndex          = curPage;
        int maxPage         = totalCount % m_nPreviewCount == 0 ? totalCount / m_nPreviewCount : totalCount / m_nPreviewCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, maxPage);
        }
    }

    void Awake()
    {
        if (m_nPreviewCount < 1)
        {
            m_nPreviewCount = 1;
        }
    }

    void OnDestroy()
    {
        if (m_PreviewControl != null)
        {
            m_PreviewControl.DestorySearch(this);
        }
    }

    void RequestInit()
    {
        if (m_PreviewControl != null)
        {
            m_PreviewControl.RequestSearch(this);
        }
    }

    void HideAllPreview()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }

       
    }
}
