/*
 * One page of the top reward list in an overlapped grid, paired with the bottom-list cell. Select
 * and refresh mark the top list loading and ask the control for page mCellIndex at the advance
 * level. The response arrives at InitPreview, which places up to m_nItemCount slots, each with its
 * reward and background texture name, and syncs the grid's page count. Hiding or destroying the
 * cell clears the control's reference to it.
 */
using System.Collections.Generic;
using UnityEngine;


using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;

[RequireComponent(typeof(UISimpleGrid))]
public class MagicArray_PreviewUnitTop : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid                m_SimpleGrid;
    /// <summary>
    /// Slots per page, also sent as the request count.
    /// </summary>
    [SerializeField]
    private int                         m_nItemCount        = 2;
    [SerializeField]
    private GameObject                  m_ItemPrefab;
    [SerializeField]
    private Vector3                     m_GridOffset        = Vector3.zero;
            

    private MagicArray_PreviewControl     m_PreviewControl;
    private MagicArray_PreviewListTop     m_PreviewListTop;

    private DragpanelItemCache<MagicArray_PreviewItemPreTop>   m_ItemCache;
    private int m_nShowCount = 0;

    public int PreviewPage { get { return mCellIndex; } }
    public int PreviewCount { get { return m_nItemCount; } }

    void OnDestroy()
    {
        if (m_PreviewControl != null)
        {
            m_PreviewControl.DestorySearch(this);
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex  = 0;
        m_PreviewControl   = NGUITools.FindInParents<MagicArray_PreviewControl>(gameObject);
        m_PreviewListTop   = NGUITools.FindInParents<MagicArray_PreviewListTop>(gameObject);
    }

    /// <summary>
    /// Adopts the index the grid shows and clears the loading state.
    /// </summary>
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_PreviewListTop != null)
        {
            m_PreviewListTop.Loading = false;
        }
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_PreviewListTop != null)
            {
                m_PreviewListTop.Loading = true;
            }
          
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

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
    /// Zeroes the shown count, then re-requests the same page if the index matches; a mismatch only
    /// logs.
    /// </summary>
    public override void OnCellRefresh(int nCellIndex)
    {
        m_nShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_PreviewListTop != null)
            {
                m_PreviewListTop.Loading = true;
            }

            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }


    /// <summary>
    /// Takes mCellIndex from the response page before laying out. itemNameList is read at the same
    /// index as previewList, so it needs at least as many entries as there are shown slots.
    /// </summary>
    public void InitPreview(int curPage, int totalCount, List<RewardItemElem> previewList, List<string> itemNameList)
    {
        mCellIndex = curPage;

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MagicArray_PreviewItemPreTop>(m_ItemPrefab, m_SimpleGrid, m_GridOffset);
        }

        if (m_PreviewListTop != null)
        {
            m_PreviewListTop.Loading = false;
        }
   

        HideAllPreview();

        m_nShowCount = PreviewCount > previewList.Count ? previewList.Count : PreviewCount;

        for (int i = 0; i < m_nShowCount; i++)
        {
            MagicArray_PreviewItemPreTop tempItem = m_ItemCache.OccupyItem();
            if (tempItem != null)
            {
                tempItem.InitUI(previewList[i], itemNameList[i], m_PreviewControl);
            }
        }

     
        // Rounded up: 5 items at 2 slots per page give CeilToInt(2.5) = 3 pages.
        int max = Mathf.CeilToInt(totalCount / (float)(PreviewCount));
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, max);
        }
    }

    void RequestInit()
    {
        if (m_PreviewControl != null)
        {
            m_PreviewControl.RequestSearchTop(this);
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
