/*
 * One page cell of the library grid, holding a small grid of reusable item objects. The overlapped
 * grid assigns the page index in OnCellShow, then calls OnCellSelect or OnCellRefresh, which hand
 * this cell to MedalUI_LibraryList. The list later passes the page's entries to
 * CreateMedalLibraryItems. Items are pooled: m_nUsePos counts how many have been handed out during
 * the current fill, new ones are instantiated only when the pool runs out, and hiding frees their
 * icons and deactivates them. After filling, the cell reports its page and the total page count
 * back to the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Medal;

public class MedalUI_LibraryUnit : UIOverlappedCell
{
    [SerializeField] private MedalUI_LibraryItem m_preItem;
    [SerializeField] private UISimpleGrid m_selfGrid;

    private MedalUI_Library m_Control;
    private MedalUI_LibraryList m_ItemList;

    /// <summary>
    /// The number of pooled items handed out since the last fill or free. Items at this index and
    /// beyond are free for reuse.
    /// </summary>
    private int m_nUsePos = 0;
    private List<MedalUI_LibraryItem> m_ListItem = new List<MedalUI_LibraryItem>();

    public int LibraryPage
    {
        // The page index equals the cell index assigned by the grid, and it is 0 while the cell is
        // hidden.
        get { return mCellIndex; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The incoming index is not used; the page stays 0 until OnCellShow assigns the real one.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<MedalUI_Library>(gameObject);
        m_ItemList = NGUITools.FindInParents<MedalUI_LibraryList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A mismatched index only logs an error, and the list is not asked to load anything.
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
        // The page resets to 0, and every item has its icon freed and is hidden until the next
        // fill.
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
        // Disabling the cell has the same effect as the grid hiding it.
        OnCellHide();
    }

    public void CreateMedalLibraryItems(int nPage, List<MedalLibraryInfo> listInfos)
    {
        // Everything is hidden before the fill, so a previous page with more entries leaves no
        // stale items visible. The counter restarts so the pool is reused from its first item.
        HideAllItems();
        m_nUsePos = 0;
        for (int i = 0; i < listInfos.Count; i++)
        {
            MedalInfo medalInfo = PrideLor.Client.Logic.Medal.MedalData.GetMedalInfo(listInfos[i].m_nMedalId);
            // An entry without details is skipped and uses no item. For example, 10 entries with
            // one missing fill 9 items.
            if (medalInfo != null)
            {
                MedalUI_LibraryItem itemLibraryNotExchange = GetEmptyItemNode();
                if (itemLibraryNotExchange != null)
                {
                    itemLibraryNotExchange.InitLibraryItem(medalInfo);
                }
            }
            else
            {
                Debug.LogError("Medal_LibraryUnit CreateMedalLibraryItems ,MedalInfo can not be null. ID = " +
                                        listInfos[i].m_nMedalId);
            }
        }

        // The grid learns which page this cell now shows and the total page count computed by
        // MedalUI_Library.
        mParentGrid.SyncCell(nPage, m_Control.MaxPage);
    }

    private MedalUI_LibraryItem GetEmptyItemNode()
    {
        MedalUI_LibraryItem returnObj = null;
        // A new item is instantiated only when the pool is used up. For example, with 3 pooled
        // items and m_nUsePos 3, a fourth is created; with m_nUsePos 1, item 1 is reused.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject objInstance = (GameObject)Instantiate(m_preItem.gameObject);
            if (objInstance != null)
            {
                objInstance.transform.localScale = Vector3.one;
                returnObj = objInstance.GetComponent<MedalUI_LibraryItem>();
                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(objInstance);
            }
            else
            {
                Debug.LogError("MedalUI_LibraryUnit GetEmptyItemNode, Instantiate return null object.");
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
            Debug.LogError("MedalUI_LibraryUnit GetEmptyItemNode, returnObj can not be null.");
        }

        // The counter advances even when no item could be returned.
        ++m_nUsePos;
        return returnObj;
    }

    /// <summary>
    /// Frees and hides items from nPos to the end, and the counter always resets to 0. An nPos at
    /// or past the pool size changes nothing else.
    /// </summary>
    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    public void HideAllItems()
    {
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
