/*
 * Shows one page of the cloth library inside a UIOverlappedGrid. It holds m_GoodsCount items taken
 * from a DragpanelItemCache and fills them with one page's slice of the parent
 * HandbookUI_ClothLibraryGrid's InfoList. OnCellCreate finds that grid and creates the items, and
 * OnCellShow records the page index and shows or hides items. OnCellSelect then starts
 * InitUnitGoods, which clears every item, waits for the end of the frame, fills the page and
 * reports the page count to the overlapped grid and the page label. OnCellHide, also run from
 * OnDisable, empties every item; mShowCount links these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Logic.Handbook;

//服装库中的单元格（每一页的显示格子）
[RequireComponent(typeof(UISimpleGrid))]
public class HandbookUI_ClothLibraryUnit : UIOverlappedCell
{
    /// <summary>
    /// Items per page; Awake raises values below 1 to 1, which also keeps the page-count division
    /// in InitUnitGoods from dividing by zero.
    /// </summary>
    [SerializeField]
    private int                           m_GoodsCount = 8;
    [SerializeField]
    private GameObject                    m_ItemPrefab = null;
    [SerializeField]
    private Vector3                       m_Shifting = Vector3.zero;
    [SerializeField]
    private UISimpleGrid                  m_SimpleGrid = null;

    private int                           mShowCount = 0;

    /// <summary>
    /// Created once in CreateGoods with length m_GoodsCount; a slot stays null if the cache returns
    /// no item.
    /// </summary>
    private HandbookUI_ClothLibraryItem[]  mItemArr = null;
    private HandbookUI_ClothLibraryGrid    mItemGrid = null;
    private DragpanelItemCache<HandbookUI_ClothLibraryItem> m_ItemCache;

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

    private void OnDisable()
    {
        OnCellHide();
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The cell index argument is not used here; the page index is set later by OnCellShow and
        // InitUnitGoods.
        mCellIndex = 0;
        mShowCount = 0;

        mItemGrid = parent.GetComponent<HandbookUI_ClothLibraryGrid>();
        CreateGoods();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Proceeds only when the index matches the one stored by OnCellShow, so OnCellShow must
        // run before OnCellSelect for the same page.
        if (mCellIndex == nCellIndex)
        {
            if (mItemGrid != null)
            {
                StartCoroutine(InitUnitGoods(mCellIndex, mItemGrid.TotalGoodsCount, mItemGrid.InfoList));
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

    public override void OnCellRefresh(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (mItemGrid != null)
            {
                for (int i = 0; i < mShowCount && i < mItemArr.Length; ++i)
                {
                    HandbookUI_ClothLibraryItem item = mItemArr[i].GetComponent<HandbookUI_ClothLibraryItem>();
                    if (item != null)
                    {
                        item.RefreshItem();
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

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;

        if (mItemGrid != null)
        {
            mItemGrid.Loading = true;

            int i = 0;
            for (; i < mShowCount && i < mItemArr.Length; ++i)
            {
                HandbookUI_ClothLibraryItem item = mItemArr[i].GetComponent<HandbookUI_ClothLibraryItem>();
                if (item != null)
                {
                    item.RefreshItem();
                }

                mItemArr[i].gameObject.SetActive(true);
            }

            // Slots from mShowCount up to the page size are hidden, so a short last page shows
            // only its filled items.
            for (; i < m_GoodsCount && i < mItemArr.Length; ++i)
            {
                mItemArr[i].gameObject.SetActive(false);
            }

            mItemGrid.Loading = false;
        }
        else
        {
            Debug.LogError("mItemGrid can not be null in HandbookUI_ClothLibraryUnit OnCellRefresh.");
        }
    }

    public override void OnCellHide()
    {
        // With mShowCount reset, a later OnCellShow activates no items until InitUnitGoods refills
        // the page.
        mCellIndex = 0;
        mShowCount = 0;

        for (int i = 0; i < m_GoodsCount && i < mItemArr.Length; ++i)
        {
            HandbookUI_ClothLibraryItem item = mItemArr[i].GetComponent<HandbookUI_ClothLibraryItem>();
            if (item != null)
            {
                item.DestroyItem();
            }
            mItemArr[i].gameObject.SetActive(false);
        }
    }

    void CreateGoods()
    {
        // Guarded on mItemArr, so items are taken from the cache only once per unit even if
        // OnCellCreate runs again.
        if (m_ItemPrefab != null && mItemArr == null)
        {
            mItemArr = new HandbookUI_ClothLibraryItem[m_GoodsCount];

            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<HandbookUI_ClothLibraryItem>(m_ItemPrefab, m_SimpleGrid, m_Shifting);
            }

            for (int i = 0; i < m_GoodsCount; ++i)
            {
                HandbookUI_ClothLibraryItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    mItemArr[i] = item;
                    // mItemGrid is assigned in OnCellCreate before this call, so the handler read
                    // here is whatever SetHandler had stored on the grid by then.
                    if (!item.HasInit() && mItemGrid != null)
                    {
                        item.SetHandbook_LibraryHandler(mItemGrid.Handbook_ClothLibraryHandler);
                    }
                }
            }
        }
    }

    // curPage从0开始
    public IEnumerator InitUnitGoods(int curPage, int nTotalCount, List<CHandbookInfo> infoList )
    {
        if (mItemGrid != null)
        {
            mItemGrid.Loading = true;
        }

        // Example with 8 per page, 20 entries and curPage 2: startIndex is 16, endIndex 23 is
        // clamped to 19, so mShowCount is 4. With no entries and page 0, endIndex is -1 and
        // mShowCount is 0.
        int startIndex = curPage * m_GoodsCount;
        int endIndex = startIndex + m_GoodsCount - 1;
        if (endIndex >= nTotalCount)
        {
            endIndex = nTotalCount - 1;
        }

        mShowCount = endIndex - startIndex + 1;

        for (int i = 0; i < mItemArr.Length; ++i)
        {
            HandbookUI_ClothLibraryItem curGoodsItem = mItemArr[i];

            if (curGoodsItem != null)
            {
                curGoodsItem.DestroyItem();
                curGoodsItem.gameObject.SetActive(false);
            }
        }

        // Items are hidden and cleared before this wait and refilled only after it, so the cleared
        // state holds until the end of the current frame.
        yield return new WaitForEndOfFrame();

        int nIndex = 0;
        while (nIndex < mShowCount && nIndex < mItemArr.Length)
        {
            mItemArr[nIndex].gameObject.SetActive(true);

            HandbookUI_ClothLibraryItem curGoodsItem = mItemArr[nIndex].GetComponent<HandbookUI_ClothLibraryItem>();

            if (curGoodsItem != null)
            {
                int tmpIndex = startIndex + nIndex;
                // tmpIndex stays below nTotalCount because mShowCount was clamped above, so
                // infoList must hold at least nTotalCount entries.
                curGoodsItem.InitItem(infoList[tmpIndex]);
            }

            ++nIndex;
        }

        mCellIndex = curPage;

        // Ceiling division: 20 entries at 8 per page gives 19/8 + 1 = 3 pages; with 0 entries,
        // -1/8 truncates to 0 in C#, giving 1 page.
        int nTotalPage = (nTotalCount - 1) / m_GoodsCount + 1;

        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, nTotalPage);
        }
        if (mItemGrid != null)
        {
            mItemGrid.UpdatePageLabel(curPage, nTotalPage);
            mItemGrid.Loading = false;
        }
    }
}
