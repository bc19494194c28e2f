/*
 * One page of a paged grid with a fixed number of item slots, m_ItemCount, which are created once
 * through OverlappedGridItemMgr. Selecting a page works out its slice of the parent grid's
 * InfoList and reports the page count to the parent and the page label. It then hides every slot
 * and, at the end of the frame, activates and fills the slots in the slice. mShowCount holds how
 * many slots the current page fills and is used by the show and refresh paths. Hiding or disabling
 * resets it to zero and destroys the item contents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 层叠表格内的一页，注意：这里假定每页数据个数固定
/// </summary>
public class UIOverlappedCellImp : UIOverlappedCell
{
    #region 编辑器参数
    [SerializeField]
    private OverlappedGridItemMgr m_ItemMgr;

    [SerializeField]
    private int m_ItemCount = 8;    //物品的个数
    #endregion

    private int mShowCount;
    private OverlappedGrid mItemGrid;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        // The cell starts at index 0 with no shown items; the slots are built with the grid's item
        // control and grid.
        mParentGrid = parent;
        mCellIndex = 0;
        mShowCount = 0;

        mItemGrid = parent.GetComponent<OverlappedGrid>();

        if (m_ItemMgr != null && mItemGrid != null)
        {
            m_ItemMgr.CreateItems(m_ItemCount, mItemGrid.ItemCtrl, mItemGrid.Grid);
        }
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Selection is accepted only for the index last set by OnCellShow, or 0 after create or
        // hide; a mismatch is only logged.
        if (mCellIndex == nCellIndex)
        {
            if (mItemGrid != null)
            {
                StartCoroutine(InitlUnitItems(mCellIndex, mItemGrid.InfoList.Count, mItemGrid.InfoList));
            }
            else
            {
                Debug.LogError("mItemGrid can not be null in UIOverlappedCellImp OnCellSelect.");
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
            RefreshItem();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        // Stores the index and sets slot visibility from the mShowCount left by the last
        // selection; the items are not initialised here.
        mCellIndex = nCellIndex;

        if (mItemGrid != null)
        {
            mItemGrid.Loading = true;

            if (m_ItemMgr != null)
            {
                OverlappedItemBase tmpItem = null;
                for (int nIndex = 0; nIndex < m_ItemCount; ++nIndex)
                {
                    tmpItem = m_ItemMgr.GetItem(nIndex);
                    if (tmpItem != null)
                    {
                        if (nIndex < mShowCount)
                        {
                            tmpItem.gameObject.SetActive(true);
                        }
                        else
                        {
                            tmpItem.gameObject.SetActive(false);
                        }  
                    }
                }
            }

            mItemGrid.Loading = false;
        }
        else
        {
            Debug.LogError("mItemGrid can not be null in  OnCellRefresh.");
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;
        HideItems();
    }

    public void RefreshState()
    {
        RefreshItem();
    }

    private void RefreshItem()
    {
        if (m_ItemMgr != null)
        {
            OverlappedItemBase tmpItem = null;
            // Only the slots filled by the current page are refreshed.
            for (int nIndex = 0; nIndex < mShowCount; ++nIndex)
            {
                tmpItem = m_ItemMgr.GetItem(nIndex);
                if (tmpItem != null)
                {
                    tmpItem.RefreshItem();
                }
            }
        }
        else
        {
            Debug.LogError("mItemGrid can not be null in  OnCellRefresh.");
        }
    }

    void Awake()
    {
        // Keeping the count at least 1 keeps the page arithmetic in InitlUnitItems from dividing
        // by zero.
        if (m_ItemCount < 1)
        {
            m_ItemCount = 1;
        }
    }

    protected void OnDisable()
    {
        // Disabling the component hides the items and resets the page state.
        OnCellHide();
    }

    private void HideItems()
    {
        if (m_ItemMgr != null)
        {
            OverlappedItemBase tmpItem = null;
            for (int nIndex = 0; nIndex < m_ItemCount; ++nIndex)
            {
                tmpItem = m_ItemMgr.GetItem(nIndex);
                if (tmpItem != null)
                {
                    tmpItem.DestroyItem();
                    tmpItem.gameObject.SetActive(false);
                }
            }
        }
    }

    private IEnumerator InitlUnitItems(int curPage, int nTotalCount, List<object> infoList)
    {
        if (mItemGrid != null)
        {
            mItemGrid.Loading = true;
        }
        
        mCellIndex = curPage;

        // Rounds up to whole pages: with 8 per page and 17 items, 16 / 8 + 1 = 3. With 0 items, -1
        // / 8 truncates to 0, giving 1 page.
        int nTotalPage = (nTotalCount - 1) / m_ItemCount + 1;

        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, nTotalPage);
        }

        if (mItemGrid != null)
        {        
            mItemGrid.UpdatePageLabel(curPage, nTotalPage);
            mItemGrid.SetCurUnit(this);
            mItemGrid.Loading = false;
        }

        // With page 2, 8 per page and 17 items, the start is 16 and the end of 23 is clamped to
        // 16, so mShowCount is 1. With 0 items, mShowCount comes out as 0.
        int nStartIndex = curPage * m_ItemCount;
        int nEndIndex = nStartIndex + m_ItemCount - 1;
        if (nEndIndex >= nTotalCount)
        {
            nEndIndex = nTotalCount - 1;
        }
        mShowCount = nEndIndex - nStartIndex + 1;

        // Every slot's content is destroyed and the slot deactivated before the new slice is
        // filled.
        HideItems();

        yield return new WaitForEndOfFrame();

        int nIndex = 0;
        if (m_ItemMgr != null)
        {
            while (nIndex < mShowCount)
            {
                OverlappedItemBase curGoodsItem = m_ItemMgr.GetItem(nIndex);
                if (curGoodsItem != null)
                {
                    curGoodsItem.gameObject.SetActive(true);

                    int tmpIndex = nStartIndex + nIndex;
                    // Each slot gets the entry at its absolute index in the info list.
                    curGoodsItem.InitItem(infoList[tmpIndex]);
                }
                ++nIndex;
            }
        }
    }
}
