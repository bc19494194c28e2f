/*
 * Builds a paged dance group shop exchange list on an overlapped grid. Each
 * DanceGroup_ShopExchangeUnit is one page cell. Selecting or refreshing a cell turns on the list's
 * loading state and asks the DanceGroup_ShopExchangeWnd to search for it. InitExchanges then fills
 * the cell with DanceGroup_ShopExchangeItem entries from a reusable cache and reports the page
 * count to the grid. DanceGroup_ShopExchangeList owns the grid and the loading spinner with its
 * blocking collider, while each item shows one good and, when checked, swaps its info for an
 * exchange button.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using UnityEngine;
using PrideLor.Client.Logic.Player;

public class DanceGroup_ShopExchangeItem : DragpanelItem
{
    [SerializeField]
    GlobUI_GoodsItem m_ExchangeItem;
    [SerializeField]
    UISprite m_SpriteTag;
    [SerializeField]
    UICheckboxExtern m_CheckBox;
    [SerializeField]
    GameObject m_GoItemInfo;
    [SerializeField]
    GameObject m_GoBtnExchange;
    [SerializeField]
    GameObject m_GoAlreadyGet;
    [SerializeField]
    GameObject m_GoCountInfo;
    DanceGroup_ShopExchangeWnd m_Control;
    DanceGroupShopExchangeInfo m_ExchangeInfo;
    bool m_bAlreadyGet;

	/// <summary>
	/// Resets the item on hide so that a reused instance starts from the default state instead of
	/// its previous entry.
	/// </summary>
	public override void OnHideItem()
	{
		ClearExchangeItem();
	}
    public void InitExchaneItem(DanceGroupShopExchangeInfo itemInfo, DanceGroup_ShopExchangeWnd control)
    {
        m_Control = control;
        m_ExchangeInfo = itemInfo;
        m_bAlreadyGet = itemInfo.m_nAlreadyHave;

        // Ties the checkbox to the window's transform as its radio root; ClearExchangeItem
        // detaches it again.
        m_CheckBox.radioButtonRoot = control.transform;
        m_GoBtnExchange.SetActive(false);
        m_GoItemInfo.SetActive(true);
        // An entry with no item, or with item ID 0, leaves the goods icon unchanged.
        if (itemInfo.m_ExchangeItem != null && itemInfo.m_ExchangeItem.m_nItemID != 0)
        {
            m_ExchangeItem.gameObject.SetActive(true);
            m_ExchangeItem.InitGlobItem(itemInfo.m_ExchangeItem.m_nItemID, itemInfo.m_ExchangeItem.m_nCount, itemInfo.m_ExchangeItem.m_nMatune);
        }

        // Owned goods show the already-got mark instead of the count info. For other goods, the
        // tag sprite appears only when DanceGroupShopData.CheckCanExchange allows the exchange.
        if (itemInfo.m_nAlreadyHave)
        {
            m_GoAlreadyGet.SetActive(true);
            m_GoCountInfo.SetActive(false);
            m_SpriteTag.gameObject.SetActive(false);
        }
        else
        {
            m_GoAlreadyGet.SetActive(false);
            m_GoCountInfo.SetActive(true);
            bool bCanExchange = DanceGroupShopData.CheckCanExchange(itemInfo);
            m_SpriteTag.gameObject.SetActive(bCanExchange);
        }

    }

    void ClearExchangeItem()
    {
        m_bAlreadyGet = false;
        m_ExchangeInfo = null;

        m_ExchangeItem.gameObject.SetActive(false);
        m_CheckBox.radioButtonRoot = null;
        m_CheckBox.CheckedInstantly = false;
        m_GoItemInfo.SetActive(true);
        m_GoItemInfo.transform.localScale = Vector3.one;
        m_GoBtnExchange.SetActive(false);
        m_GoAlreadyGet.SetActive(false);
        m_GoCountInfo.SetActive(true);
        m_SpriteTag.gameObject.SetActive(false);
    }

    void OnClickExchangeBtn()
    {
        if (m_Control != null)
        {
            m_Control.RequestExchangeItem(m_ExchangeInfo);
        }
    }

    void OnClickItem()
    {
        if (m_Control != null)
        {
            m_Control.RequestPreviewEquip(m_ExchangeInfo.m_ExchangeItem.m_nItemID);
        }
    }

    void OnCheckItem(bool isCheck)
    {
        // Owned goods ignore checking, so their exchange button is not shown through this path.
        if (!m_bAlreadyGet)
        {
            if (isCheck)
            {
                // Scaling to 0.001 hides the info while keeping its object active; unchecking
                // restores full scale.
                m_GoItemInfo.transform.localScale = new Vector3(0.001f, 0.001f, 1);
            }
            else
            {
                m_GoItemInfo.transform.localScale = Vector3.one;
            }
            m_GoBtnExchange.SetActive(isCheck);
        }
    }
}

#region Dance_Group_Shop_Ex_List
public class DanceGroup_ShopExchangeList : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_OverLappedGrid;
    [SerializeField]
    UISprite m_SpriteLoading;
    [SerializeField]
    BoxCollider m_ColliderBlock;

    bool m_bHasInit = false;
    bool m_bIsLoading = false;
    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }

    /// <summary>
    /// Write-only property: true shows the spinner and activates the blocking collider, and false
    /// hides both.
    /// </summary>
    public bool Loading
    {
        set
        {
            m_bIsLoading = value;
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    /// <summary>
    /// The first call builds the grid at the given page; later calls ignore page and re-initialise
    /// the existing grid.
    /// </summary>
    public void ReinitList(int page)
    {
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_OverLappedGrid.InitGrid(page);
        }
        else
        {
            m_OverLappedGrid.ReInitGrid();
        }
    }

	public void ShowList()
	{
		m_OverLappedGrid.ShowGrid();
	}

    public void RefreshCurrent()
    {
        m_OverLappedGrid.ReInitGrid();
    }
}
#endregion

#region Dance_Group_Shop_Ex_Unit
public class DanceGroup_ShopExchangeUnit : UIOverlappedCell
{
    [SerializeField]
    UISimpleGrid m_SimpleGrid;
    [SerializeField]
    int m_nExchangeCount = 6;
    [SerializeField]
    GameObject m_GoExchangePrefab;
    [SerializeField]
    Vector3 m_VectShifting = Vector3.zero;
        
    public int ExchangePage
    {
        get { return mCellIndex; }
    }
    public int ExchangeCount
    {
        get { return m_nExchangeCount; }
    }

    int m_nShowCount;
    
    DanceGroup_ShopExchangeWnd m_ExchangeControl;
    DanceGroup_ShopExchangeList m_ExchangeList;
    DragpanelItemCache<DanceGroup_ShopExchangeItem> m_ItemCache;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index stays 0 until OnCellShow assigns the page. Select and refresh request data
        // only when the grid's index matches it.
        mCellIndex = 0;
        m_ExchangeControl = NGUITools.FindInParents<DanceGroup_ShopExchangeWnd>(gameObject);
        m_ExchangeList = NGUITools.FindInParents<DanceGroup_ShopExchangeList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            //display loading ;
            if (m_ExchangeList != null)
            {
                m_ExchangeList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        m_nShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            //display loading ;
            if (m_ExchangeList != null)
            {
                m_ExchangeList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_ExchangeList != null)
        {
            m_ExchangeList.Loading = false;
        }
    }

	public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;
        if (m_ExchangeControl != null)
        {
            // Drops its pending search so a late reply does not fill a hidden cell.
            m_ExchangeControl.DestorySearch(this);
        }
        HideAllExchange();
    }

    public void InitExchanges(int curPage, int totalCount, List<DanceGroupShopExchangeInfo> exchangeList)
    {
        if (m_ExchangeList != null)
        {
            m_ExchangeList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<DanceGroup_ShopExchangeItem>(m_GoExchangePrefab, m_SimpleGrid, m_VectShifting);
        }
        HideAllExchange();

        // Shows at most m_nExchangeCount entries: with a page size of 6, a list of 4 shows 4 and a
        // list of 9 shows 6.
        m_nShowCount = m_nExchangeCount > exchangeList.Count ? exchangeList.Count : m_nExchangeCount;
        for (int i = 0; i < m_nShowCount; ++i)
        {
            DanceGroup_ShopExchangeItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitExchaneItem(exchangeList[i], m_ExchangeControl);
            }
        }

        mCellIndex = curPage;
        // Rounds up: 13 goods at 6 per page give 13 / 6 + 1 = 3 pages, while 12 goods give exactly
        // 2.
        int pageCount = totalCount % m_nExchangeCount == 0 ? totalCount / m_nExchangeCount : totalCount / m_nExchangeCount + 1;
        
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, pageCount);
        }
    }

    void Awake()
    {
        // Keeps the page size at least 1, so the page-count division and modulo never use zero.
        if (m_nExchangeCount < 1)
        {
            m_nExchangeCount = 1;
        }
    }

    /// <summary>
    /// Removes this cell's pending search from the window when the cell is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (m_ExchangeControl != null)
        {
            m_ExchangeControl.DestorySearch(this);
        }
    }

    void RequestInit()
    {
        if (m_ExchangeControl != null)
        {
            m_ExchangeControl.RequestSearch(this);
        }
    }

    /// <summary>
    /// Resets the item cache; before the first InitExchanges there is no cache, so this does
    /// nothing.
    /// </summary>
    void HideAllExchange()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
#endregion
