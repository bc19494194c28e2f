/*
 * Acts as one page cell of the overlapped grid: on select or refresh it asks the board for its
 * page, then fills up to m_nRankCount pooled rows from the reply and reports the page position to
 * the grid. mCellIndex is set on show, reset to 0 on hide and rewritten from the reply, and
 * RankPage passes it on as the requested page. Hiding and destroying both release the board's hold
 * on the cell.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Lantern;

public class LanternBoardUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoRankPrefab;

    private int m_nShowCount;
    private LanternBoard m_BoardControl;
    private LanternBoardList m_BoardList;

    [SerializeField]
    private int m_nRankCount = 6;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;
    private DragpanelItemCache<LanternBoardItem> m_ItemCache;

    public int RankPage
    {
        get { return mCellIndex; }
    }

    public int RankCount
    {
        get { return m_nRankCount; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        m_BoardControl = NGUITools.FindInParents<LanternBoard>(gameObject);
        m_BoardList = NGUITools.FindInParents<LanternBoardList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Data is only requested when the index matches the one given at show; otherwise the
        // mismatch is logged and nothing is sent.
        if (mCellIndex == nCellIndex)
        {
            if (m_BoardList != null)
            {
                // The loading overlay is cleared again by InitRanks or the next OnCellShow.
                m_BoardList.Loading = true;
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
        // 下拉加载
        m_nShowCount = 0;

        if (mCellIndex == nCellIndex)
        {
            if (m_BoardList != null)
            {
                m_BoardList.Loading = true;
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
        if (m_BoardList != null)
        {
            m_BoardList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;
        if (m_BoardControl != null)
        {
            // Releases the board's hold so a reply arriving after hiding is not applied to this
            // cell.
            m_BoardControl.DestorySearch(this);
        }
        HideAllRank();
    }

    // init当前页数的数据
    public void InitRanks(int curPage, int totalCount, List<LanternFriendRank> rankList)
    {
        if (m_BoardList != null)
        {
            m_BoardList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternBoardItem>(m_GoRankPrefab, m_SimpleGrid, m_VectShifting);
        }

        HideAllRank();
        // Shows the smaller of the two: with 6 rows per page, 4 entries show 4 rows and 9 entries
        // show 6.
        m_nShowCount = m_nRankCount > rankList.Count ? rankList.Count : m_nRankCount;
        for (int i = 0; i < m_nShowCount; i++)
        {
            LanternBoardItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.UpdateRank(rankList[i]);
            }
        }

        // 总计分页
        mCellIndex = curPage - 1;
        // Same ceiling division as the board, e.g. 13 entries at 6 rows per page gives 3 pages.
        int tempTotalPage = totalCount % m_nRankCount == 0 ? totalCount / m_nRankCount : totalCount / m_nRankCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, tempTotalPage);
        }
    }

    private void Awake()
    {
        if (m_nRankCount < 1)
        {
            m_nRankCount = 1;
        }
    }

    private void OnDestroy()
    {
        if (m_BoardControl != null)
        {
            m_BoardControl.DestorySearch(this);
        }
    }

    private void RequestInit()
    {
        if (m_BoardControl != null)
        {
            m_BoardControl.RequestSearch(this);
        }
    }

    private void HideAllRank()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
