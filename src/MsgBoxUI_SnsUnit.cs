/*
 * One page cell of the overlapped SNS grid, holding a reusable pool of item objects. The grid sets
 * the cell's index on show and resets it on hide; select and refresh calls for the matching index
 * hand the cell to the parent list, which later calls CreateSnsItems with the page's IDs. That
 * method fills pooled items in order, hides the leftovers and syncs the grid to the page and page
 * count.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;

public class MsgBoxUI_SnsUnit : UIOverlappedCell
{
    [SerializeField]
    private MsgBoxUI_SnsItem                        m_preItem;
    [SerializeField]
    private UISimpleGrid                            m_selfGrid;

    private MsgBoxUI_SnsList                        m_ItemList;

    /// <summary>
    /// Cursor into m_ListItem for the next item to hand out; reset to zero at the start and end of
    /// each fill.
    /// </summary>
    private int                                     m_nUsePos;

    private List<MsgBoxUI_SnsItem>                  m_ListItem      = new List<MsgBoxUI_SnsItem>();
    private Dictionary<uint, MsgBoxUI_SnsItem>      m_DicID2Item    = new Dictionary<uint, MsgBoxUI_SnsItem>();


    public int CurPage
    {
        get
        {
            // The page number is the cell index, so it stays 0 until OnCellShow sets it.
            return this.mCellIndex;
        }
    }


    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        this.mParentGrid    = parent;
        this.mCellIndex     = 0;
        // The owning SNS list is looked up in the parents once, when the cell is created.
        m_ItemList          = NGUITools.FindInParents<MsgBoxUI_SnsList>(gameObject);
    }


    public override void OnCellSelect(int nCellIndex)
    {
        // A mismatched index only logs an error; the list is not changed.
        if (this.mCellIndex == nCellIndex)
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
        if (this.mCellIndex == nCellIndex)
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
        this.mCellIndex     = nCellIndex;
    }


    public override void OnCellHide()
    {
        this.mCellIndex = 0;
        HideAllItem();
    }

    private void OnDestory()
    {
        m_selfGrid.DestoryItems();
    }

    private void OnDisable()
    {
        // Disabling the object hides its items and resets its index just as a grid hide does.
        OnCellHide();
    }


    public void CreateSnsItems(List<uint> snsIDList, int nPage, int nMaxPage)
    {
        m_nUsePos = 0;
        m_DicID2Item.Clear();

        for (int i = 0; i < snsIDList.Count; i++)
        {
            PrideLor.Client.Logic.MsgBox.MsgSnsInfo snsInfo = PrideLor.Client.Logic.MsgBox.MsgBoxData.GetSnsInfo(snsIDList[i]);
            // An ID without info is logged and skipped and takes no pooled item.
            if (null != snsInfo)
            {
                MsgBoxUI_SnsItem tItem = GetEmptyItemNode();
                if (null != tItem)
                {
                    bool hasRead = MsgBoxData.isNewSns(snsIDList[i]);
                    tItem.InitSnsItem(snsInfo, hasRead);
                }
            }
            else
            {
                Debug.LogError("MsgBoxUI_SnsUnit CreateSnsItems, MsgSnsInfo can not be null. ID = " + snsIDList[i]);
            }
        }
        FreeEmptyItemNode(snsIDList.Count);
        mParentGrid.SyncCell(nPage, nMaxPage);
    }



    private MsgBoxUI_SnsItem GetEmptyItemNode()
    {
        MsgBoxUI_SnsItem returnObj = null;
        // The pool grows only when the cursor reaches its end: with 3 pooled items, a 5-ID page
        // reuses items 0 to 2 and clones the prefab for items 3 and 4, adding them to the grid.
        if(m_ListItem.Count <= m_nUsePos)
        {
            GameObject itemObj = (GameObject)GameObject.Instantiate(m_preItem.gameObject);
            if(null != itemObj)
            {
                itemObj.transform.localScale = Vector3.one;
                returnObj = itemObj.GetComponent<MsgBoxUI_SnsItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(itemObj);
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }
        if(null != returnObj)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MsgBoxUI_SnsUnit GetEmptyItemNode, returnObj can not be null.");
        }
        m_nUsePos ++;
        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        if(nPos >= m_ListItem.Count)
        {
            return;
        }
        // Hides pooled items from nPos to the end: with 5 pooled and nPos 3, items 3 and 4 are
        // hidden; items below nPos stay as they are.
        for(int i=nPos; i<m_ListItem.Count; i++)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllItem()
    {
        for(int i=0; i<m_ListItem.Count; i++)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

}
