/*
 * Fills one page of the overlapped grid with up to m_GoodsCount library items taken from a shared
 * item cache. OnCellCreate occupies the page's items once. OnCellSelect starts InitMallUnitGoods,
 * which works out this page's slice of the grid's InfoList, clears every slot, waits for the end
 * of the frame, fills the slice, previews its first suit, and then reports the page count to the
 * overlapped grid and the page label. OnCellShow and OnCellHide only toggle slots, and OnCellHide,
 * also run on disable, strips all item data. The grid's Loading indicator is on while a page is
 * being filled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Common;

[RequireComponent(typeof(UISimpleGrid))]
public class ClothEffect_LibraryUnit : UIOverlappedCell
{
    /// <summary>
    /// Items per page. Awake raises values below 1 to 1, which keeps the page arithmetic in
    /// InitMallUnitGoods away from division by zero.
    /// </summary>
    [SerializeField]
    private int m_GoodsCount = 8;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private UnityEngine.Vector3 m_Shifting = UnityEngine.Vector3.zero;

    [SerializeField]
    // Reference to the UIGrid this element is parented to.
    private UISimpleGrid m_SimpleGrid;

    /// <summary>
    /// Number of leading slots that hold data on the current page. Slots from this index up to
    /// m_GoodsCount are kept hidden.
    /// </summary>
    private int mShowCount;

    private ClothEffect_LibraryItem[] mItemArr;

    private ClothEffect_LibraryGrid mItemGrid;

    // Items cache (for items parented outside the grid).
    private DragpanelItemCache<ClothEffect_LibraryItem> m_ItemCache;

    public int Page
    {
        get
        {
            return mCellIndex;
        }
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

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index passed in is ignored here. mCellIndex gets its real value from OnCellShow or
        // from a finished fill.
        mCellIndex = 0;
        mShowCount = 0;

        // The library grid is looked up on the overlapped grid's own object. If it is absent, the
        // cell's later steps only log errors.
        mItemGrid = parent.GetComponent<ClothEffect_LibraryGrid>();

        CreateGoods();
    }


	/// <summary> 优化注释:
	/// 选中
	/// </summary>  
	public override void OnCellSelect(int nCellIndex)
    {
        // Fills only when the selected index matches the one this cell was last shown or filled
        // with.
        if (mCellIndex == nCellIndex)
        {	
            if (mItemGrid != null)
            {
                StartCoroutine(InitMallUnitGoods(mCellIndex, mItemGrid.TotalGoodsCount, mItemGrid.InfoList));
            }
            else
            {
                Debug.LogError("ClothEffect_LibraryGrid can not be null in ClothEffect_LibraryUnit OnCellSelect.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

	/// <summary> 优化注释:
	/// 刷新
	/// </summary>
	public override void OnCellRefresh(int nCellIndex)
	{
        if (mCellIndex == nCellIndex)
        {
            
            if (mItemGrid != null)
            {

                for (int i = 0; i < mShowCount; i++)
                {
                    ClothEffect_LibraryItem curMallListItem = mItemArr[i].GetComponent<ClothEffect_LibraryItem>();
                    if (curMallListItem != null)
                    {
                        curMallListItem.RefreshItem();
                    }
                }
            }
            else
            {
                Debug.LogError("mItemGrid can not be null in ClothEffect_LibraryUnit OnCellRefresh.");
            }
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
	}

    /// <summary> 优化注释:
    /// 显示某个Cell
    /// </summary>
    public override void OnCellShow(int nCellIndex)
    {
        // Only toggles visibility from the last fill's mShowCount. It loads no new data for the
        // index.
        mCellIndex = nCellIndex;

        if (mItemGrid != null)
        {
            mItemGrid.Loading = true;

            for (int i = 0; i < mShowCount; i++)
            {
                ClothEffect_LibraryItem curItem = mItemArr[i].GetComponent<ClothEffect_LibraryItem>();
                if (curItem != null)
                {
                    curItem.RefreshItem();
                }
                mItemArr[i].gameObject.SetActive(true);
            }

            for (int i = mShowCount; i < m_GoodsCount; i++)
            {
                mItemArr[i].gameObject.SetActive(false);
            }

            mItemGrid.Loading = false;
        }
        else
        {
            Debug.LogError("mItemGrid can not be null in ClothEffect_LibraryUnit OnCellRefresh.");
        }
    }

	/// <summary> 优化注释:
	/// 隐藏某个Cell
	/// </summary>
	public override void OnCellHide()
	{
		// Resets the index and count and releases every slot's suit data and icon, so a hidden
		// page holds nothing.
		mCellIndex = 0;
        mShowCount = 0;
        for (int i = 0; i < m_GoodsCount; ++i)
        {
            ClothEffect_LibraryItem curItem = mItemArr[i].GetComponent<ClothEffect_LibraryItem>();
            if (curItem != null)
            {
                curItem.DestroyItem();
            }
            mItemArr[i].gameObject.SetActive(false);
        }
    }

    private void CreateGoods()
	{
        // The mItemArr check makes a second OnCellCreate on the same cell occupy no more items
        // from the cache.
        if (m_ItemPrefab != null && mItemArr == null)
        {
            mItemArr = new ClothEffect_LibraryItem[m_GoodsCount];
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<ClothEffect_LibraryItem>(m_ItemPrefab, m_SimpleGrid, m_Shifting);
            }
            for (int i = 0; i < m_GoodsCount; i++)
            {
                ClothEffect_LibraryItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    mItemArr[i] = item;
                    // Items that already have a controller keep it. A new item gets the library
                    // controller through the grid.
                    if (!item.HasInit() && mItemGrid != null)
                    {
                        item.SetClothEffectLibraryCtrl(mItemGrid.ClothEffectLibraryCtrl);
                    }
                }
            }
        }
	}

    /// <summary> 优化注释:
    /// 初始化商城商品
    /// </summary>
	public IEnumerator InitMallUnitGoods(int curPage, int nTotalCount, List<ClothEffectSuitData> infoList)
	{
        if (mItemGrid != null)
        {
            mItemGrid.Loading = true;
        }
		// 根据当前页和每页商品总数更新商品列表
		int startIndex = curPage * m_GoodsCount;
        int endIndex = startIndex + m_GoodsCount - 1;

		// 如果每页商品总数不是正好一页并且是最后一页，则最后一页的总数是不足每页商品总数的
        if (endIndex >= nTotalCount)
        {
            endIndex = nTotalCount - 1;
        }

		// With m_GoodsCount 8, curPage 2 and 20 suits: startIndex is 16, endIndex 23 is cut to 19,
		// and mShowCount is 4. With 0 suits on page 0 the end is cut to -1, so mShowCount is 0.
		mShowCount = endIndex - startIndex + 1;

		// 清空上次的数据
        for (int i = 0; i < mItemArr.Length; i++)
        {
            // Clears every slot, not just the shown ones, so leftovers from a longer previous page
            // disappear.
            ClothEffect_LibraryItem item = mItemArr[i];
            if (item != null)
            {
                item.DestroyItem();
                item.gameObject.SetActive(false);
            }
        }
        // Slots are refilled only after the end of the current frame. Until then they stay empty
        // and hidden, and Loading stays on.
        yield return new WaitForEndOfFrame();

		for (int i = 0; i < mShowCount; i ++)
		{
            mItemArr[i].gameObject.SetActive(true);
            ClothEffect_LibraryItem curGoodsItem = mItemArr[i].GetComponent<ClothEffect_LibraryItem>();
            if (curGoodsItem != null)
            {
                int tmpIndex = startIndex + i;
                curGoodsItem.InitItem(infoList[tmpIndex]);
                if (i == 0)
                {
                    // The first suit on each filled page is previewed, so turning the page also
                    // moves the selection and preview.
                    curGoodsItem.ShowPreview();
                }
            }

		}
        
		mCellIndex = curPage;

		// Integer page count: 20 suits at 8 per page gives 19 / 8 + 1 = 3. With 0 suits, -1 / 8
		// truncates to 0, giving 1 page.
		int nTotalPage = ((nTotalCount - 1) / m_GoodsCount) + 1;

        if (mParentGrid != null)
        {
			// 设置分页信息
			mParentGrid.SyncCell (curPage, nTotalPage);
        }

        if (mItemGrid != null)
        {
            mItemGrid.UpdatePageLabel(curPage, nTotalPage);
            mItemGrid.Loading = false;
        }
        
	}
}
