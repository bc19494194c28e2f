/*
 * A grid cell that shows one page of exchange items, reusing a pool of instantiated item objects
 * across pages. The cell's index is its page number; it is set when the cell is shown and reset to
 * 0 when hidden. Select and refresh events for the matching index hand the cell to
 * MedalUI_ExchangeList, which loads that page and calls back CreateMedalExchangeItems. Filling
 * takes items from the pool front to back via the m_nUsePos cursor, then hides whatever the page
 * did not use.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Medal;

public class MedalUI_ExchangeUnit : UIOverlappedCell
{
    [SerializeField]
    private MedalUI_ExchangeItem m_preItem;
    [SerializeField]
    private UISimpleGrid m_selfGrid;

    private MedalUI_Exchange m_Control;
    private MedalUI_ExchangeList m_ItemList;
    /// <summary>
    /// Cursor into m_ListItem for the next item to hand out; reset to 0 before each fill and by
    /// FreeEmptyItemNode.
    /// </summary>
    private int m_nUsePos = 0;

    /// <summary>
    /// Pool of items cloned from m_preItem; it only grows, and unused entries are hidden rather
    /// than destroyed.
    /// </summary>
    private List<MedalUI_ExchangeItem> m_ListItem = new List<MedalUI_ExchangeItem>();
    /// <summary>
    /// 获取当前Prefab的页码
    /// </summary>
    public int LibraryPage
    {
        get { return mCellIndex; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 and takes its real value in OnCellShow.
        mCellIndex = 0;

        m_Control = NGUITools.FindInParents<MedalUI_Exchange>(gameObject);
        m_ItemList = NGUITools.FindInParents<MedalUI_ExchangeList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Events for a different index are only logged, leaving the list's current cell unchanged.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("Medal_LibraryUnit OnCellSelect," + mCellIndex + " != " + nCellIndex);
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
            Debug.LogError("Pet_LibraryUnit OnCellRefresh," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        HideAllItems();
    }

    void OnDestory()
    {
        m_selfGrid.DestoryItems();
        m_ListItem.Clear();
    }
    /// <summary>
    ///  当组件禁用时调用
    /// </summary>
    void OnDisable()
    {
        // Disabling the object runs the same hide, so its items are freed and hidden and the page
        // index falls back to 0.
        OnCellHide();
    }
    /// <summary>
    /// 创建勋章兑换列表
    /// </summary>
    /// <param name="nPage"></param>
    /// <param name="listKeys"></param>
    public void CreateMedalExchangeItems(int nPage, List<int> listKeys)
    {
        m_nUsePos = 0;
        // Example: with 6 pooled items and 4 keys, items 0 to 3 are reused and filled, and the
        // call below hides items 4 and 5.
        for (int i = 0; i < listKeys.Count; ++i)
        {
            MedalUI_ExchangeItem returnObj = GetEmptyItemNode();
            if (null != returnObj)
            {
                returnObj.InitExchangeItem(listKeys[i]);
            }
        }
        //刷新隐藏不使用的部分
        FreeEmptyItemNode(listKeys.Count);
        // Tells the parent grid which page this cell shows and how many pages exist.
        mParentGrid.SyncCell(nPage, m_Control.MaxPage);
    }
    /// <summary>
    /// 获取闲置Item节点
    /// </summary>
    /// <returns></returns>
    private MedalUI_ExchangeItem GetEmptyItemNode()
    {
        MedalUI_ExchangeItem returnObj = null;

        // The cursor has reached the pool's end, so a new item is cloned, reset to unit scale and
        // added to both the pool and the layout grid.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject goIcon = (GameObject)(GameObject.Instantiate(m_preItem.gameObject));
            if (null != goIcon)
            {
                goIcon.transform.localScale = Vector3.one;
                returnObj = goIcon.GetComponent<MedalUI_ExchangeItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(goIcon);
            }
            else
            {
                Debug.LogError("MedalUI_ExchangeUnit GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }
        if (null != returnObj)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError ("MedalUI_ExchangeUnit GetEmptyItemNode, returnObj can not be null.");
        }
        m_nUsePos ++;
        return returnObj;
    }
    /// <summary>
    /// 释放空闲资源
    /// </summary>
    /// <param name="nPos"></param>
    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        // The cursor is reset even when nothing is hidden; a position at or past the pool's size
        // hides nothing.
        if (nPos >= m_ListItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListItem.Count; i++)
        {
            // Each item from nPos on frees its icon and is hidden but stays in the pool for the
            // next fill.
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 隐藏所有节点
    /// </summary>
    public void HideAllItems()
    {
        for (int i = 0; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
