/*
 * One page cell of the hot list, with a fixed set of row items built from a prefab. When selected
 * or refreshed, it asks LiveRoomDancerHot_Ctrl for its page and turns the list's loading overlay
 * on. The controller calls InitDancerHot with the reply to fill the rows and clear the overlay.
 * mCellIndex holds the page and mShowCount the number of rows with data. Hiding or destroying the
 * cell unregisters it, so later replies are not routed to it.
 */
using UnityEngine;
using PrideLor.Client.Network.Lantern;

[RequireComponent(typeof(UISimpleGrid))]
public class LiveRoomDancerHotUnit : UIOverlappedCell
{
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// Rows per page; Awake raises values below 1 to 1, so the row array is never empty.
    /// </summary>
    [SerializeField]
    private int m_HotCount = 6;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// Count of leading rows that hold data; rows from this index on are hidden.
    /// </summary>
    int mShowCount;

    LiveRoomDancerHotItem[] mHotArr;
    LiveRoomDancerHot_Ctrl mLiveRoomDancerHotCtrl;
    LiveRoomDancerHotList mDancerHostList;

    /// <summary>
    /// The controller requests this page for the cell, read from the cell index.
    /// </summary>
    public int HotPage
    {
        get { return mCellIndex; }
    }

    void Awake()
    {
        if (m_HotCount < 1)
        {
            m_HotCount = 1;
        }
    }

	void OnDestroy()
    {
        // Unregisters, so a reply that arrives after destruction is not passed to this cell.
        if (mLiveRoomDancerHotCtrl != null)
        {
            mLiveRoomDancerHotCtrl.DestorySearch(this);
        }
        m_ItemPrefab = null;
    }

    /// <summary>
    /// Destroys rows left by an earlier call, then adds fresh prefab copies to the simple grid. The
    /// array is allocated once at m_HotCount and reused. A copy without LiveRoomDancerHotItem is
    /// destroyed and its slot stays null. The refresh, show, hide and fill methods index every
    /// slot, so they need a prefab whose copies all carry the item.
    /// </summary>
    void CreateScores()
    {
        if (mHotArr != null)
        {
            for (int idx = 0; idx < mHotArr.Length; ++idx)
            {
                if (mHotArr[idx] != null)
                {
                    GameObject.Destroy(mHotArr[idx].gameObject);
                    mHotArr[idx] = null;
                }
            }
        }

        if (m_ItemPrefab != null)
        {
            if (mHotArr == null)
            {
                mHotArr = new LiveRoomDancerHotItem[m_HotCount];
            }

            for (int idx = 0; idx < m_HotCount; ++idx)
            {
                GameObject go = GameObject.Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation) as GameObject;
                if (go != null)
                {
                    LiveRoomDancerHotItem roomItem = go.GetComponent<LiveRoomDancerHotItem>();
                    if (roomItem != null)
                    {
                        m_SimpleGrid.AddItemToGrid(go, m_Shifting);
                        mHotArr[idx] = roomItem;
                    }
                    else
                    {
                        GameObject.Destroy(go);
                    }
                }
            }
        }
    }

    void RequestInit()
    {
        if (mLiveRoomDancerHotCtrl != null)
        {
            mLiveRoomDancerHotCtrl.RequestSearch(this);
        }
    }

    #region Overrides of UIOverlappedCell
  
    /// <summary>
    /// OnCellCreate
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The page starts at 0 whatever index the grid passes; the real page arrives later through
        // InitDancerHot or OnCellShow.
        mCellIndex = 0;
        mLiveRoomDancerHotCtrl = NGUITools.FindInParents<LiveRoomDancerHot_Ctrl>(gameObject);
        mDancerHostList = NGUITools.FindInParents<LiveRoomDancerHotList>(gameObject);
        CreateScores();
    }

	/// <summary>
	/// OnCellSelect
	/// </summary>
	public override void OnCellSelect(int nCellIndex)
    {
        // Only a select for this cell's own index sends a request; any other index is logged as an
        // error.
        if (mCellIndex == nCellIndex)
        {
            if (mDancerHostList != null)
            {
                mDancerHostList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
	}

	/// <summary>
	/// OnCellRefresh
	/// </summary>
	public override void OnCellRefresh(int nCellIndex)
    {
        // Rows are blanked and hidden before the request goes out, so stale data is not shown
        // while loading.
        mShowCount = 0;
        for (int idx = 0; idx < m_HotCount; ++idx)
        {
            LiveRoomDancerHotItem item = mHotArr[idx].GetComponent<LiveRoomDancerHotItem>();
            if (item != null)
            {
                item.ClearData();
            }
            mHotArr[idx].gameObject.SetActive(false);
        }

        if (mCellIndex == nCellIndex)
        {
            if (mDancerHostList != null)
            {
                mDancerHostList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
	}

	/// <summary>
	/// OnCellShow
	/// </summary>
	public override void OnCellShow(int nCellIndex)
    {
        // Takes the grid's index and reshows the rows already filled, without a new request.
        mCellIndex = nCellIndex;
       
        if (mDancerHostList != null)
        {
            mDancerHostList.Loading = false;
        }

        int i = 0;
        for (; i < mShowCount; ++i)
        {
            mHotArr[i].gameObject.SetActive(true);
        }

        for (; i < m_HotCount; ++i)
        {
            mHotArr[i].gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// OnCellHide
	/// </summary>
	public override void OnCellHide()
    {
        // Resets the page and row count and unregisters from the controller, so an outstanding
        // reply is ignored.
        mCellIndex = 0;
        mShowCount = 0;
        if (mLiveRoomDancerHotCtrl != null)
        {
            mLiveRoomDancerHotCtrl.DestorySearch(this);
        }

        for (int idx = 0; idx < m_HotCount; ++idx)
        {
            LiveRoomDancerHotItem item = mHotArr[idx].GetComponent<LiveRoomDancerHotItem>();
            if (item != null)
            {
                item.ClearData();
            }
            mHotArr[idx].gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Init list
    /// </summary>
    /// <param name="listHotInfo"></param>
    public void InitDancerHot(int nCurPage, int nTotalCount, System.Collections.Generic.List<LiveRoomHotInfo> listHotInfo)
    {
        // With 6 rows and 4 entries, rows 0–3 are filled and rows 4–5 are blanked and hidden; with
        // 9 entries only the first 6 are shown.
        mShowCount = m_HotCount > listHotInfo.Count ? listHotInfo.Count : m_HotCount;

        if (mDancerHostList != null)
        {
            mDancerHostList.Loading = false;
        }

        int i = 0;
        for (; i < mShowCount; ++i)
        {
            mHotArr[i].gameObject.SetActive(true);
            LiveRoomDancerHotItem item = mHotArr[i].GetComponent<LiveRoomDancerHotItem>();
            if (item != null)
            {
                item.UpdateData(listHotInfo[i]);
            }
        }

        for (; i < m_HotCount; ++i)
        {
            LiveRoomDancerHotItem item = mHotArr[i].GetComponent<LiveRoomDancerHotItem>();
            if (item != null)
            {
                item.ClearData();
            }
            mHotArr[i].gameObject.SetActive(false);
        }
        // Stores the replied page, so the next refresh of this cell asks for the same page.
        mCellIndex = nCurPage;

        if (mParentGrid != null)
        {
            // nTotalCount is the controller's page count, already raised to at least 1.
            mParentGrid.SyncCell(nCurPage, nTotalCount);
        }
    }

    #endregion
}
