/*
 * Represents one page cell of the overlapped grid, which shows up to m_AuctionItemCount auction
 * rows drawn from an item cache. Selecting or refreshing the cell turns on list loading and asks
 * MallSpecialUI_Auction to request the page held in mCellIndex. The reply comes back through
 * InitAuctions, which fills the rows, stores the page index, tells the grid the new page total and
 * ends loading. Hiding, disabling or destroying the cell unregisters it from the controller, so
 * late replies are dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Mall;

public class MallSpecialUI_AuctionUnit : UIOverlappedCell
{
    [SerializeField]
    UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    GameObject m_AuctionItemPrefab = null;
    [SerializeField]
    int m_AuctionItemCount = 2;
    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    int m_ShowCount;
    MallSpecialUI_Auction m_Control = null;
    MallSpecialUI_AuctionList m_AuctionList = null;
    private DragpanelItemCache<MallSpecialUI_AuctionItem> m_ItemCache = null;

    public int AuctionPage
    {
        get { return mCellIndex; }
    }

    public int AuctionItemCount
    {
        get { return m_AuctionItemCount; }
    }

    #region UIOverlappedCell

    public override void OnCellCreate( UIOverlappedGrid parent, int nCellIndex )
    {
        mParentGrid = parent;
        // The index starts at 0 whatever nCellIndex is; OnCellShow or InitAuctions sets the real
        // page.
        mCellIndex = 0;
        m_Control = NGUITools.FindInParents<MallSpecialUI_Auction>( this.gameObject );
        m_AuctionList = NGUITools.FindInParents<MallSpecialUI_AuctionList>( this.gameObject );
    }

    public override void OnCellSelect( int nCellIndex )
    {
        // Accepted only when the index matches the stored one; otherwise nothing is requested.
        if ( mCellIndex == nCellIndex )
        {
            if ( m_AuctionList != null )
                m_AuctionList.Loading = true;

            RequestInit();
        }
        else
        {
            Debug.LogError( "Overlapped cell select error!" );
        }
    }

    public override void OnCellRefresh( int nCellIndex )
    {
        m_ShowCount = 0;
        if ( mCellIndex == nCellIndex )
        {
            if ( m_AuctionList != null )
                m_AuctionList.Loading = true;

            RequestInit();
        }
        else
        {
            Debug.LogError( "Overlapped cell refresh error!" );
        }
    }

    public override void OnCellShow( int nCellIndex )
    {
        mCellIndex = nCellIndex;
        if ( m_AuctionList != null )
            m_AuctionList.Loading = false;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_ShowCount = 0;
        if ( m_Control != null )
        {
            m_Control.DestorySearch( this );
        }
        HideAllGBItem();
    }

    #endregion

    public void InitAuctions( int nCurPage, int nTotalCount, List<AuctionItem> gbList )
    {
        // 显示数量为当前列表数和最大ItemNum的较小值
        if ( m_ItemCache == null )
        {
            m_ItemCache = new DragpanelItemCache<MallSpecialUI_AuctionItem>( m_AuctionItemPrefab, m_SimpleGrid, m_Shifting );
        }

        HideAllGBItem();

        // Shows the smaller of the result size and the cell's capacity: 3 results with a capacity
        // of 2 give 2 rows, and 1 result gives 1 row.
        m_ShowCount = m_AuctionItemCount > gbList.Count ? gbList.Count : m_AuctionItemCount;

        // 加载当前页GB列表
        for ( int i = 0; i < m_ShowCount; ++i )
        {
            MallSpecialUI_AuctionItem item = m_ItemCache.OccupyItem();
            if ( item != null )
            {
                item.UpdateItem( gbList[i], m_Control );
            }
        }

        mCellIndex = nCurPage;
        // Rounds up, so 5 items at 2 per page give 3 pages; a page at or past the end is clamped
        // to the last one, so page 3 becomes 2, while page 0 is never changed.
        int nTotalPage = nTotalCount % m_AuctionItemCount == 0 ? nTotalCount / m_AuctionItemCount : nTotalCount / m_AuctionItemCount + 1;

        if ( nCurPage > 0 && nCurPage >= nTotalPage )
        {
            nCurPage = Mathf.Max( nTotalPage - 1, 0 );
        }
        if ( mParentGrid != null )
        {
            // 通知重新计算总页数
            mParentGrid.SyncCell( nCurPage, nTotalPage );
        }

        if ( m_AuctionList != null )
            m_AuctionList.Loading = false;
    }

    #region MonoBehaviour

    void Awake()
    {
        // Clamping to at least 1 keeps the page divisions here and in the controller's InitList
        // from dividing by zero.
        if ( m_AuctionItemCount < 1 )
        {
            m_AuctionItemCount = 1;
        }
    }

    /// <summary>
    /// A disabled cell runs the same cleanup as a hidden one, including unregistering from the
    /// controller.
    /// </summary>
    void OnDisable()
    {
        OnCellHide();
    }

    void OnDestroy()
    {
        if ( m_Control != null )
        {
            m_Control.DestorySearch( this );
        }
    }

    void RequestInit()
    {
        if ( m_Control != null )
        {
            m_Control.RequestSearch( this );
        }
    }

    void HideAllGBItem()
    {
        if ( m_ItemCache != null )
        {
            m_ItemCache.ResetCache();
        }
    }

    #endregion
}
