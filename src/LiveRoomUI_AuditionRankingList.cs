/*
 * Shows an audition score ranking as pages of rows inside an overlapped grid.
 * LiveRoomAuditionScoreList owns the grid, a loading spinner and a block collider. Each
 * LiveRoomAuditionScoreUnit is one page cell that builds a fixed number of
 * LiveRoomAuditionScoreItem rows from a prefab. When a page is selected or refreshed, the unit
 * turns loading on and asks the LiveRoomAuditionScore_Ctrl found among its parents to search for
 * it. InitScore fills rows from a result list, turns loading off and syncs the parent grid to the
 * page and total, and hiding or destroying a unit cancels its search with that controller.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;
using UnityEngine;

/// <summary>
/// One ranking row, showing the rank, the role name, the score and one of three trend markers.
/// </summary>
public class LiveRoomAuditionScoreItem : MonoBehaviour 
{
    [SerializeField] 
    private UILabel m_LabelRank;
    [SerializeField] 
    private UILabel m_LabelRoleName;
    [SerializeField] 
    private UILabel m_LabelAuditionScore;
    [SerializeField] 
    private GameObject m_TideDown;
    [SerializeField] 
    private GameObject m_TideUp;
    [SerializeField] 
    private GameObject m_TideNoChange;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    /// <summary>
    /// A null info leaves the row's previous text and markers unchanged.
    /// </summary>
    public void UpdateData(LiveRoomAuditionScoreInfo info)
    {
        if (info == null)
        {
            Debug.Log("Update Data Error: info is null");
            return;
        }

        m_LabelRank.text = info.m_Place.ToString();
        m_LabelRoleName.text = info.m_RoleName;
        m_LabelAuditionScore.text = info.m_Score.ToString();

        SetTide(info.m_bTide);
    }

    /// <summary>
    /// Exactly one marker is active afterwards; any value other than Down or Up shows the no-change
    /// marker.
    /// </summary>
    private void SetTide(LiveRoomAuditionScoreTide tide)
    {
        if (tide == LiveRoomAuditionScoreTide.Down)
        {
            m_TideDown.SetActive(true);
            m_TideUp.SetActive(false);
            m_TideNoChange.SetActive(false);
        }
        else if (tide == LiveRoomAuditionScoreTide.Up)
        {
            m_TideUp.SetActive(true);
            m_TideDown.SetActive(false);
            m_TideNoChange.SetActive(false);
        }
        else
        {
            m_TideNoChange.SetActive(true);
            m_TideDown.SetActive(false);
            m_TideUp.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike SetTide, this leaves all three markers off, so a cleared row shows no trend at all.
    /// </summary>
    public void ClearData()
    {
        m_LabelRank.text = string.Empty;
        m_LabelRoleName.text = string.Empty;
        m_LabelAuditionScore.text = string.Empty;

        m_TideNoChange.SetActive(false);
        m_TideDown.SetActive(false);
        m_TideUp.SetActive(false);
    }
}

public class LiveRoomAuditionScoreList : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_Grid;
    [SerializeField]
    private UISprite m_LoadingAni;
    [SerializeField]
    private BoxCollider m_LoadingBlock;

    private bool m_bHasInit = false;
    private bool m_bLoading = false;
    
    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }
    /// <summary>
    /// Write-only; the spinner and the block collider are switched on or off together.
    /// </summary>
    public bool Loading
    {
        set
        {
            m_bLoading = value;
            m_LoadingAni.gameObject.SetActive(m_bLoading);
            m_LoadingBlock.gameObject.SetActive(m_bLoading);
        }
    }

    /// <summary>
    /// Marks the list as initialised, which HasInit then reports, and passes the page count to the
    /// grid.
    /// </summary>
    public void ReinitList(int nPage)
    {
        m_bHasInit = true;
        m_Grid.InitGrid(nPage);
    }

    public void ShowList()
    {
        m_Grid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_Grid.RefreshCell();
    }
}

/// <summary>
/// One page of the ranking; mCellIndex holds the page number this cell currently shows and is
/// exposed as ScorePage.
/// </summary>
[RequireComponent(typeof(UISimpleGrid))]
public class LiveRoomAuditionScoreUnit : UIOverlappedCell
{
    [SerializeField]
    private int m_ScoreCount = 6;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// Number of leading rows filled by the last InitScore; OnCellShow activates exactly that many.
    /// </summary>
    private int mShowCount;
    private LiveRoomAuditionScoreItem[] mAuditionArr;

    private LiveRoomAuditionScore_Ctrl mLiveRoomAuditionScoreCtrl;
    private LiveRoomAuditionScoreList mAuditionScoreList;

    public int ScorePage
    {
        get { return mCellIndex; }
    }

    /// <summary>
    /// Clamps the row count to at least 1 before OnCellCreate sizes the row array from it.
    /// </summary>
    void Awake()
    {
        if (m_ScoreCount < 1)
        {
            m_ScoreCount = 1;
        }
    }

    /// <summary>
    /// Drops any search still registered for this cell with the controller.
    /// </summary>
    void OnDestroy()
    {
        if (mLiveRoomAuditionScoreCtrl != null)
        {
            mLiveRoomAuditionScoreCtrl.DestorySearch(this);
        }
    }

    /// <summary>
    /// Destroys the old row objects first. The array is reused, so it keeps the length it had when
    /// first created. A prefab copy without a LiveRoomAuditionScoreItem is destroyed and its slot
    /// stays null.
    /// </summary>
    void CreateScores()
    {
        if (mAuditionArr != null)
        {
            for (int i = 0; i < mAuditionArr.Length; i++)
            {
                if (mAuditionArr[i] != null)
                {
                    GameObject.Destroy(mAuditionArr[i].gameObject);
                    mAuditionArr[i] = null;
                }
            }
        }

        if (m_ItemPrefab != null)
        {
            if (mAuditionArr == null)
            {
                mAuditionArr = new LiveRoomAuditionScoreItem[m_ScoreCount];
            }

            for (int i = 0; i < m_ScoreCount; i++)
            {
                // Each copy starts at the prefab's own position and rotation, and AddItemToGrid
                // then places it using m_Shifting.
                GameObject newObj = (GameObject)GameObject.Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation);

                if (newObj != null)
                {
                    LiveRoomAuditionScoreItem auditionScore = newObj.GetComponent<LiveRoomAuditionScoreItem>();
                    if (auditionScore != null)
                    {
                        m_SimpleGrid.AddItemToGrid(newObj, m_Shifting);
                        mAuditionArr[i] = auditionScore;
                    }
                    else
                    {
                        GameObject.Destroy(newObj);
                    }
                }
            }
        }
    }

    void RequestInit()
    {
        if (mLiveRoomAuditionScoreCtrl != null)
        {
            mLiveRoomAuditionScoreCtrl.RequestSearch(this);
        }
    }

    /// <summary>
    /// Starts at page 0; the real page is set later by InitScore or OnCellShow. The controller and
    /// list are looked up only once here, and if either is missing, searches or loading changes are
    /// skipped.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;

        mLiveRoomAuditionScoreCtrl = NGUITools.FindInParents<LiveRoomAuditionScore_Ctrl>(gameObject);
        mAuditionScoreList = NGUITools.FindInParents<LiveRoomAuditionScoreList>(gameObject);

        CreateScores();
    }

    /// <summary>
    /// Only the page this cell already holds may be selected; any other index is logged and nothing
    /// is requested.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (mAuditionScoreList != null)
            {
                mAuditionScoreList.Loading = true;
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
        // 先把所有排名项隐藏，等请求到数据之后再决定是否显示
        mShowCount = 0;
        for (int i = 0; i < m_ScoreCount; i++)
        {
            LiveRoomAuditionScoreItem score = mAuditionArr[i].GetComponent<LiveRoomAuditionScoreItem>();
            if (score != null)
            {
                score.ClearData();
            }
            mAuditionArr[i].gameObject.SetActive(false);
        }

        // Like OnCellSelect, a refresh only requests data for the page already held. Because
        // mShowCount was reset, an OnCellShow arriving before new data shows no rows.
        if (mCellIndex == nCellIndex)
        {
            if (mAuditionScoreList != null)
            {
                mAuditionScoreList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    /// <summary>
    /// Adopts the given page index and reactivates the first mShowCount rows from the last
    /// InitScore, hiding the rest; row text is not changed.
    /// </summary>
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;

        if (mAuditionScoreList != null)
        {
            mAuditionScoreList.Loading = false;
        }

        // 处理信息表
        int i = 0;
        for (; i < mShowCount; i++)
        {
            mAuditionArr[i].gameObject.SetActive(true);
        }
        for (; i < m_ScoreCount; i++)
        {
            mAuditionArr[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaving the page cancels its pending search and clears all rows.
    /// </summary>
    public override void OnCellHide()
    {
        // After this, Select and Refresh pass their index check only for page 0 until the cell
        // gets a page again.
        mCellIndex = 0;
        mShowCount = 0;

        if (mLiveRoomAuditionScoreCtrl != null)
        {
            mLiveRoomAuditionScoreCtrl.DestorySearch(this);
        }

        for (int i = 0; i < m_ScoreCount; i++)
        {
            LiveRoomAuditionScoreItem score = mAuditionArr[i].GetComponent<LiveRoomAuditionScoreItem>();
            if (score != null)
            {
                score.ClearData();
            }
            mAuditionArr[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills at most m_ScoreCount rows from the start of listAuditionScores; nTotalCount is used
    /// only for the grid sync.
    /// </summary>
    public void InitScore( int nCurPage, int nTotalCount, List<LiveRoomAuditionScoreInfo> listAuditionScores)
    {
        // Takes the smaller of the row count and the list length. With 6 rows and 4 entries, rows
        // 0 to 3 are filled and shown while rows 4 and 5 are cleared and hidden. With 10 entries,
        // only the first 6 are used.
        mShowCount = m_ScoreCount > listAuditionScores.Count ? listAuditionScores.Count : m_ScoreCount;

        if (mAuditionScoreList != null)
        {
            mAuditionScoreList.Loading = false;
        }

        // 处理信息表
        int i = 0;
        for (; i < mShowCount; i++)
        {
            mAuditionArr[i].gameObject.SetActive(true);

            LiveRoomAuditionScoreItem score = mAuditionArr[i].GetComponent<LiveRoomAuditionScoreItem>();
            if (score != null)
            {
                score.UpdateData(listAuditionScores[i]);
            }
        }
        for (; i < m_ScoreCount; i++)
        {
            LiveRoomAuditionScoreItem score = mAuditionArr[i].GetComponent<LiveRoomAuditionScoreItem>();

            if (score != null)
            {       
                score.ClearData();
            }
            mAuditionArr[i].gameObject.SetActive(false);
        }

        // The page is recorded before SyncCell, so later Select or Refresh calls for this page
        // pass their check.
        mCellIndex = nCurPage;

        // 排行表显示
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, nTotalCount);
        }
    }
}
