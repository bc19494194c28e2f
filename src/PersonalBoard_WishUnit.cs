/*
 * Represents one page of wishes in an overlapped grid. When the grid selects or refreshes the
 * cell, it turns on the list's loading overlay and calls RequestSearch(this) on the wish control.
 * InitWishList receives the page data, fills up to m_nWishCount items from a reusable cache, turns
 * the overlay off and tells the parent grid how many pages exist. Hiding or destroying the cell
 * calls DestorySearch for itself, and hiding also returns all items to the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;

public class PersonalBoard_WishUnit : UIOverlappedCell
{
    /// <summary>
    /// Items per page; Awake raises values below 1 to 1, so the page-count division in InitWishList
    /// never divides by zero.
    /// </summary>
    [SerializeField] private int m_nWishCount = 6;
    [SerializeField] private UISimpleGrid m_SimpleGrid = null;
    [SerializeField] private GameObject m_GoWishPrefab = null;
    [SerializeField] private Vector3 m_VectShifting = Vector3.zero;

    private int m_nShowCount = 0;

    private PersonalBoard_WishControl m_WishControl = null;
    private PersonalBoard_WishList m_WishList = null;
    private DragpanelItemCache<PersonalBoard_WishItem> m_ItemCache = null;

    /// <summary>
    /// The page number is the cell index, set by OnCellShow or InitWishList and reset to 0 on hide.
    /// </summary>
    public int WishPage
    {
        get { return mCellIndex; }
    }

    public int WishCount
    {
        get { return m_nWishCount; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 whatever nCellIndex is; the control and list are found among the
        // parent objects and may be null.
        mCellIndex = 0;
        m_WishControl = NGUITools.FindInParents<PersonalBoard_WishControl>(gameObject);
        m_WishList = NGUITools.FindInParents<PersonalBoard_WishList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A request goes out only when the cell already holds that index; otherwise the error is
        // logged and nothing is requested.
        if (mCellIndex == nCellIndex)
        {
            if (m_WishList != null)
            {
                m_WishList.Loading = true;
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
        // The shown count is cleared before the index check, so it resets even when the refresh is
        // rejected.
        m_nShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_WishList != null)
            {
                m_WishList.Loading = true;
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
        if (m_WishList != null)
        {
            m_WishList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;
        if (m_WishControl != null)
        {
            m_WishControl.DestorySearch(this);
        }
        HideAllItem();
    }

    public void InitWishList(int curPage ,int totalCount, List<uint> wishItemIdList)
    {
        if (m_WishList != null)
        {
            m_WishList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            // The cache is created lazily, on the first page of data.
            m_ItemCache = new DragpanelItemCache<PersonalBoard_WishItem>(m_GoWishPrefab, m_SimpleGrid, m_VectShifting);
        }

        // Previous items go back to the cache before new ones are occupied, so items are not
        // duplicated across reloads.
        HideAllItem();

        // Takes the smaller count: with 6 per page, a list of 4 ids fills 4 items and a list of 10
        // fills only the first 6.
        m_nShowCount = (m_nWishCount > wishItemIdList.Count) ? wishItemIdList.Count : m_nWishCount;
        for (int i = 0; i < m_nShowCount; ++i)
        {
            PersonalBoard_WishItem wishItem = m_ItemCache.OccupyItem();
            // A null from OccupyItem is skipped and that id is not shown.
            if (wishItem != null)
            {
                wishItem.SetWishItemInfo(wishItemIdList[i], m_WishControl);
            }
        }

        mCellIndex = curPage;
        // Ceiling division gives the page count: 13 wishes at 6 per page gives 13/6 = 2, plus 1
        // for the remainder, so 3; 12 gives exactly 2; 0 gives 0.
        int refreshCount = totalCount % m_nWishCount == 0 ? totalCount / m_nWishCount : totalCount / m_nWishCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, refreshCount);
        }
    }

    #region private function


    /// <summary>
    /// Clamps an inspector value below 1 before any page is built.
    /// </summary>
    private void Awake()
    {
        if (m_nWishCount < 1)
        {
            m_nWishCount = 1;
        }
    }

    private void OnDestroy()
    {
        if (m_WishControl != null)
        {
            m_WishControl.DestorySearch(this);
        }
    }

    private void RequestInit()
    {
        if (m_WishControl != null)
        {
            m_WishControl.RequestSearch(this);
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
