/*
 * Drives the auction tab of the special mall: it keeps the paging and search state, turns page
 * requests from list cells into server requests through m_Control, and fills the requesting cell
 * when a page or search reply arrives. A cell registers itself as m_RequestUnit through
 * RequestSearch, and ShowAuctionPage and ShowAuctionSearchPage fill the list only while that cell
 * is still registered. InitList waits until InitAuction has set m_ListInit before it fills
 * anything. Buying runs RequestBuyItem, then a yes/no box, then DoBuyItem, which checks the
 * player's Pt balance before sending the bid. Update redraws the shared auction countdown and
 * closes the page input once it loses focus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;

public class MallSpecialUI_Auction : NetMonoBehaviour
{
    [SerializeField]
    MallSpecialUI_Control m_Control = null;
    [SerializeField]
    MallSpecialUI_Search m_Search = null;
    [SerializeField]
    MallSpecialUI_AuctionList m_AuctionList = null;
    [SerializeField]
    Glob_HelpCtrl m_HelpCtrl = null;
    [SerializeField]
    UILabel m_Title = null;
    [SerializeField]
    UILabel m_CountDown = null;
    [SerializeField]
    UILabel m_Page = null;
    [SerializeField]
    UIInput m_InputPage = null;
    [SerializeField]
    UIImageButton m_SearchBtn = null;
    [SerializeField]
    UIImageButton m_CancelSearchBtn = null;
    [SerializeField]
    UILabel m_MCount = null;

    /// <summary>
    /// Set by CheckCountDown only while the auction is coming soon or on sale; Update then redraws
    /// the countdown every frame until SetCountDownTime sees the time run out.
    /// </summary>
    bool m_NeedCountDown = false;
    /// <summary>
    /// True from OnStartInput until OnFinishInput; Update uses it to catch the page field losing
    /// focus without a finish event.
    /// </summary>
    bool m_IsInput = false;
    GameTime mGT = new GameTime();
    /// <summary>
    /// Page count handed to the grid by InitAuction, which resets it to 2 on every call.
    /// </summary>
    int m_PageCount = 2;
    /// <summary>
    /// Item count per page, taken from the last cell that asked for a page; it stays 0 until a cell
    /// has asked, so callers fall back to 1.
    /// </summary>
    int m_PerPageCount = 0;
    /// <summary>
    /// Page total computed in InitList; OnFinishInput clamps typed page numbers to it.
    /// </summary>
    int m_TotlePage = 0;
    bool m_ListInit = false;
    /// <summary>
    /// The cell whose page request is outstanding; DestorySearch clears it when that cell hides or
    /// is destroyed, so a late reply is not drawn into it.
    /// </summary>
    MallSpecialUI_AuctionUnit m_RequestUnit = null;
    /// <summary>
    /// Search mode and keywords are sent with every page request, so paging and Go To stay inside
    /// the search results.
    /// </summary>
    bool m_IsSearching = false;
    string m_SearchKeywords = string.Empty;

    /// <summary>
    /// Resets the tab to non-search mode and builds or rebuilds the grid; m_ListInit is set last,
    /// which releases any InitList coroutine waiting for the grid.
    /// </summary>
    public void InitAuction()
    {
        SetMoney();
        CheckCountDown( false );
        m_IsSearching = false;
        m_SearchKeywords = string.Empty;
        m_SearchBtn.gameObject.SetActive( true );
        m_CancelSearchBtn.gameObject.SetActive( false );
        m_PageCount = 2;
        m_AuctionList.ReinitList( m_PageCount );
        m_ListInit = true;
    }

    public void SetMoney()
    {
        PlayerBase  player = CommonLogicData.MainPlayer;
        if ( player != null )
        {
            m_MCount.text = player.RoleAttr.Pt.ToString();
        }
    }

    /// <summary>
    /// Re-requests the current cell's page, but only after the grid has been built; the coming-soon
    /// countdown calls this when it reaches zero.
    /// </summary>
    public void RequestAuctionCurPage()
    {
        if ( m_AuctionList.HasInit )
        {
            m_AuctionList.RefreshCurrent();
        }
    }

    /// <summary>
    /// Only the cell that is currently registered can clear the registration; calls from any other
    /// cell are ignored.
    /// </summary>
    public void DestorySearch( MallSpecialUI_AuctionUnit aUnit )
    {
        if ( m_RequestUnit == aUnit )
        {
            m_RequestUnit = null;
        }
    }

    /// <summary>
    /// Called by a cell when it is selected or refreshed; the cell's index becomes the page number
    /// sent to the server, together with the current search mode and keywords.
    /// </summary>
    public void RequestSearch( MallSpecialUI_AuctionUnit aUnit )
    {
        m_RequestUnit = aUnit;
        m_PerPageCount = aUnit.AuctionItemCount;
        m_Control.RequestAuctionPage( m_IsSearching, m_SearchKeywords, aUnit.AuctionPage, aUnit.AuctionItemCount );
    }

    /// <summary>
    /// Starts a keyword search at page 0; the page size falls back to 1 if no cell has reported its
    /// size yet.
    /// </summary>
    public void RequestSearchItem( string keywords )
    {
        int count = m_PerPageCount > 0 ? m_PerPageCount : 1;
        m_Control.RequestAuctionPage( true, keywords, 0, count );
    }

    /// <summary>
    /// Builds the confirmation text and packs index, item and price into a MallSpecialBuyInfo,
    /// which the yes/no box passes back to DoBuyItem on confirm; count and matune are used only for
    /// the displayed name.
    /// </summary>
    public void RequestBuyItem( ushort index, uint itemid, ushort count, int matune, uint price )
    {
        string itemname = ItemDataMgr.GetItemNameAndCount(itemid, count, matune);
        string currency = SystemTips.GetTipsContent( "SpecialMall_M" );
        string content = SystemTips.GetTipsContent( "SpecialMall_ConfirmBid", string.Empty, itemname, price.ToString(), currency );
        MallSpecialBuyInfo buyInfo = new MallSpecialBuyInfo();
        buyInfo.m_Index = index;
        buyInfo.m_ItemID = itemid;
        buyInfo.m_Price = price;
        TipsBoxMgr.ShowYesNoTipsBox( content, DoBuyItem, buyInfo, null, null );
    }

    void Start()
    {
        // The reply handler only refreshes the title and the rule text from MallSpecialData; item
        // rows arrive through ShowAuctionPage.
        NetObserver.AddNetMsgProcessor( GameMsgType.MSG_S2C_RequestAuctionListRes, new NetMsgProcessor( OnRefreshAuctionState ) );
    }

    void OnRefreshAuctionState( GameMsgBase msg )
    {
        m_Title.text = MallSpecialData.m_AuctionTitle;
        m_HelpCtrl.SetHelp( null, MallSpecialData.m_AuctionRule );
    }

    /// <summary>
    /// Example: with a Pt balance of 500, a bid of 480 or 500 is sent, while a bid of 520 only
    /// triggers QueryWhetherNeedCharge and nothing is sent.
    /// </summary>
    void DoBuyItem( object ob )
    {
        if ( ob != null )
        {
            MallSpecialBuyInfo buyInfo = (MallSpecialBuyInfo)ob;
            PlayerBase player = CommonLogicData.MainPlayer;
            if ( player != null )
            {
                uint currency = player.RoleAttr.Pt;
                uint price = buyInfo.m_Price;
                if ( currency >= price )
                {
                    DoBuy( buyInfo.m_Index, buyInfo.m_ItemID, buyInfo.m_Price );
                }
                else
                {
                    m_Control.QueryWhetherNeedCharge();
                }
            }
            else
            {
                Debug.LogError( "MallSpecialUI_Auction DoBuyItem, NewPlayer can not be null." );
            }
        }
    }

    void DoBuy( ushort index, uint itemid, uint price )
    {
        m_Control.RequestAuctionBuyItem( index, itemid, price );
        // Called after the request is sent; it pairs with the StartBid calls made by the item rows
        // while the bid was being entered.
        MallSpecialData.FinishBid();
    }

    /// <summary>
    /// A normal page reply always leaves search mode and restores the search button; the list is
    /// filled only if a cell is still waiting.
    /// </summary>
    public void ShowAuctionPage( ushort page, ushort totle, List<AuctionItem> itemList )
    {
        m_IsSearching = false;
        m_SearchKeywords = string.Empty;
        m_SearchBtn.gameObject.SetActive( true );
        m_CancelSearchBtn.gameObject.SetActive( false );
        if ( m_RequestUnit != null )
        {
            StartCoroutine( InitList( page, totle, itemList ) );
        }
    }

    /// <summary>
    /// An empty result leaves the current mode and list untouched and only shows a notice; a
    /// non-empty result closes the search panel and swaps in the cancel button.
    /// </summary>
    public void ShowAuctionSearchPage( string keywords, ushort page, ushort totle, List<AuctionItem> itemList )
    {
        if ( itemList.Count > 0 )
        {
            m_Search.gameObject.SetActive( false );
            m_IsSearching = true;
            m_SearchKeywords = keywords;
            m_SearchBtn.gameObject.SetActive( false );
            m_CancelSearchBtn.gameObject.SetActive( true );
            if ( m_RequestUnit != null )
            {
                StartCoroutine( InitList( page, totle, itemList ) );
            }
        }
        else
        {
            string content = SystemTips.GetTipsContent( "SpecialMall_SearchNull" );
            TipsBoxMgr.ShowOKTipsBox( content, null );
        }
    }

    IEnumerator InitList( ushort page, ushort totle, List<AuctionItem> itemList )
    {
        // Waits one frame at a time until InitAuction has run, because the reply can arrive before
        // the grid exists.
        while ( !m_ListInit )
        {
            yield return null;
        }

        m_RequestUnit.InitAuctions( page, totle, itemList );
        int totalCount = totle;
        int curPageCount = m_RequestUnit.AuctionItemCount;
        // Rounds up: 7 items at 2 per page gives 3 + 1 = 4 pages, and 6 items gives 3.
        // curPageCount is at least 1 because the cell's Awake clamps it.
        m_TotlePage = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
        // An empty result still reads as page 1 of 1.
        if ( m_TotlePage == 0 )
        {
            m_TotlePage++;
        }
        // Server pages are zero-based; a page past the end is shown as the last one, so page 5
        // with 4 pages in total reads "4 / 4".
        if ( page + 1 > m_TotlePage )
        {
            page = (ushort)(m_TotlePage - 1);
        }
        m_Page.text = SystemTips.GetTipsContent( "Lobby_Page", string.Empty, (page + 1).ToString(), m_TotlePage.ToString() );
        m_InputPage.text = string.Empty;

        // The countdown starts only here, after the first list fill; InitAuction calls
        // CheckCountDown with false.
        CheckCountDown( true );
    }

    void OnClickSearchBtn()
    {
        m_Search.gameObject.SetActive( true );
        m_Search.InitSearch( MallSpecialSearchType.Auction );
    }

    void OnClickCancelSearchBtn()
    {
        // Requests page 0 outside search; the reply goes through ShowAuctionPage, which restores
        // the search button.
        int count = m_PerPageCount > 0 ? m_PerPageCount : 1;
        m_Control.RequestAuctionPage( false, string.Empty, 0, count );
    }

    void OnClickRefreshBtn()
    {
        if ( m_AuctionList.HasInit )
        {
            m_AuctionList.RefreshCurrent();
        }
    }

    void OnClickRuleBtn()
    {
        m_HelpCtrl.Show();
    }

    void OnClickMailBtn()
    {
        UIMgr.ShowUISync( UIFlag.ui_mail, null );
    }

    /// <summary>
    /// The typed number is one-based, and subtracting 1 turns it into the server's zero-based page
    /// index; the current search mode and keywords are kept.
    /// </summary>
    void OnClickGoToBtn()
    {
        if ( !string.IsNullOrEmpty( m_InputPage.text ) )
        {
            int page = 0;
            try
            {
                page = System.Convert.ToInt32( m_InputPage.text );
            }
            catch ( System.FormatException e )
            {
                Debug.LogWarning( "Pleas input number! " + e.ToString() );
            }
            catch ( System.Exception e )
            {
                Debug.LogWarning( e.ToString() );
            }
            int count = m_PerPageCount > 0 ? m_PerPageCount : 1;
            m_Control.RequestAuctionPage( m_IsSearching, m_SearchKeywords, page - 1, count );
            m_InputPage.text = string.Empty;
        }
    }

    void OnStartInput()
    {
        m_IsInput = true;
    }

    /// <summary>
    /// Clamps the typed page to 1..m_TotlePage, for example 9 becomes 4 when there are 4 pages and
    /// 0 becomes 1; text that is not a number is cleared.
    /// </summary>
    void OnFinishInput()
    {
        m_IsInput = false;
        int page = 0;
        bool ret = int.TryParse( m_InputPage.text, out page );
        if ( !ret )
        {
            m_InputPage.text = string.Empty;
        }
        else
        {
            if ( page < 1 )
            {
                page = 1;
            }
            else if ( page > m_TotlePage )
            {
                page = m_TotlePage > 0 ? m_TotlePage : 1;
            }
            m_InputPage.text = page.ToString();
        }
    }

    /// <summary>
    /// While coming soon or on sale, the flag simply follows startCountDown; a finished auction or
    /// any other state shows fixed text instead of a timer.
    /// </summary>
    void CheckCountDown( bool startCountDown )
    {
        if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateComingSoon )
        {
            m_NeedCountDown = startCountDown;
        }
        else if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateOnSale )
        {
            m_NeedCountDown = startCountDown;
        }
        else if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateFinish )
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent( "SpecialMall_AuctionFinish" );
        }
        else
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent( "SpecialMall_AuctionNotOpen" );
        }
    }

    /// <summary>
    /// times is the remaining seconds read from MallSpecialData.m_AuctionCD on each frame, not
    /// counted down here. The day/hour/minute format is used with a day or more left, otherwise
    /// hour/minute/second.
    /// </summary>
    void SetCountDownTime( float times )
    {
        if ( times > 0 )
        {
            mGT.UpdateTime( times );
            if ( mGT.Day > 0 )
            {
                if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateComingSoon )
                {
                    m_CountDown.text = SystemTips.GetTipsContent( "SpecialMall_AuctionComingSoonCD_1", string.Empty, mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString() );
                }
                else if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateOnSale )
                {
                    m_CountDown.text = SystemTips.GetTipsContent( "SpecialMall_AuctionOnSaleCD_1", string.Empty, mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString() );
                }
            }
            else
            {
                if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateComingSoon )
                {
                    m_CountDown.text = SystemTips.GetTipsContent( "SpecialMall_AuctionComingSoonCD_2", string.Empty, mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString() );
                }
                else if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateOnSale )
                {
                    m_CountDown.text = SystemTips.GetTipsContent( "SpecialMall_AuctionOnSaleCD_2", string.Empty, mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString() );
                }
            }
        }
        else
        {
            // At zero the timer stops; in the coming-soon state the current page is requested
            // again.
            m_NeedCountDown = false;
            if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateComingSoon )
            {
                RequestAuctionCurPage();
            }
        }
    }

    void Update()
    {
        if ( m_NeedCountDown )
        {
            SetCountDownTime( MallSpecialData.m_AuctionCD );
        }
        // Catches the page field losing focus without a finish event, so the typed page is still
        // clamped.
        if ( m_IsInput && !m_InputPage.selected )
        {
            OnFinishInput();
        }
    }
}
