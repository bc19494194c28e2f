/*
 * One page cell of the limited-edition overlapped grid. When the grid selects or refreshes the
 * cell, it turns on the list's loading cover and asks the MallSpecialUI_LimitedEdition control for
 * its page through RequestSearch. InitLimitedEditions takes a page of results. It fills up to
 * m_LimitedEditionItemCount pooled items, tells the parent grid the clamped page and the total
 * page count, and then ends loading. Hiding or disabling the cell resets its index, calls
 * DestorySearch on the control and returns every pooled item.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Mall;


public class MallSpecialUI_LimitedEditionUnit : UIOverlappedCell {

    [SerializeField]
    private int m_LimitedEditionItemCount = 4;
    public int LimitedEditionPage
    {
        // The page this cell shows is its grid cell index.
        get { return mCellIndex; }
    }
    public int LimitedEditionItemCount
    {
        get { return m_LimitedEditionItemCount; }
    }

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private UnityEngine.GameObject m_LimitedEditionItemPrefab;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private int m_ShowCount;
    private MallSpecialUI_LimitedEdition m_Control;
    private MallSpecialUI_LimitedEditionList m_LimitedEditionList;
    private DragpanelItemCache<MallSpecialUI_LimitedEditionItem> m_ItemCache;

	//resource manage
	void Awake() {
        if (m_LimitedEditionItemCount < 1)
            m_LimitedEditionItemCount = 1;
	}

	void OnDisable(){
        OnCellHide();
	}
	void OnDestroy(){
        if (m_Control != null)
            m_Control.DestorySearch(this);
	}
	
	#region OverledCell

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex){
        mParentGrid = parent;
        // The index stays 0 until OnCellShow assigns the real one.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<MallSpecialUI_LimitedEdition>(gameObject);
        m_LimitedEditionList = NGUITools.FindInParents<MallSpecialUI_LimitedEditionList>(gameObject);
	}

	public override void OnCellSelect(int nCellIndex){
        // A select for a different index only logs an error and requests nothing.
        if (mCellIndex == nCellIndex)
        {
            if (m_LimitedEditionList != null)
                m_LimitedEditionList.Loading = true;
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
	}

	public override void OnCellRefresh(int nCellIndex){
        // The shown count is cleared even when the index does not match.
        m_ShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_LimitedEditionList != null)
                m_LimitedEditionList.Loading = true;
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
	}

	public override void OnCellShow(int nCellIndex){
        mCellIndex = nCellIndex;
        if (m_LimitedEditionList != null)
            m_LimitedEditionList.Loading = false;
	}

	public override void OnCellHide(){
        mCellIndex = 0;
        m_ShowCount = 0;
        if (m_Control != null)
            m_Control.DestorySearch(this);
        HideAllGBItem();
	}

	#endregion

    #region Init/Create

    public void InitLimitedEditions(int nCurPage, int nTotalCount, List<PrideLor.Client.Network.Mall.LimitedEditionItem> gbList)
    {
        if(m_ItemCache == null)
        {
            // The cache is built on the first results, so HideAllGBItem does nothing before then.
            m_ItemCache = new DragpanelItemCache<MallSpecialUI_LimitedEditionItem>(m_LimitedEditionItemPrefab, m_SimpleGrid, m_Shifting);
        }

        HideAllGBItem();

        // Shows the smaller of the page size and the result count; with 4 per page and 2 results,
        // 2 items are filled, and an empty list shows none.
        m_ShowCount = m_LimitedEditionItemCount > gbList.Count ? gbList.Count : m_LimitedEditionItemCount;
        for (int i = 0; i < m_ShowCount; i++)
        {
            MallSpecialUI_LimitedEditionItem item  = m_ItemCache.OccupyItem();
            // A null from the cache skips that entry, so later entries still fill.
            if(item != null)
            {
                item.UpdateItem(gbList[i],m_Control);
            }
        }

        // The cell index takes the requested page before clamping; only SyncCell receives the
        // clamped value.
        mCellIndex = nCurPage;   
        // Ceiling division: 9 items at 4 per page gives 9 / 4 + 1 = 3 pages, 8 items give 2, and 0
        // items give 0.
        int nTotalPageCount = nTotalCount % m_LimitedEditionItemCount == 0 ? nTotalCount / m_LimitedEditionItemCount : nTotalCount / m_LimitedEditionItemCount + 1;
        // Clamps a page past the end to the last page; with zero total items it stays at 0.
        if(nCurPage >= nTotalPageCount)
        {
            nCurPage = Mathf.Max(nTotalPageCount - 1, 0);
        }
        if(mParentGrid != null)
        {
            // The parent grid takes the clamped page and the total page count for its paging.
            mParentGrid.SyncCell(nCurPage, nTotalPageCount);
        }

        if (m_LimitedEditionList != null)
            m_LimitedEditionList.Loading = false;
    }

    #endregion

    private void RequestInit()
    {
        if (m_Control != null)
            m_Control.RequestSearch(this);
    }

    private void HideAllGBItem()
    {
        if(m_ItemCache != null)
            m_ItemCache.ResetCache();
    }
}
