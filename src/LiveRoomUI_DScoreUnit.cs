/*
 * One page cell of the score list, with a fixed set of score rows built from a prefab. Selecting
 * or refreshing the cell turns the list's loading overlay on and asks LiveRoomScoreUI_Ctrl for the
 * page held in mCellIndex. The controller calls InitScores with the reply to fill the rows, store
 * the page and sync the parent grid. Hiding or destroying the cell unregisters it, so replies that
 * arrive afterwards are dropped.
 */
using UnityEngine;
using PrideLor.Client.Network.Room;
using System.Collections.Generic;

/// <summary>
/// RoomUnit
/// </summary>
[RequireComponent(typeof(UISimpleGrid))]
public class LiveRoomUI_DScoreUnit : UIOverlappedCell
{
    [SerializeField]
    private GameObject m_ScorePrefab;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    /// <summary>
    /// Rows per page; Awake raises values below 1 to 1 before the rows are built.
    /// </summary>
    [SerializeField]
    private int m_ScoreCount = 6;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// Number of leading rows that hold data; OnCellShow activates these and hides the rest.
    /// </summary>
    int mShowCount;

    LiveRoomUI_DScoreItem[] mScoreArr;
    LiveRoomScoreUI_Ctrl mLiveRoomScoreCtrl;
    LiveRoomUI_DScoreList mScoreList;

    /// <summary>
    /// Page sent by the controller when this cell asks, taken from the cell index.
    /// </summary>
    public int ScorePage
    {
        get { return mCellIndex; }
    }

    void Awake()
    {
        if (m_ScoreCount < 1) 
        {
			m_ScoreCount = 1;
		}
    }

    void OnDestroy()
    {
        // Unregistering keeps a late reply from being passed to a destroyed cell.
        if (mLiveRoomScoreCtrl != null)
        {
            mLiveRoomScoreCtrl.DestorySearch(this);
        }
        m_ScorePrefab = null;
    }

    /// <summary>
    /// Destroys rows from an earlier call, then adds fresh prefab copies to the simple grid. The
    /// array is allocated once with m_ScoreCount slots and reused. A copy without
    /// LiveRoomUI_DScoreItem is destroyed and leaves its slot null, and with no prefab no rows are
    /// made. The later methods index every slot, so each copy needs the item component.
    /// </summary>
    void CreateScores()
    {
        if (mScoreArr != null)
        {
            for (int idx = 0; idx < mScoreArr.Length; ++idx)
            {
                if (mScoreArr[idx] != null)
                {
                    GameObject.Destroy(mScoreArr[idx].gameObject);
                    mScoreArr[idx] = null;
                }
            }
        }

        if (m_ScorePrefab != null)
        {
            if (mScoreArr == null)
            {
                mScoreArr = new LiveRoomUI_DScoreItem[m_ScoreCount];
            }

            for (int idx = 0; idx < m_ScoreCount; ++idx)
            {
                GameObject go = GameObject.Instantiate(m_ScorePrefab, m_ScorePrefab.transform.position, m_ScorePrefab.transform.rotation) as GameObject;
                if (go != null)
                {
                    LiveRoomUI_DScoreItem roomItem = go.GetComponent<LiveRoomUI_DScoreItem>();
                    if (roomItem != null)
                    {
                        m_SimpleGrid.AddItemToGrid(go, m_Shifting);
                        mScoreArr[idx] = roomItem;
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
        if (mLiveRoomScoreCtrl != null)
        {
            mLiveRoomScoreCtrl.RequestSearch(this);
        }
    }

	#region Overrides of UIOverlappedCell
  
	/// <summary>
	/// OnCellCreate
	/// </summary>
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The page starts at 0 regardless of nCellIndex and is set later by InitScores or
        // OnCellShow.
        mCellIndex = 0;
        mLiveRoomScoreCtrl = NGUITools.FindInParents<LiveRoomScoreUI_Ctrl>(gameObject);
        mScoreList = NGUITools.FindInParents<LiveRoomUI_DScoreList>(gameObject);
        CreateScores();
    }

	/// <summary>
	/// OnCellSelect
	/// </summary>
	public override void OnCellSelect(int nCellIndex)
    {
        // A mismatched index is only logged, and no request is sent.
        if (mCellIndex == nCellIndex)
        {
            if (mScoreList != null)
            {
                mScoreList.Loading = true;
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
        // Blanks and hides every row first, so the old page is not visible while the new one
        // loads.
        mShowCount = 0;
        for (int idx = 0; idx < m_ScoreCount; ++idx)
        {
            LiveRoomUI_DScoreItem item = mScoreArr[idx].GetComponent<LiveRoomUI_DScoreItem>();
            if (item != null)
            {
                item.ClearScore();
            }
            mScoreArr[idx].gameObject.SetActive(false);
        }

        if (mCellIndex == nCellIndex)
        {
            if (mScoreList != null)
            {
                mScoreList.Loading = true;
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
        // Adopts the grid's index and reshows the rows filled earlier; no request is made.
        mCellIndex = nCellIndex;
       
        if (mScoreList != null)
        {
            mScoreList.Loading = false;
        }

        int i = 0;
        for (; i < mShowCount; ++i)
        {
            mScoreArr[i].gameObject.SetActive(true);
        }

        for (; i < m_ScoreCount; ++i)
        {
            mScoreArr[i].gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// OnCellHide
	/// </summary>
	public override void OnCellHide()
    {
        // Resets the page and row count, then unregisters so a pending reply is dropped by the
        // controller.
        mCellIndex = 0;
        mShowCount = 0;
        if (mLiveRoomScoreCtrl != null)
        {
            mLiveRoomScoreCtrl.DestorySearch(this);
        }

        for (int idx = 0; idx < m_ScoreCount; ++idx)
        {
            LiveRoomUI_DScoreItem item = mScoreArr[idx].GetComponent<LiveRoomUI_DScoreItem>();
            if (item != null)
            {
                item.ClearScore();
            }
            mScoreArr[idx].gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Init list
    /// </summary>
    /// <param name="listRoom"></param>
    public void InitScores(int nCurPage, int nTotalCount, List<LiveRoomScoreInfo> listRoom)
    {
        // Shows at most m_ScoreCount rows: with 6 rows and 2 entries, rows 0–1 are filled and rows
        // 2–5 are cleared and hidden; extra entries beyond 6 are ignored.
        mShowCount = m_ScoreCount > listRoom.Count ? listRoom.Count : m_ScoreCount;

        if (mScoreList != null)
        {
            mScoreList.Loading = false;
        }

        int i = 0;
		for (; i < mShowCount; ++i)
        {
            mScoreArr[i].gameObject.SetActive(true);
			LiveRoomUI_DScoreItem item = mScoreArr[i].GetComponent<LiveRoomUI_DScoreItem>();
            if (item != null)
            {
                item.UpdateScore(listRoom[i]);
            }
        }

        for (; i < m_ScoreCount; ++i)
        {
            LiveRoomUI_DScoreItem item = mScoreArr[i].GetComponent<LiveRoomUI_DScoreItem>();
            if (item != null)
            {
                item.ClearScore();
            }
            mScoreArr[i].gameObject.SetActive(false);
        }
        // The replied page becomes the cell index, so a later refresh requests the same page.
        mCellIndex = nCurPage;

        if (mParentGrid != null)
        {
            // nTotalCount is the page count from the controller, already at least 1.
            mParentGrid.SyncCell(nCurPage, nTotalCount);
        }
    }

    #endregion
}
