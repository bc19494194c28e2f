/*
 * Acts as one page cell of the overlapped bag grid, holding up to m_ItemCount item cells. When the
 * grid selects or refreshes the page, it turns on the list's loading overlay and asks ItemBagGrid
 * to search for it. The result arrives through InitItems, which fills pooled ItemBag_Item cells,
 * records the page and syncs the page count back to the grid. Hiding or disabling the cell resets
 * its page index and returns all item cells to the cache.
 */
using UnityEngine;
using PrideLor.Client.Network.Item;
using System.Collections.Generic;

public class ItemBag_ItemUnit : UIOverlappedCell 
{
	#region SerializeField
	[SerializeField] private int m_ItemCount = 9;
	[SerializeField] private UISimpleGrid m_SimpleGrid;
	[SerializeField] private Vector3 m_Shifting = Vector3.zero;
	[SerializeField] private GameObject m_ItemPrefab;
	#endregion

	private int m_ShowCount;
	private ItemBagControl m_Control;
	private ItemBagGrid m_Grid;
	private ItemBag_ItemList m_ItemList;
	private DragpanelItemCache<ItemBag_Item> m_ItemCache;

	public int ItemPage { get { return mCellIndex; } }
	public int ItemCount { get { return m_ItemCount; } }

	public override void OnCellCreate (UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// The page index stays 0 until OnCellShow or InitItems sets it.
		mCellIndex = 0;

		m_Control = NGUITools.FindInParents<ItemBagControl>(this.gameObject);

		m_Grid = NGUITools.FindInParents<ItemBagGrid>(this.gameObject);
		m_ItemList = NGUITools.FindInParents<ItemBag_ItemList>(this.gameObject);
	}

	public override void OnCellSelect (int nCellIndex)
	{
		// Select and refresh proceed only when the grid's index matches the page set by
		// OnCellShow.
		if(mCellIndex == nCellIndex)
		{
			if(m_ItemList != null)
			{
				m_ItemList.Loading = true;
			}
			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}

	public override void OnCellRefresh (int nCellIndex)
	{
		m_ShowCount = 0;
		if(mCellIndex == nCellIndex)
		{
			if(m_ItemList != null)
			{
				m_ItemList.Loading = true;
			}
			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}

	public override void OnCellShow (int nCellIndex)
	{
		mCellIndex = nCellIndex;
	}

	public override void OnCellHide ()
	{
		mCellIndex = 0;
		m_ShowCount = 0;
		if(m_ItemList != null && m_ItemList.ArrangeAnimation != null)
		{
			m_ItemList.ArrangeAnimation.Hide();
		}
		HideAllItem();
		
	}

	public void InitItems(int nCurPage, int nTotalCount, List<CItemBase> itemList)
	{
		if(m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<ItemBag_Item>(m_ItemPrefab, m_SimpleGrid, m_Shifting);
		}

		HideAllItem();
		// At most m_ItemCount items are shown; extra list entries are ignored.
		m_ShowCount = (m_ItemCount > itemList.Count) ? itemList.Count : m_ItemCount;
		for (int i = 0; i < m_ShowCount; i ++) 
		{
			ItemBag_Item curitem = m_ItemCache.OccupyItem();
			if(curitem != null)
			{
				// Items at the start of each grid row get right-side tips; the positions passed on
				// are one-based.
				bool showRightTips = i % m_SimpleGrid.MaxPerLine == 0 ? true : false;
				curitem.InitBagItem(itemList[i], m_Control,i+1, showRightTips);
			}
		}

		mCellIndex = nCurPage;

		// Ceiling division: 20 items at 9 per page leave remainder 2, so 3 pages. Awake keeps
		// m_ItemCount at least 1, so this never divides by zero.
		int nMaxPage = (nTotalCount % m_ItemCount == 0) ? (nTotalCount / m_ItemCount) : (nTotalCount / m_ItemCount + 1);

		if(mParentGrid != null)
		{
			mParentGrid.SyncCell(nCurPage, nMaxPage);
		}
	}

	public void RefresItemDetialInfo()
	{
		if(m_ItemCache != null)
		{
			int count = m_ItemCache.ItemList.Count;
			for(int i=0; i<count; i++)
			{
				m_ItemCache.ItemList[i].RefreshItemDetialInfo();
			}
		}
	}

	public bool CheckItemOnCurrentPage(uint itemType)
	{
		bool result = false;
		if (m_ItemCache != null && m_ItemCache.ItemList!=null)
		{
			int count = m_ItemCache.ItemList.Count;
			for (int i = 0; i < count; i++)
			{
				if (m_ItemCache.ItemList[i].BagUnitItem != null &&
				    m_ItemCache.ItemList[i].BagUnitItem.ItemInfo.m_nType == itemType)
				{
					result = true;
					break;
				}
			}
		}

		return result;
	}

	void Awake()
	{
		if(m_ItemCount < 1)
		{
			m_ItemCount = 1;
		}
	}

	void OnDestroy()
	{
		if(m_Grid != null)
		{
			// Releases the search this cell registered through RequestInit.
			m_Grid.DestorySearch(this);
		}
	}

	void OnDisable()
	{
		// Disabling behaves like hiding, so a reactivated cell starts empty at page 0.
		OnCellHide();
	}

	private void RequestInit()
	{
		if(m_Grid != null)
		{
			m_Grid.RequestSearch(this);
		}
	}

	private void HideAllItem()
	{
		if(m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}
	}
}
