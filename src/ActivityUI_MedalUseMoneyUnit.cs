/*
 * Acts as one cell of the overlapped grid and holds the reward item for the page it shows. The
 * grid drives it through the cell callbacks: OnCellShow stores the page index, and OnCellSelect
 * and OnCellRefresh hand the cell to the list. The list then calls back into
 * CreateMedalRewardItems to fill it. Items are pooled with a cursor that hands out nodes, and
 * FreeEmptyItemNode hides the rest, so a filled page shows at most one item.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
public class ActivityUI_MedalUseMoneyUnit : UIOverlappedCell
{
    [SerializeField]
    ActivityUI_MedalUseMoneyItem m_preItem;

    [SerializeField]
    UISimpleGrid m_selfGrid;
    
    ActivityUI_MedalUseMoney m_Control;
    ActivityUI_MedalUseMoneyList m_ItemList;
    
    int m_nUsePos;

    List<ActivityUI_MedalUseMoneyItem> m_ListItem = new List<ActivityUI_MedalUseMoneyItem>();

    /// <summary>
    /// The page is the cell index stored by OnCellShow; it is zero while the cell is hidden or just
    /// created.
    /// </summary>
    public int LibraryPage
    {
        get { return mCellIndex; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The nCellIndex argument is not stored here; the index arrives with OnCellShow.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<ActivityUI_MedalUseMoney>(gameObject);
        m_ItemList = NGUITools.FindInParents<ActivityUI_MedalUseMoneyList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Acts only when the grid's index matches the one stored at show time; a mismatch is
        // logged and nothing else happens.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("ActivityUI_MedalUseMoneyUnit OnCellSelect," + mCellIndex + " != " + nCellIndex);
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
            Debug.LogError("ActivityUI_MedalUseMoneyUnit OnCellRefresh," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        // Resetting the index and hiding every pooled item keeps a reused cell from showing stale
        // content.
        mCellIndex = 0;

        HideAllItems();
    }

    void OnDestory()
    {
        m_selfGrid.DestoryItems();
        m_ListItem.Clear();
    }

    void OnDisable()
    {
        // Deactivating the object hides the items the same way the grid's hide callback does.
        OnCellHide();
    }

    public void CreateMedalRewardItems(int nPage, CumulativeSpendForMedalRewardData mrd)
    {
        m_nUsePos = 0;
        ActivityUI_MedalUseMoneyItem tmp = GetEmptyItemNode();
        if (tmp != null)
        {
            // The page number is passed as the tier index, so page 0 is labelled as tier 1.
            tmp.InitMedalUseMoneyItem(mrd,nPage);
        }
        // Keep only the first item visible.
        FreeEmptyItemNode(1);
        // Reports this page and the control's MaxPage to the parent grid once the item is filled.
        mParentGrid.SyncCell(nPage, m_Control.MaxPage);
    }

    ActivityUI_MedalUseMoneyItem GetEmptyItemNode()
    {
        ActivityUI_MedalUseMoneyItem returnObj = null;
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject go = (GameObject)GameObject.Instantiate(m_preItem.gameObject);
            if (go != null)
            {
                go.transform.localScale = Vector3.one;
                returnObj = go.GetComponent<ActivityUI_MedalUseMoneyItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(go);
            }
            else
            {
                Debug.LogError("ActivityUI_MedalUseMoneyUnit GetEmptyItemNode, Instantiate return null object.");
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
            Debug.LogError("ActivityUI_MedalUseMoneyUnit GetEmptyItemNode, returnObj can not be null.");
        }
        m_nUsePos++;
        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllItems()
    {
        // Unlike FreeEmptyItemNode(0), this leaves the cursor unchanged.
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
