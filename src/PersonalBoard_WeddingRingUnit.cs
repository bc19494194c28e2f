/*
 * One page cell of the overlapped grid, holding up to m_nRingCount ring items. On select or
 * refresh it asks the ring control for its page through RequestSearch. The control calls back
 * InitRingList, which fills pooled items and passes the page count to the parent grid through
 * SyncCell. mCellIndex is the page number, and hiding or destroying the cell drops the control's
 * reference to it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Couple;
using Debug = UnityEngine.Debug;

public class PersonalBoard_WeddingRingUnit : UIOverlappedCell
{

	[SerializeField]
	private UISimpleGrid m_SimpleGrid = null;
	
	[SerializeField]
	private GameObject m_GoRingPrefab=null;
	
	/// <summary>
	/// Items per page; Awake raises it to at least 1 so the page arithmetic never divides by zero.
	/// </summary>
	[SerializeField]
	private int m_nRingCount=6;
	
	[SerializeField]
	private Vector3 m_VectShifting=new Vector3(0,0,0);
	
	private int m_nShowCount=0;

	private PersonalBoard_WeddingRingControl m_RingControl;
	private PersonalBoard_WeddingRingList m_RingList;
	
	private DragpanelItemCache<PersonalBoard_WeddingRingItem> m_ItemCache = null;
	public int RingPage
	{
		get { return mCellIndex; }
	}
	
	public int RingCount
	{
		get { return m_nRingCount; }
	}
	
	#region Override Functions
	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// The index starts at 0 whatever nCellIndex is; OnCellShow and InitRingList set the real
		// page later.
		mCellIndex = 0;
		m_RingControl = NGUITools.FindInParents<PersonalBoard_WeddingRingControl>(gameObject);
		m_RingList = NGUITools.FindInParents<PersonalBoard_WeddingRingList>(gameObject);
	}
	
	
	
	/// <summary>
	/// Acts only when the grid selects this cell's own index. The loading state is shown until
	/// InitRingList or OnCellShow turns it off.
	/// </summary>
	public override void OnCellSelect(int nCellIndex)
	{
		if (mCellIndex == nCellIndex)
		{
			if (m_RingList != null)
			{
				m_RingList.Loading = true;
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
			if (m_RingList != null)
			{
				m_RingList.Loading = true;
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
		
		if (m_RingList != null)
		{
			m_RingList.Loading = false;
		}
	}
	
	/// <summary>
	/// Resets the cell to page 0, tells the control to drop it and returns every item to the cache.
	/// </summary>
	public override void OnCellHide()
	{
		
		mCellIndex = 0;
		m_nShowCount = 0;
		
		if (m_RingControl != null)
		{
			
			m_RingControl.DestorySearch(this);
		}
		
		HideAllItem();
	}
	#endregion
	
	#region private Methods
	private void Awake()
	{
		if(m_nRingCount<1)
		{
			m_nRingCount=1;
		}
	}
	
	public void InitRingList(int curPage, int totalCount, List<WeddingRingInfo> ringList)
	{
		if (m_RingList != null)
		{
			m_RingList.Loading = false;
		}
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<PersonalBoard_WeddingRingItem>(m_GoRingPrefab, m_SimpleGrid, m_VectShifting);
		}
		HideAllItem();
		// Shows at most m_nRingCount items, fewer when the page holds fewer rings.
		m_nShowCount=m_nRingCount>ringList.Count ? ringList.Count : m_nRingCount;
		for (int i = 0; i < m_nShowCount; ++i)
		{
			// A null from the cache skips that ring.
			PersonalBoard_WeddingRingItem item = m_ItemCache.OccupyItem();
			if (item != null)
			{
				item.SetRingItemInfo(ringList[i]);
			}
			
		}
		mCellIndex = curPage;
		// Number of pages, rounded up: 13 rings at 6 per page give 3, and 0 rings give 0.
		int nPageSize = (totalCount % m_nRingCount) == 0 ? (totalCount / m_nRingCount) : (totalCount / m_nRingCount + 1);
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(mCellIndex, nPageSize);
		}

	}

	private void OnDestroy()
	{
		if(m_RingControl!=null)
		{
			m_RingControl.DestorySearch(this);
		}
	}
	
	private void RequestInit()
	{
		if(m_RingControl!=null)
		{
			m_RingControl.RequestSearch(this);
		}
	}
	
	private void HideAllItem()
	{
		if (m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}

	}
	#endregion
}
