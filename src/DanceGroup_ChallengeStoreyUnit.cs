/*
 * A page cell of the storey list, which shows up to m_nStoreyCount storey items from a pooled
 * cache. When the grid selects or refreshes the cell, it shows the loading state and asks the
 * controller to fetch its page. InitStoreys later fills the items one at a time, records the page
 * and reports the page count back to the grid. Hiding or destroying the cell removes it from the
 * controller, so late replies are dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeStoreyUnit : UIOverlappedCell
{
	[SerializeField]
	private int m_nStoreyCount = 6;

	[SerializeField]
	private UISimpleGrid m_SimpleGrid;

	[SerializeField]
	private GameObject m_GoStoreyPrefab;

	[SerializeField]
	private Vector3 m_VectShifting = Vector3.zero;

	private int m_nShowCount;

	private DanceGroup_ChallengeStorey m_StoreyControl;

	private DanceGroup_ChallengeStoreyList m_StoreyList;

	private DragpanelItemCache<DanceGroup_ChallengeStoreyItem> m_ItemCache;

	public int StoreyPage
	{
		get
		{
			// The grid cell index is the page number sent to the server.
			return mCellIndex;
		}
	}

	public int StoreyCount
	{
		get
		{
			return m_nStoreyCount;
		}
	}

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// Starts at 0. The real index is set when the cell is shown or filled.
		mCellIndex = 0;
		m_StoreyControl = NGUITools.FindInParents<DanceGroup_ChallengeStorey>(base.gameObject);
		m_StoreyList = NGUITools.FindInParents<DanceGroup_ChallengeStoreyList>(base.gameObject);
	}

	public override void OnCellSelect(int nCellIndex)
	{
		// Only acts when the index matches the one this cell holds, and logs an error otherwise.
		if (mCellIndex == nCellIndex)
		{
			if (m_StoreyList != null)
			{
				m_StoreyList.Loading = true;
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
			if (m_StoreyList != null)
			{
				m_StoreyList.Loading = true;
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
		if (m_StoreyList != null)
		{
			m_StoreyList.Loading = false;
		}
	}

	public override void OnCellHide()
	{
		mCellIndex = 0;
		m_nShowCount = 0;
		if (m_StoreyControl != null)
		{
			m_StoreyControl.DestorySearch(this);
		}
		HideAllStorey();
	}

	public IEnumerator InitStoreys(int curPage, int totalCount, List<ChallengeStoreyBaseInfo> storeyList)
	{
		if (m_StoreyList != null)
		{
			m_StoreyList.Loading = false;
		}
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<DanceGroup_ChallengeStoreyItem>(m_GoStoreyPrefab, m_SimpleGrid, m_VectShifting);
		}
		HideAllStorey();
		// Shows the smaller of the page size and the number of storeys received.
		m_nShowCount = ((m_nStoreyCount <= storeyList.Count) ? m_nStoreyCount : storeyList.Count);
		for (int i = 0; i < m_nShowCount; i++)
		{
			DanceGroup_ChallengeStoreyItem item = m_ItemCache.OccupyItem();
			if (item != null)
			{
				IEnumerator enumerator = item.UpdateStorey(storeyList[i], base.transform, m_StoreyControl);
				// Items load one after another, each finishing its atlas load before the next
				// starts.
				while (enumerator.MoveNext())
				{
					yield return null;
				}
			}
		}
		// The page received becomes the cell index minus one.
		mCellIndex = curPage - 1;
		// Ceiling division. Example: 13 storeys at 6 per page give 2 remainder 1, so 3 pages.
		int pageCount = (totalCount % m_nStoreyCount != 0) ? (totalCount / m_nStoreyCount + 1) : (totalCount / m_nStoreyCount);
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(curPage, pageCount);
		}
	}

	private void Awake()
	{
		// Keeps the page size at least 1, so the page-count division never divides by zero.
		if (m_nStoreyCount < 1)
		{
			m_nStoreyCount = 1;
		}
	}

	private void OnDestroy()
	{
		if (m_StoreyControl != null)
		{
			m_StoreyControl.DestorySearch(this);
		}
	}

	private void RequestInit()
	{
		if (m_StoreyControl != null)
		{
			m_StoreyControl.RequestSearch(this);
		}
	}

	private void HideAllStorey()
	{
		if (m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}
	}
}
