/*
 * Shows one page of lantern shop items inside an overlapped grid. When the cell is selected or
 * refreshed, it marks the shared list as loading and passes itself to the control's RequestSearch.
 * The public InitExchanges then fills the page: it returns the previous items to a pooled cache
 * and shows at most m_nExchangeCount entries. While the mall guide is active, it also attaches
 * guide steps to the first two items. Last, it syncs the page index and page count to the parent
 * grid. Hiding or destroying the cell calls DestorySearch on the control with this cell, and
 * hiding also clears the cache.
 */
using UnityEngine;
using PrideLor.Client.Network.Lantern;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
public class LanternShop_Unit : UIOverlappedCell
{
    [SerializeField]
    private int m_nExchangeCount = 6;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoExchangePrefab;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;
    
    /// <summary>
    /// Number of items placed on the current page. It is reset to 0 on refresh and on hide.
    /// </summary>
    private int m_nShowCount = 0;
    private LanternShop_Control m_ExchangeControl = null;
    private LanternShop_List m_ExchangeList = null;
    /// <summary>
    /// Built lazily by the first InitExchanges call and reused after that, so pooled items survive
    /// across pages.
    /// </summary>
    private DragpanelItemCache<LanternShop_Item> m_ItemCache = null;
    
    //标识是第几页
    public int ExchangePage
    {
        // Reads the grid cell index. It is 0 after create and hide, and is set by OnCellShow and
        // by InitExchanges.
        get { return mCellIndex; }
    }

    public int ExchangeCount
    {
        get { return m_nExchangeCount; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The real page index is not known yet. OnCellShow or InitExchanges assigns it later.
        mCellIndex = 0;
        m_ExchangeControl = NGUITools.FindInParents<LanternShop_Control>(gameObject);
        m_ExchangeList = NGUITools.FindInParents<LanternShop_List>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Acts only when OnCellShow already gave this cell the same index; a mismatch is only
        // logged.
        if (mCellIndex == nCellIndex)
        {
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
            // Showing the cell clears the loading flag that select and refresh set.
            m_ExchangeList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;
        if (m_ExchangeControl != null)
        {
            m_ExchangeControl.DestorySearch(this);
        }
        HideAllExchange();
    }

    //外部调用初始化Items
    public void InitExchanges(int curPage, int totalCount, List<LanternShopItemInfo> exchangeList)
    {
        LanternMallGuide guide = null;
        if(m_ExchangeControl != null)
        {
            // The guide comes from the control and may stay null, in which case no guide targets
            // are attached below.
            guide = m_ExchangeControl.CurLanternMallGuide;
        }
        if (m_ExchangeList != null)
        {
            m_ExchangeList.Loading = false;
        }
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternShop_Item>(m_GoExchangePrefab, m_SimpleGrid,m_VectShifting);
        }
        // Clears items left from an earlier page before the new ones are taken from the cache.
        HideAllExchange();
        // Takes the smaller of page size and list length. For example, a page size of 6 with 4
        // results shows 4, and 9 results shows 6.
        m_nShowCount = m_nExchangeCount > exchangeList.Count ? exchangeList.Count : m_nExchangeCount;
        bool bShowGuide = LanternData.IsLanternMallGuide;
        // The guide needs a first and a second item, so a page with fewer than two entries is only
        // logged.
        if (bShowGuide && m_nShowCount < 2)
        {
            Debug.LogError("LanternShop_Unit.InitExchanges m_nShowCount should larger than 2");
        }
        for (int i = 0; i < m_nShowCount; i++)
        {
            LanternShop_Item exchangeItem = m_ItemCache.OccupyItem();
            if (exchangeItem != null)
            {
                if (bShowGuide && guide != null)
                {
                    if (i == 0)
                    {
                        guide.AttachTransform(LanternMallGuideStep.FirstItem, exchangeItem.TransItem);
                        guide.AttachTransform(LanternMallGuideStep.Exchage, exchangeItem.TransBtnExchange);
                    }
                    else if(i == 1)
                    {
                        guide.AttachTransform(LanternMallGuideStep.SecondItem, exchangeItem.TransItem);
                    }
                }
                // Marks the first item of each grid row. With MaxPerLine 3, indices 0 and 3 are
                // first items.
                bool bFirstItem = (i % m_SimpleGrid.MaxPerLine) == 0 ? true : false;
                exchangeItem.InitExchaneItem(exchangeList[i], m_ExchangeControl, bFirstItem);
                exchangeItem.InitDragPanel(m_ExchangeControl.DockTL, m_ExchangeControl.DockBR);
            }
        }
        if(guide != null)
        {
            guide.RefreshItemGuide();
        }
            
        mCellIndex = curPage;
        // Ceiling division for the page count. A total of 13 with a page size of 6 gives 2
        // remainder 1, so 3 pages; a total of 12 gives exactly 2.
        int pages = (totalCount % m_nExchangeCount) == 0 ? (totalCount / m_nExchangeCount) : (totalCount / m_nExchangeCount + 1);
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, pages);
        }
    }
    
    private void Awake()
    {
        if (m_nExchangeCount < 1) m_nExchangeCount = 1;
    }

    private void OnDestroy()
    {
        if(m_ExchangeControl != null)
        {
            m_ExchangeControl.DestorySearch(this);
        }
    }

    private void RequestInit()
    {
        if (m_ExchangeControl != null)
        {
            // Hands this cell to the control's search; nothing happens when no control was found
            // in the parents.
            m_ExchangeControl.RequestSearch(this);
        }
    }

    private void HideAllExchange()
    {
        if(m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
