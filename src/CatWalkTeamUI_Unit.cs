/*
 * Runs one page cell of an overlapped grid of catwalk team cards. On creation it finds its
 * CatWalkTeamUI_List parent, which later calls CreateTeamItems with one page of team IDs. The unit
 * pools team items inside its UISimpleGrid and adds a create-team placeholder when the player has
 * no team and the page has room. It maps each ID to its item so RefreshTeamItem can find it. Team
 * items call EnableMaxTeamView to expand a card; the unit collapses other open cards, fires the
 * card's FSM event and tweens the card in the other row. Hiding or disabling the cell clears the
 * map and releases every item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkTeamUI_Unit : UIOverlappedCell
{
    #region Editor obj

    [SerializeField]
    private CatWalkTeamUI_TeamItem m_preItem;

    [SerializeField]
    private UISimpleGrid m_selfGrid;
    #endregion

    #region Data

    private CatWalkTeamUI_List m_ItemList = null;
    /// <summary>
    /// mCellIndex is set by OnCellShow and reset to 0 on creation and hide.
    /// </summary>
    public int CurPage
    {
        get { return mCellIndex; }
    }

    /// <summary>
    /// Row count of a full page, recomputed in each CreateTeamItems call.
    /// </summary>
    private int m_nMaxRow = 0;
    /// <summary>
    /// Maps team ID (including uint.MaxValue for the placeholder) to its item. It is rebuilt by
    /// every CreateTeamItems call and set to null by OnCellHide.
    /// </summary>
    private Dictionary<uint, CatWalkTeamUI_TeamItem> m_dicTime2Item = null;
    #endregion

    #region Logic Ctrl

    public CatWalkTeamUI_Control TeamControl
    {
        get { return m_ItemList.TeamControl; }
    }
    /// <summary>
    /// The cell index starts at 0 whatever nCellIndex is passed; OnCellShow sets the real one.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        m_ItemList = NGUITools.FindInParents<CatWalkTeamUI_List>(this.gameObject);
    }

    /// <summary>
    /// Becomes the list's current unit only if nCellIndex matches the index set by OnCellShow;
    /// otherwise it just logs.
    /// </summary>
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
        if (m_dicTime2Item != null)
        {
            m_dicTime2Item.Clear();
            m_dicTime2Item = null;
        }
        HideAllItem();
    }

    /// <summary>
    /// Releases each team item's icons, then asks the grid to destroy its items.
    /// </summary>
    void OnDestory()
    {
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].ReleaseTeamItem();
        }
        m_selfGrid.DestoryItems();
    }

    /// <summary>
    /// Disabling runs the same cleanup as hiding the cell.
    /// </summary>
    void OnDisable()
    {
        OnCellHide();
    }

    /// <summary>
    /// Before opening, every card whose IsEnableInfoView is set is collapsed, so only the requested
    /// card is left open.
    /// </summary>
    public void EnableMaxTeamView(int nIndex, bool isEnable)
    {
        if (isEnable)
        {
            for (int i = 0; i < m_ListItem.Count; i++)
            {
                if (m_ListItem[i].IsEnableInfoView)
                {
                    EnableMaxTeamItemView(i, false);
                }
            }
        }
        EnableMaxTeamItemView(nIndex, isEnable);
    }

    /// <summary>
    /// Indexes past the list are ignored. The FSM event depends on open/close and side: opening a
    /// down card sends "Onclick_down_1", closing an up card sends "Onclick_up_2".
    /// </summary>
    public void EnableMaxTeamItemView(int nIndex, bool isEnable)
    {
        if (nIndex < m_ListItem.Count)
        {
            if(m_ListItem[nIndex].FSMAni != null)
            {
                string strAniName = null;
                if (isEnable)
                {
                    if (m_ListItem[nIndex].IsDownOpen)
                    {
                        strAniName = "Onclick_down_1";
                    }
                    else
                    {
                        strAniName = "Onclick_up_1";
                    }
                }
                else
                {
                    if (m_ListItem[nIndex].IsDownOpen)
                    {
                        strAniName = "Onclick_down_2";
                    }
                    else
                    {
                        strAniName = "Onclick_up_2";
                    }
                }

                m_ListItem[nIndex].FSMAni.SendEvent(strAniName);

                // The card in the same column of the other row gets the tween, forward when
                // opening and reversed when closing. Example with MaxPerLine 2: index 1 moves 3,
                // index 3 moves 1. A partner past the list end is skipped.
                int nPassiveMoveIndex = -1;
                if (nIndex < m_selfGrid.MaxPerLine)
                {
                    nPassiveMoveIndex = nIndex + m_selfGrid.MaxPerLine;
                }
                else
                {
                    nPassiveMoveIndex = nIndex - m_selfGrid.MaxPerLine;
                }

                if (nPassiveMoveIndex != -1)
                {
                    if (nPassiveMoveIndex < m_ListItem.Count)
                    {
                        m_ListItem[nPassiveMoveIndex].CallPassiveMoveAni(isEnable);
                    }
                }
                else
                {
                    Debug.LogError("CatWalkTeamUI_Unit EnableMaxTeamItemView,Error Index : " + nIndex + "  " + nPassiveMoveIndex);
                }
            }
            else
            {
                Debug.LogError("CatWalkTeamUI_Unit EnableMaxTeamItemView,m_ListItem[nIndex].FSMAni == null;");
            }
        }
    }

    #endregion

    #region Team item
    private List<CatWalkTeamUI_TeamItem> m_ListItem = new List<CatWalkTeamUI_TeamItem>();
    private int m_nUsePos = 0;

    /// <summary>
    /// A null list becomes an empty one. The placeholder is appended to the passed list itself.
    /// </summary>
    public void CreateTeamItems(List<uint> listTimeIDs, int nPage, int nMaxPage)
    {
        m_dicTime2Item = new Dictionary<uint, CatWalkTeamUI_TeamItem>();
        
        m_nUsePos = 0;

        if (listTimeIDs == null)
        {
            listTimeIDs = new List<uint>();
        }
        if (!CatWalkTeamData.HasTeam && listTimeIDs.Count < m_ItemList.ItemCount)
        {
            listTimeIDs.Add(uint.MaxValue);
        }
        // Rounds up: 6 items per page with MaxPerLine 2 gives 3 rows.
        m_nMaxRow = (m_ItemList.ItemCount + m_selfGrid.MaxPerLine - 1) / m_selfGrid.MaxPerLine;
        int nRow = 0;
        int nCol = 0;
        // Columns wrap at a fixed 2, and cards open down until the row counter reaches m_nMaxRow -
        // 1. With 3 rows, items 0-3 open down and items 4-5 open up. With 1 row, every card opens
        // down.
        bool isDownOpen = true;
        for (int i = 0; i < listTimeIDs.Count; i++)
        {
            CatWalkTeamUI_TeamItem item = GetEmptyItemNode();
            if (item != null)
            {
                item.gameObject.SetActive(true);
                // Example: page 2 with 6 items per page and i = 1 gives index 13.
                item.InitTeamItem(listTimeIDs[i], isDownOpen, this, nPage * m_ItemList.ItemCount + i);
                // Dictionary.Add throws on a repeated team ID.
                m_dicTime2Item.Add(listTimeIDs[i], item);
            }
            else
            {
                Debug.LogError("CatWalkTeamUI_Unit CreateTeamItems,");
            }

            nCol++;
            if (nCol >=2)
            {
                nCol = 0;
                nRow++;
                if (nRow == m_nMaxRow - 1)
                {
                    isDownOpen = false;
                }
            }
        }
        // Surplus pooled items are hidden before the parent grid is synced to this page and the
        // page count.
        FreeEmptyItemNode(listTimeIDs.Count);
        mParentGrid.SyncCell(nPage, nMaxPage);
    }

    /// <summary>
    /// Does nothing for IDs not on this page.
    /// </summary>
    public void RefreshTeamItem(uint nTimeID)
    {
        if(m_dicTime2Item.ContainsKey(nTimeID))
        {
            m_dicTime2Item[nTimeID].RefreshTeamItem();
        }
    }

    /// <summary>
    /// New instances are also added to the UISimpleGrid; reused ones already belong to it.
    /// </summary>
    private CatWalkTeamUI_TeamItem GetEmptyItemNode()
    {
        CatWalkTeamUI_TeamItem item = null;

        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject obj = GameObject.Instantiate(m_preItem.gameObject) as GameObject;
            if (obj != null)
            {
                obj.transform.localScale = Vector3.one;
                item = obj.GetComponent<CatWalkTeamUI_TeamItem>();
                m_ListItem.Add(item);
                m_selfGrid.AddItemToGrid(obj);
            }
        }
        else
        {
            item = m_ListItem[m_nUsePos];
        }

        m_nUsePos++;
        return item;
    }

    /// <summary>
    /// Hides items from nPos onward; the use counter resets to 0 in every case.
    /// </summary>
    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;

        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos;i < m_ListItem.Count; i++)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike FreeEmptyItemNode, this also releases each item's icons.
    /// </summary>
    public void HideAllItem()
    {
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].ReleaseTeamItem();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
    #endregion
}
