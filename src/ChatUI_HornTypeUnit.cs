/*
 * Shows one page of horn type items inside an overlapped grid cell. On creation the cell finds the
 * ChatUI_HornTypeList on its parent grid and builds a pool of m_HornTypeCount items once.
 * OnCellShow records which page the cell stands for. OnCellSelect for that same index fills the
 * pool from the list's horn entries and reports the page count back through SyncCell. OnCellHide
 * resets the page state and hides the items.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Data.GeneEffect;

[RequireComponent(typeof(UISimpleGrid))]
public class ChatUI_HornTypeUnit : UIOverlappedCell
{
    [SerializeField]
    private GameObject m_ItemPrefab;

    /// <summary>
    /// Items per page and also the size of the item pool; the page math in InitHornTypeGoods uses
    /// it as the page width.
    /// </summary>
    [SerializeField]
    private int m_HornTypeCount = 9;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    /// <summary>
    /// Number of items filled on the current page; it is 0 after OnCellHide, so an OnCellShow
    /// before any select hides the whole pool.
    /// </summary>
    int mShowCount;

    ChatUI_HornTypeItem[] mHornTypeItemArr;

    ChatUI_HornTypeList m_HornTypeList;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;

        m_HornTypeList = parent.GetComponent<ChatUI_HornTypeList>();
        CreateGoods();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Selection is honored only for the page this cell was last shown for; the index and the
        // list are packed into an object list for InitHornTypeGoods.
        if (mCellIndex == nCellIndex)
        {
            if (m_HornTypeList != null)
            {
                List<object> list = new List<object>();
                list.Add(nCellIndex);
                list.Add(m_HornTypeList.HornTypeList);
                InitHornTypeGoods(list);
            }
            else
            {
                Debug.LogError("ChatUI_HornTypeUnit can not be null in MallGoodsUnit OnCellSelect.");
            }
        }
        else
        {
            Debug.LogError("ChatUI_HornTypeUnit Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {

    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_HornTypeList != null)
        {
            int i = 0;
            // The loop counter carries over, so the first mShowCount items are shown and the rest
            // of the pool is hidden.
            for (; i < mShowCount; i++)
            {
                mHornTypeItemArr[i].gameObject.SetActive(true);
            }
            for (; i < m_HornTypeCount; i++)
            {
                mHornTypeItemArr[i].gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("ChatUI_HornTypeUnit can not be null in MallGoodsUnit OnCellRefresh.");
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;
        for (int i = 0; i < m_HornTypeCount; i++)
        {
            mHornTypeItemArr[i].gameObject.SetActive(false);
        }
    }

    void InitHornTypeGoods(List<object> list)
    {
        int cellIndex = (int)list[0];

        List<ChatHornInfo> hornTypeList = (List<ChatHornInfo>)list[1];
        if (hornTypeList != null)
        {
            int listCount = hornTypeList.Count;

            //当前页第一个序号
            int startIndex = cellIndex * m_HornTypeCount;
            //当前页最后一个序号
            int endIndex = startIndex + m_HornTypeCount - 1;
            // With 9 per page and 20 entries, cell 2 gets start 18 and end 26, clamped here to 19,
            // so mShowCount is 2; with an empty list the end becomes -1 and nothing shows.
            if (endIndex >= listCount)
            {
                endIndex = listCount - 1;
            }

            //当前页显示数量
            mShowCount = endIndex - startIndex + 1;

            // Every pooled item is hidden first, skipping null slots, so items from a previous
            // page do not stay visible.
            for (int i = 0; i < mHornTypeItemArr.Length; i++)
            {
                ChatUI_HornTypeItem item = mHornTypeItemArr[i];
                if (item != null)
                {
                    item.gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < mShowCount && i < mHornTypeItemArr.Length; i++)
            {
                mHornTypeItemArr[i].gameObject.SetActive(true);

                ChatUI_HornTypeItem hornTypeItem = mHornTypeItemArr[i].GetComponent<ChatUI_HornTypeItem>();
                if (hornTypeItem != null)
                {
                    hornTypeItem.SetHornTypeItem(hornTypeList[startIndex + i], m_HornTypeList);
                }
            }

            mCellIndex = cellIndex;

            // Page count rounds up: 20 entries give 19 / 9 + 1 = 3 pages, and an empty list still
            // gives 1 because -1 / 9 truncates to 0.
            int page = (listCount - 1) / m_HornTypeCount + 1;
            if (mParentGrid != null)
            {
                mParentGrid.SyncCell(cellIndex, page);
            }
        }
        else
        {
            Debug.LogError("There is no HornType item in ChatUI_HornTypeUnit.");
        }
    }

    void CreateGoods()
    {
        // The pool is built only once per cell and only when a prefab is assigned.
        if (m_ItemPrefab != null && mHornTypeItemArr == null)
        {
            mHornTypeItemArr = new ChatUI_HornTypeItem[m_HornTypeCount];
            for (int i = 0; i < m_HornTypeCount; i++)
            {
                GameObject item = Instantiate(m_ItemPrefab, m_ItemPrefab.transform.position, m_ItemPrefab.transform.rotation) as GameObject;
                if (item != null)
                {
                    ChatUI_HornTypeItem hornTypeItem = item.GetComponent<ChatUI_HornTypeItem>();

                    if (hornTypeItem != null)
                    {
                        m_SimpleGrid.AddItemToGrid(item);
                        GlobalFunc.SetFont(item);
                        mHornTypeItemArr[i] = hornTypeItem;
                    }
                    else
                    {
                        // A copy without a ChatUI_HornTypeItem is destroyed, and its slot stays
                        // null.
                        Destroy(item);
                    }
                }
            }
        }
    }
}
