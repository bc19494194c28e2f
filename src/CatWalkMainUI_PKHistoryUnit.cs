/*
 * Acts as one grid cell that shows a single page of history items, with its cell index used as the
 * page number. Selecting or refreshing the cell hands it to the parent list, which later calls
 * CreateItems with the cached indices. Items come from a pool that grows by cloning a prefab; the
 * list of items is never shortened, and unused items are only hidden. Hiding or disabling the cell
 * resets its index to 0 and releases every item's icons.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;

public class CatWalkMainUI_PKHistoryUnit : UIOverlappedCell
{
    [SerializeField]
    CatWalkMainUI_PKHistoryItem m_preItem;
    [SerializeField]
    UISimpleGrid m_selfGrid;

    CatWalkMainUI_PKHistoryList m_ItemList;
    int m_nUsePos = 0;
    List<CatWalkMainUI_PKHistoryItem> m_ListItem = new List<CatWalkMainUI_PKHistoryItem>();

    public int CurPage
    {
        get
        {
            return mCellIndex;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index stays 0 until OnCellShow supplies the real one.
        mCellIndex = 0;

        m_ItemList = NGUITools.FindInParents<CatWalkMainUI_PKHistoryList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // If the index does not match, the cell only logs an error and the list is left unchanged.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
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
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        ReleaseAllItem();
    }

    void OnDestory()
    {
        m_selfGrid.DestoryItems();
    }

    void OnDisable()
    {
        OnCellHide();
    }

    public void CreateItems(List<int> historyList, int nPage, int nMaxPage)
    {
        // m_nUsePos counts the pool entries used in this pass. For example, with five pooled items
        // and three indices, items 0 to 2 are reused and FreeEmptyItemNode(3) hides items 3 and 4.
        m_nUsePos = 0;
        // On a null or empty list no item is shown or hidden, but the grid is still synced.
        if(historyList != null && historyList.Count != 0)
        {
            for (int index = 0; index < historyList.Count;++index )
            {
                CatWalkHistoryInfo historyInfo = CatWalkHistoryData.GetHistoryInfo(historyList[index]);
                if(historyInfo != null)
                {
                    CatWalkMainUI_PKHistoryItem pkHistoryItem = GetEmptyItemNode();
                    if(pkHistoryItem != null)
                    {
                        pkHistoryItem.InitPKHistoryItem(historyInfo);
                    }
                }
            }
            FreeEmptyItemNode(historyList.Count);
        }
        mParentGrid.SyncCell(nPage, nMaxPage);
    }

    CatWalkMainUI_PKHistoryItem GetEmptyItemNode()
    {
        CatWalkMainUI_PKHistoryItem returnObj = null;
        // The pool has no entry at this position, so a clone of the prefab is made, kept in the
        // pool and added to the grid.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject newObj = (GameObject)Instantiate(m_preItem.gameObject);
            if (newObj != null)
            {
                newObj.transform.localScale = Vector3.one;
                returnObj = newObj.GetComponent<CatWalkMainUI_PKHistoryItem>();
                m_ListItem.Add(returnObj);

                m_selfGrid.AddItemToGrid(newObj);
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }
        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MsgBoxUI_SnsUnit GetEmptyItemNode, returnObj can not be null.");
        }
        ++m_nUsePos;

        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }
        for (int index = nPos; index < m_ListItem.Count; ++index)
        {
            m_ListItem[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Releases each item's two group panels before hiding it, so a reused item starts with no icon
    /// requests pending.
    /// </summary>
    public void ReleaseAllItem()
    {
        for (int index = 0; index < m_ListItem.Count; ++index)
        {
            m_ListItem[index].ReleaseHistoryItem();
            m_ListItem[index].gameObject.SetActive(false);
        }
    }
}
