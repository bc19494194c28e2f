/*
 * One page of reward rows in the overlapped grid, backed by a growing pool of reward row objects.
 * At creation the cell finds its owning reward list by walking up its parents. When the grid
 * selects or refreshes the cell at the index it was shown with, the cell hands itself to that
 * list, which calls CreateItems with the page's rewards. Hiding or disabling the cell resets its
 * index and releases the icons of every row.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.CatWalk;

public class CatWalkMainUI_SeasonRewardUnit : UIOverlappedCell
{
    [SerializeField]
    private CatWalkMainUI_RewardItem m_preItem = null;
    [SerializeField]
    private UISimpleGrid m_selfGrid = null;

    private CatWalkMainUI_SeasonRewardList m_ItemList;
    private List<CatWalkMainUI_RewardItem> m_ListItem = new List<CatWalkMainUI_RewardItem>();
    private int m_nUsePos = 0;

    /// <summary>
    /// The page equals the cell index given to OnCellShow, and reads 0 once the cell is hidden.
    /// </summary>
    public int CurPage { get { return mCellIndex; } }

    // Use this for initialization
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;

        m_ItemList = NGUITools.FindInParents<CatWalkMainUI_SeasonRewardList>(this.gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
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
        // Each row's icon objects are released, not only hidden, so a page shown again rebuilds
        // its icons.
        this.HideAllItem();
    }

    void OnDestory()
    {
        m_selfGrid.DestoryItems();
    }

    void OnDisable()
    {
        this.OnCellHide();
    }

    public void CreateItems(List<CatWalkRewardInfo> rewardList, int nPage, int nMaxPage)
    {
        m_nUsePos = 0;
        if (rewardList != null && rewardList.Count != 0)
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                // A null entry is skipped with an error and takes no row, so the rows after it
                // move up.
                if (rewardList[i] != null)
                {
                    CatWalkMainUI_RewardItem itemRace = this.GetEmptyItemNode();
                    if (itemRace != null)
                    {
                        // Each row gets the list's current tab, which decides its button and its
                        // clip size.
                        itemRace.InitItem(rewardList[i], m_ItemList.TabType);
                    }
                }
                else
                {
                    Debug.LogError("CatWalkMainUI_RewardUnit CreateItems, curRewardList can not be null, Index : " + i);
                }
            }
        }

        // m_nUsePos now equals the number of rows filled; the rest of the pool is hidden and the
        // cursor goes back to 0. Example: 2 rewards with 4 pooled rows hides rows 2 and 3.
        this.FreeEmptyItemNode(m_nUsePos);

        // The parent grid is told this page and the total page count only after the rows are in
        // place.
        mParentGrid.SyncCell(nPage, nMaxPage);
    }

    /// <summary>
    /// 获取一个空的子项节点
    /// </summary>
    /// <returns></returns>
    private CatWalkMainUI_RewardItem GetEmptyItemNode()
    {
        CatWalkMainUI_RewardItem returnObj = null;

        // Rows below the cursor are reused in order. Past the pool size, a row is cloned from the
        // template and added both to the pool and to this cell's grid.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject prefab = GameObject.Instantiate(m_preItem.gameObject) as GameObject;
            if (prefab != null)
            {
                prefab.transform.localScale = Vector3.one;

                returnObj = prefab.GetComponent<CatWalkMainUI_RewardItem>();

                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(prefab);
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

        // The cursor advances even when no row was returned, so that slot still counts as used.
        m_nUsePos++;

        return returnObj;
    }

    /// <summary>
    /// 释放空的子项节点
    /// </summary>
    /// <param name="nPos"></param>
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

    /// <summary>
    /// Unlike FreeEmptyItemNode, this also calls Release on each row, and it leaves the cursor
    /// unchanged.
    /// </summary>
    public void HideAllItem()
    {
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].Release();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
