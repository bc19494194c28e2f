/*
 * Fills one page of a paged mall grid from a fixed pool of item views. OnCellCreate builds the
 * pool once under the UISimpleGrid. OnCellSelect picks the page, jumping to the page that holds
 * the guided item during the mall guide step. It then starts InitMallUnitGoods, which loads that
 * page's slice of the parent MallGoodsGrid's list into the first mShowCount views and reports the
 * page counts back. OnCellShow and OnCellRefresh only redraw views that are already loaded, and
 * OnCellHide, also run on disable, clears and hides every view. The parent's Loading flag stays
 * raised while views are being filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Guide;

[RequireComponent(typeof(UISimpleGrid))]
public class MallGoodsUnit : UIOverlappedCell
{
	/// <summary>
	/// Number of pooled views holding goods on the current page; the remaining views stay hidden.
	/// It is reset to 0 on create and on hide.
	/// </summary>
	private int mShowCount = 0; 
	/// <summary>
	/// Pool of m_GoodsCount views, built once by CreateGoods; a slot stays null if the prefab copy
	/// has no MallGoodsItem.
	/// </summary>
	private MallGoodsItem[] mGoodsItemArr;
	private MallGoodsGrid mMallGoodGrid;
	[SerializeField]
	private GameObject m_GoodsItemPrefab;
	[SerializeField]
	private int m_GoodsCount = 9;
	[SerializeField]
	private UISimpleGrid m_SimpleGrid;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;
	/// <summary>
	/// The cell index serves as the zero-based page number shown by this cell.
	/// </summary>
	public int MallPage
	{
		get { return mCellIndex; }
	}
	
	void Awake()
	{
		if (m_GoodsCount < 1)
		{
			m_GoodsCount = 1;
		}
	}
	
	void OnDisable()
	{
		OnCellHide();
	}

	public override void OnCellCreate (UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// The page starts at 0 whatever index is passed; OnCellShow or InitMallUnitGoods later set
		// the real one.
		mCellIndex = 0;
		mShowCount = 0;
		mMallGoodGrid = parent.GetComponent<MallGoodsGrid>();
		
		// mMallGoodGrid must be set first so that each new view gets its MallControl.
		CreateGoods();
	}

	public override void OnCellSelect (int nCellIndex)
	{
		if (mCellIndex == nCellIndex)
		{
			if (mMallGoodGrid != null)
			{
				bool bGuide = false;
				// Guide mode applies when the guide quest is not finished, it targets an item
				// type, and the current step is the mall step.
				if (NewGuideData.m_GuideQuestState < (int)BitTag.Finished 
					&& NewGuideData.m_GuideQuestParam > 0 
					&& NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
				{
					bGuide = true;
				}
				if (bGuide)
				{
					int nIndex = 0;
					bool bFind = false;
					List<MallGood> goodsList = mMallGoodGrid.GoodsList;
					int nCount = goodsList.Count;
					for (int i = 0; i < nCount; ++i)
					{
						MallGood good = goodsList[i];
						if (good != null)
						{
							if (good.m_ItemInfo.m_nType == NewGuideData.m_GuideQuestParam)
							{
								bFind = true;
								break;
							}
							// nIndex counts only the non-null goods before the match, and that
							// position decides the page.
							nIndex++;
						}
						else
						{
							Debug.LogError("MallGoodsUnit OnCellSelect failed.MallGood can not be null.");
							continue;
						}
					}
					if (bFind)
					{
						// With 9 goods per page, a match at position 20 gives page 20/9 = 2.
						mCellIndex = nIndex/m_GoodsCount;
					}
				}
				// Without a match, mCellIndex stays the selected page.
				StartCoroutine(InitMallUnitGoods(mCellIndex,mMallGoodGrid.TotalGoodsCount,mMallGoodGrid.GoodsList));
			}
			else
			{
				Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellSelect.");
			}
		}
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}

	public override void OnCellRefresh (int nCellIndex)
	{
		if (mCellIndex == nCellIndex)
		{
			if (mMallGoodGrid != null)
			{
				//暂时只刷新显示区域的物品,需要刷新全部物品,用开始加载时传进去的队列. 
				for(int i = 0; i < mShowCount; i++)
				{
					MallGoodsItem goodsItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
					if (goodsItem != null)
					{
						goodsItem.RefreshGoodItem();
					}				
				}
			}
			else
			{
				Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellRefresh.");
			}
		}
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}

	public override void OnCellShow (int nCellIndex)
	{
		mCellIndex = nCellIndex;
		if (mMallGoodGrid != null)
		{
			mMallGoodGrid.Loading = true;
			//暂时只刷新显示区域的物品,需要刷新全部物品,用开始加载时传进去的队列.
			int nIndex = 0;
			for (; nIndex < mShowCount; nIndex++)
			{
				MallGoodsItem goodsItem = mGoodsItemArr[nIndex].GetComponent<MallGoodsItem>();
				if (goodsItem != null)
				{
					goodsItem.RefreshGoodItem();
				}
				mGoodsItemArr[nIndex].gameObject.SetActive(true);
			}
			// Views past the loaded count are hidden, so a short last page shows only its own
			// goods.
			for (; nIndex < m_GoodsCount; nIndex++)
			{
				mGoodsItemArr[nIndex].gameObject.SetActive(false);
			}
			mMallGoodGrid.Loading = false;
		}
		else
		{
			Debug.LogError("MallGoodsGrid can not be null in MallGoodsUnit OnCellRefresh.");
		}
	}

	public override void OnCellHide ()
	{
		// Each view's goods are cleared and the view is hidden; with mShowCount at 0, later shows
		// or refreshes touch no view until InitMallUnitGoods reloads.
		mCellIndex = 0;
		mShowCount = 0;
		for (int i = 0; i < m_GoodsCount; i++)
		{
			MallGoodsItem goodsItem = mGoodsItemArr[i].GetComponent<MallGoodsItem>();
			if (goodsItem != null)
			{
				goodsItem.DestroyGoodItem();
			}
			mGoodsItemArr[i].gameObject.SetActive(false);
		}
	}
	
	void CreateGoods()
	{	
		// Runs only once, because later calls find the pool already built.
		if (m_GoodsItemPrefab != null &&  mGoodsItemArr == null)
		{			
			mGoodsItemArr = new MallGoodsItem[m_GoodsCount];
			for (int i = 0; i < m_GoodsCount; i++)
			{
				GameObject itemObj = Instantiate(m_GoodsItemPrefab,m_GoodsItemPrefab.transform.position,m_GoodsItemPrefab.transform.rotation) as GameObject;
				if (itemObj != null)
				{
					MallGoodsItem goodsItem = itemObj.GetComponent<MallGoodsItem>();
					if (goodsItem != null)
					{
						m_SimpleGrid.AddItemToGrid(itemObj,m_Shifting);
						//Set MallControl to MallGoodsItem
						if (mMallGoodGrid != null)
						{
							goodsItem.SetMallControl(mMallGoodGrid.MallControl);
						}
						else
						{
							Debug.LogError("MallGoodsList can not be null in MallGoodsUnit script.");
						}
						mGoodsItemArr[i] = goodsItem;
					}
					else
					{
						// A copy without MallGoodsItem is discarded, and its slot is left null.
						Destroy(itemObj);
					}
				}
			}
		}
	}

	public IEnumerator InitMallUnitGoods(int curPage,int nTotalCount, List<MallGood> goodsList)
	{
		if (mMallGoodGrid != null)
		{
			mMallGoodGrid.Loading = true;
		}
		// Page slice example: at 9 per page, page 2 of 20 goods gives start 18 and end 26, which
		// is clamped to 19, so 2 goods show.
		int startIndex = curPage * m_GoodsCount;		
		int endIndex = startIndex + m_GoodsCount - 1;
		if(endIndex >= nTotalCount)
			endIndex = nTotalCount - 1;
		mShowCount = endIndex - startIndex + 1;

		// Every view is cleared and hidden first, so no view from the previous page stays on
		// screen.
		for(int i = 0; i < mGoodsItemArr.Length; i ++)
		{
			MallGoodsItem item = mGoodsItemArr[i];
			if (item != null)
			{
				item.DestroyGoodItem();
				item.gameObject.SetActive(false);
			}
		}
		// The views are filled only after the end of the current frame.
		yield return new WaitForEndOfFrame();
		int nIndex = 0;
		while(nIndex < mShowCount)
		{
			mGoodsItemArr[nIndex].gameObject.SetActive(true);
			MallGoodsItem curGoodsItem = mGoodsItemArr[nIndex].GetComponent<MallGoodsItem>();
			if (curGoodsItem != null)
			{
				bool showRightTips = false;
				// True at every multiple of MaxPerLine, which is the first view of each grid row;
				// with 3 per line that is views 0, 3 and 6.
				if (nIndex % m_SimpleGrid.MaxPerLine == 0)
				{
					showRightTips = true;
				}
				int tmpIndex = startIndex + nIndex;
				curGoodsItem.InitGoodItem(goodsList[tmpIndex] ,showRightTips);
			}
			nIndex++;
		}

		mCellIndex = curPage;
		// Ceiling division: 20 goods at 9 per page gives (20-1)/9+1 = 3 pages.
		int nTotalPage = (nTotalCount - 1)/m_GoodsCount + 1;
		
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(curPage, nTotalPage);
		}
		
		if (mMallGoodGrid != null)
		{
			mMallGoodGrid.UpdatePageLabel(curPage, nTotalPage);
			mMallGoodGrid.Loading = false;
		}
	}
}
