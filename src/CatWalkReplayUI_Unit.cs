/*
 * One page cell of the replay list's overlapped grid, holding a pool of CatWalkReplayUI_Item rows.
 * The grid drives the cell through the OnCell* overrides. OnCellShow records the page index, and
 * select or refresh hands the cell to the parent CatWalkReplayUI_List. The parent list then calls
 * back into CreateItems with the page's replay ids. CreateItems fills rows using the same
 * cursor-and-pool scheme as the rows' icon grids, then hides the surplus rows and syncs the grid's
 * page state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkReplayUI_Unit : UIOverlappedCell
{
    [SerializeField]
    CatWalkReplayUI_Item    m_preItem;
    [SerializeField]
    UISimpleGrid            m_selfGrid;
    CatWalkReplayUI_List    m_ItemList;
    int                     m_nUsePos;

    List<CatWalkReplayUI_Item>  m_ListItem = new List<CatWalkReplayUI_Item>();

    /// <summary>
    /// The cell index serves as the page number; it is 0 while the cell is hidden.
    /// </summary>
    public int CurPage {get {return mCellIndex; }}
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index stays 0 until OnCellShow assigns the real one.
        mCellIndex = 0;
        // The parent list is found by walking up the hierarchy, so this cell must sit below a
        // CatWalkReplayUI_List.
        m_ItemList = NGUITools.FindInParents<CatWalkReplayUI_List>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Only a cell whose recorded index matches the grid's index becomes current; a mismatch is
        // logged and ignored.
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
        // Clears the page index and deactivates every row without destroying any of them.
        mCellIndex = 0;
        HideAllItem();
    }

    void OnDestory()
    {
        m_selfGrid.DestoryItems();
    }

    void OnDisable()
    {
        // Disabling the object counts as hiding the cell.
        OnCellHide();
    }

    /// <summary>
    /// Ids whose replay info is missing are skipped, and FreeEmptyItemNode uses the filled row count,
    /// so rows past the filled ones are hidden.
    /// </summary>
    public void CreateItems(List<int> idList, int nPage, int nMaxPage)
    {
        m_nUsePos = 0;
        for (int i = 0; i < idList.Count; ++i)
        {
            CatWalkReplayInfo roomInfo = CatWalkReplayData.GetCatWalkReplayInfo(idList[i]);
            if (roomInfo != null)
            {
                CatWalkReplayUI_Item uiCurItem = GetEmptyItemNode();
                if (uiCurItem != null)
                {
                    uiCurItem.InitItem(idList[i], roomInfo);
                }
            }
        }
        // m_nUsePos counts only the rows that were filled; for example, with 5 ids and one missing
        // replay info, 4 rows are shown and a fifth pooled row is hidden.
        FreeEmptyItemNode(m_nUsePos);
        // The grid's page state is synced only after the rows are filled.
        mParentGrid.SyncCell(nPage, nMaxPage);
    }

    /// <summary>
    /// Releases each row's icons; the rows themselves stay pooled.
    /// </summary>
    public void ReleaseUnit()
    {
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].ReleaseReplayItem();
        }
    }

    CatWalkReplayUI_Item GetEmptyItemNode()
    {
        CatWalkReplayUI_Item returnObj = null;
        // Reuses the row at the cursor, or instantiates and appends a new one once the cursor
        // reaches the pool size; the cursor advances either way.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject newItem = GameObject.Instantiate(m_preItem.gameObject) as GameObject;
            if (newItem != null)
            {
                newItem.transform.localScale = Vector3.one;
                returnObj = newItem.GetComponent<CatWalkReplayUI_Item>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(newItem);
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

        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllItem()
    {
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
