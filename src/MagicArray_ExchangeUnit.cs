/*
 * One page cell of the overlapped exchange grid. When the grid selects or refreshes it, the cell
 * turns on loading and asks MagicArray_ExchangeControl for its page. That data returns through
 * InitExchanges, which fills pooled item rows, fixes the cell's page index and tells the grid the
 * page count. Hiding the cell releases the rows and unregisters it from the control.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.MagicArray;

public class MagicArray_ExchangeUnit : UIOverlappedCell
{
	/// <summary>
	/// Rows per page; Awake keeps it at least 1, since the page-count arithmetic divides by it.
	/// </summary>
	[SerializeField]
	int						m_nExchangeCount = 6;

	[SerializeField]
	UISimpleGrid			m_SimpleGrid;

	[SerializeField]
	GameObject				m_GoExchangePrefab;

	[SerializeField]
	Vector3					m_VectShifting = Vector3.zero;

	int						m_nShowCount;

	MagicArray_ExchangeControl	m_ExchangeControl;

	MagicArray_ExchangeList	m_ExchangeList;

	DragpanelItemCache<MagicArray_ExchangeItem>		m_ItemCache;

	public int ExchangePage
	{
		get{return mCellIndex;}
	}

	public int ExchangeCount
	{
		get{return m_nExchangeCount;}
	}

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;

  		mCellIndex = 0;

		m_ExchangeControl = NGUITools.FindInParents<MagicArray_ExchangeControl>(gameObject);

		m_ExchangeList = NGUITools.FindInParents<MagicArray_ExchangeList>(gameObject);
	}

	/// <summary>
	/// The request goes out only if the grid's index matches this cell's, and the loading state
	/// stays on until InitExchanges arrives.
	/// </summary>
	public override void OnCellSelect(int nCellIndex)
	{
		if (mCellIndex == nCellIndex)
		{
			if(m_ExchangeList != null)
			{
				m_ExchangeList.Loading = true;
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
			if(m_ExchangeList != null)
			{
				m_ExchangeList.Loading = true;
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

		if(m_ExchangeList != null)
		{
			m_ExchangeList.Loading = false;
		}
	}

	public override void OnCellHide()
    {
		mCellIndex = 0;

		m_nShowCount = 0;

		if(m_ExchangeControl != null)
		{
			m_ExchangeControl.DestorySearch(this);
		}

		HideAllExchange();
    }

	public void InitExchanges(int curPage, int totalCount, List<MagicArrayExchangeInfo> exchangeList)
	{
		if(m_ExchangeList != null)
		{
			m_ExchangeList.Loading = false;
		}

		if(m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<MagicArray_ExchangeItem>(m_GoExchangePrefab, m_SimpleGrid, m_VectShifting);
		}

		HideAllExchange();

		// The smaller of the page size and the delivered list. Example: 6 per page with 4 entries
		// shows 4 rows.
		m_nShowCount = m_nExchangeCount > exchangeList.Count ? exchangeList.Count : m_nExchangeCount;

		for(int i = 0; i < m_nShowCount; i++)
		{
			MagicArray_ExchangeItem item = m_ItemCache.OccupyItem();

			if(item != null)
			{
				item.InitExchaneItem(exchangeList[i], m_ExchangeControl);
			}
		}

		// The page index is taken from the control's answer, which may be 0 instead of the page
		// requested.
		mCellIndex = curPage;

		// Rounds the page count up. Example: 13 entries at 6 per page gives 13 % 6 = 1, so 2 + 1 =
		// 3 pages; 12 entries give exactly 2.
		int pageCount = totalCount % m_nExchangeCount == 0 ? totalCount / m_nExchangeCount : (totalCount / m_nExchangeCount) + 1;

		if(mParentGrid != null)
		{
			mParentGrid.SyncCell(curPage, pageCount);
		}
	}

	void Awake()
	{
		if(m_nExchangeCount < 1)
		{
			m_nExchangeCount = 1;
		}
	}

	void OnDestroy()
	{
		if(m_ExchangeControl != null)
		{
			m_ExchangeControl.DestorySearch(this);
		}
	}

	void RequestInit()
	{
		if(m_ExchangeControl != null)
		{
			m_ExchangeControl.RequestSearch(this);
		}
	}

	void HideAllExchange()
	{
		if(m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}
	}
}
