/*
 * One page cell of the overlapped rank grid, showing up to m_nRankCount rows from a server reply.
 * Selecting or refreshing the cell turns on the list's loading state and asks the parent board to
 * request its page. The board calls InitRanks with the reply, which fills rows from a reusable
 * item cache, clears loading and tells the grid the current page and the page total. Hiding or
 * destroying the cell unregisters it from the board.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeBoardUnit : UIOverlappedCell
{
	#region ui control

	[SerializeField] private UISimpleGrid m_SimpleGrid;

	[SerializeField] private GameObject m_GoRankPrefab;

	#endregion

	#region local value

	[SerializeField] private int m_nRankCount = 6;

	[SerializeField] private Vector3 m_VectShifting = Vector3.zero;

	private int m_nShowCount;

	private DanceGroup_ChallengeBoard m_BoardControl;

	private DanceGroup_ChallengeBoardList m_BoardList;

	private DragpanelItemCache<DanceGroup_ChallengeBoardItem> m_ItemCache;

	#endregion

	#region public function

	public int BoardPage
	{ 
		// The cell index doubles as the page number sent in requests.
		get { return mCellIndex; } 
	}

	public int RankCount
	{
		get { return m_nRankCount; }
	}

	#endregion

	#region UIOverlappedCell function

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
	
		// Starts at 0 whatever index is passed; OnCellShow and InitRanks set it later.
		mCellIndex = 0;
	
		m_BoardControl = NGUITools.FindInParents <DanceGroup_ChallengeBoard>(gameObject);

		m_BoardList = NGUITools.FindInParents<DanceGroup_ChallengeBoardList>(gameObject);
	}

	public override void OnCellSelect(int nCellIndex)
	{
		// The grid must pass this cell's current index; any other index only logs an error.
		if(mCellIndex == nCellIndex)
		{
			if (m_BoardList != null)
			{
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
		m_nShowCount = 0;

		if(mCellIndex == nCellIndex)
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
			m_BoardControl.DestorySearch(this);
		}

		HideAllRank();
	}

	#endregion

	#region public function

	public void InitRanks(int curPage, int totalCount, List<ChallengeRankInfo> rankList)
	{
		if (m_BoardList != null)
		{
			m_BoardList.Loading = false;
		}

		if(m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<DanceGroup_ChallengeBoardItem>(m_GoRankPrefab, m_SimpleGrid, m_VectShifting);
		}

		HideAllRank();

		// Shows at most m_nRankCount rows, so 4 entries with 6 rows per page show 4.
		m_nShowCount = m_nRankCount > rankList.Count ? rankList.Count : m_nRankCount;

		for(int i = 0; i < m_nShowCount; ++i)
		{
			DanceGroup_ChallengeBoardItem boardItem = m_ItemCache.OccupyItem();

			if(boardItem != null)
			{
				boardItem.UpdateRank(rankList[i]);
			}
		}

		// Stores curPage - 1 as the cell index, so a reply for page 3 leaves index 2.
		mCellIndex = curPage - 1;

		// Rounds up: 13 entries at 6 per page give 3 pages, 12 give 2, and 0 gives 0.
		int page = totalCount % m_nRankCount == 0 ? totalCount / m_nRankCount : totalCount / m_nRankCount + 1;

		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(curPage, page);
		}
	}

	#endregion

	#region private function

	private void Awake()
	{
		// Keeping the row count at least 1 stops the page division in InitRanks from dividing by
		// zero.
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

	#endregion
}
