/*
 * Shows one page of a ranking list as a cell of an overlapped, paged grid, with one rank row per
 * id taken from a pool of row objects. At creation the cell finds its owning rank list by walking
 * up its parents. When the grid selects or refreshes the cell at the index it was last shown with,
 * the cell hands itself to that list. CreateItems resets the pool cursor, fills rows through
 * GetEmptyItemNode, hides the unused rest with FreeEmptyItemNode, and only then tells the parent
 * grid the page and the page count.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;

public class CatWalkMainUI_RankUnit : UIOverlappedCell
{
    [SerializeField]
    private CatWalkMainUI_RankItem m_preItem = null;
    [SerializeField]
    private UISimpleGrid m_selfGrid = null;

    private CatWalkMainUI_RankList m_ItemList;
    private List<CatWalkMainUI_RankItem> m_ListItem = new List<CatWalkMainUI_RankItem>();
    private int m_nUsePos = 0;

    /// <summary>
    /// The page is the cell index stored by OnCellShow, so it reads 0 after OnCellHide or while the
    /// cell is disabled.
    /// </summary>
    public int CurPage { get { return mCellIndex; } }

    // Use this for initialization
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;

        m_ItemList = NGUITools.FindInParents<CatWalkMainUI_RankList>(this.gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // On an index mismatch nothing is handed to the list and only an error is logged.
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
    }

    void OnDestory()
    {
        m_selfGrid.DestoryItems();
    }

    void OnDisable()
    {
        this.OnCellHide();
    }

    public void CreateItems(List<ushort> rankList, int nPage, int nMaxPage)
    {
        m_nUsePos = 0;
        // A null or empty list fills no rows, so the FreeEmptyItemNode call below hides the whole
        // pool.
        if (rankList != null && rankList.Count != 0)
        {
            for(int i=0; i<rankList.Count; i++)
            {
                CatWalkRankGroupInfo rankGroup = CatWalkRankData.GetRankGroupInfo(rankList[i]);
                if (rankGroup != null)
                {
                    CatWalkMainUI_RankItem rankItem = GetEmptyItemNode();
                    if (rankItem != null)
                    {
                        rankItem.InitRankItem(rankGroup);
                    }
                }
                else
                {
                    // Filling stops at the first id with no rank group info, so later ids are not
                    // shown even if they have data, and the rows already filled stay.
                    break;
                }
            }
        }

        // m_nUsePos now counts the rows used, so every pooled row past them is hidden and the
        // cursor goes back to 0. Example: 3 valid ids with 5 pooled rows hides rows 3 and 4.
        FreeEmptyItemNode(m_nUsePos);

        mParentGrid.SyncCell(nPage, nMaxPage);
    }

    /// <summary>
    /// 获取一个空的子项节点
    /// </summary>
    /// <returns></returns>
    private CatWalkMainUI_RankItem GetEmptyItemNode()
    {
        CatWalkMainUI_RankItem returnObj = null;

        // Rows below the cursor are reused in order. Once the cursor reaches the pool size, a new
        // row is cloned from the template, added to the pool and placed in this cell's grid, so
        // the pool only grows.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject prefab = GameObject.Instantiate(m_preItem.gameObject) as GameObject;
            if (prefab != null)
            {
                prefab.transform.localScale = Vector3.one;

                returnObj = prefab.GetComponent<CatWalkMainUI_RankItem>();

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

        // The cursor advances even when no row could be returned, so that slot still counts as
        // used.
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
    /// Unlike FreeEmptyItemNode, this also releases each row's content, and it leaves the cursor
    /// unchanged.
    /// </summary>
    public void HideAllItem()
    {
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].ReleaseRankItem();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
