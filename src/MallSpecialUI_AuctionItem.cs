/*
 * Shows one auction row: the item, its current price and buyer, a per-item countdown, and controls
 * for building a bid with the markup button or a typed price. UpdateItem fills the row from an
 * AuctionItem and the owning MallSpecialUI_Auction. Bidding is enabled only while the auction is
 * on sale, the item is not abortive, time remains and the item is not already bought. The bid
 * being entered is mirrored into MallSpecialData through StartBid, so a redraw of the same item
 * index restores it. The buy button hands the bid to the owner's RequestBuyItem for confirmation,
 * and the countdown runs locally from the server value.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Data.Tips;

public class MallSpecialUI_AuctionItem : DragpanelItem
{
    [SerializeField]
    GlobUI_GoodsItem m_Item = null;
    [SerializeField]
    UILabel m_CurPrice = null;
    [SerializeField]
    UILabel m_CurBuyer = null;
    [SerializeField]
    UILabel m_CDTime = null;
    [SerializeField]
    UILabel m_Markup = null;
    [SerializeField]
    UIInput m_MyPrice = null;
    [SerializeField]
    BoxCollider m_InputColl = null;
    [SerializeField]
    UISprite m_PayType = null;
    [SerializeField]
    GameObject m_Abortive = null;
    [SerializeField]
    UIImageButton m_MarkupBtn = null;
    [SerializeField]
    UIImageButton m_PriceBtn = null;

    bool m_NeedCountDown = false;
    /// <summary>
    /// Seconds left for this item, taken from the server in UpdateItem and reduced by
    /// Time.deltaTime on each frame.
    /// </summary>
    float m_CurCDTime = 0;
    bool m_IsInput = false;
    /// <summary>
    /// 0 means no bid has been entered; OnClickAddBtn then starts from the current price.
    /// </summary>
    uint m_MyBidPrice = 0;
    uint m_MarkupPrice = 0;
    AuctionItem m_ItemInfo = null;
    MallSpecialUI_Auction m_Control = null;
    GameTime mGT = new GameTime();

    /// <summary>
    /// Called when the cache hides the row; clearing m_ItemInfo and m_Control makes later clicks do
    /// nothing.
    /// </summary>
    public override void OnHideItem()
    {
        ClearItem();
    }

    /// <summary>
    /// A null itemInfo leaves the row unchanged.
    /// </summary>
    public void UpdateItem( AuctionItem itemInfo, MallSpecialUI_Auction control )
    {
        if ( itemInfo != null )
        {
            m_Item.InitGlobItem( itemInfo.m_Item.m_nItemID, itemInfo.m_Item.m_nCount, itemInfo.m_Item.m_nMatune );
            m_CurPrice.text = itemInfo.m_CurPrice.ToString();
            m_CurBuyer.text = itemInfo.m_CurBuyerName.ToString();
            m_MarkupPrice = itemInfo.m_PriceMarkup;
            m_Markup.text = "+ " + itemInfo.m_PriceMarkup.ToString();
            // Runs after the price text is set, because it measures that text.
            SetSpritePos( m_PayType, m_CurPrice );
            if ( MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateOnSale && !itemInfo.m_IsAbortive )
            {
                // Restores the typed bid only when the recorded index matches this item, so the
                // list's 30-second refresh does not wipe a bid being entered.
                if ( MallSpecialData.m_TempAuctionStartBid && MallSpecialData.m_TempAuctionIndex == itemInfo.m_Index )
                {
                    m_MyBidPrice = MallSpecialData.m_TempAuctionBidPrice;
                    m_MyPrice.text = m_MyBidPrice.ToString();
                }
                else
                {
                    m_MyBidPrice = 0;
                    m_MyPrice.text = string.Empty;
                }
                m_CurCDTime = itemInfo.m_CountDown;
                m_NeedCountDown = true;
                // A server countdown of 0 disables input and buttons even while on sale.
                m_InputColl.enabled = m_CurCDTime > 0 ? true : false;
                m_MarkupBtn.isEnabled = m_CurCDTime > 0 ? true : false;
                m_PriceBtn.isEnabled = m_CurCDTime > 0 ? true : false;
                m_Abortive.gameObject.SetActive( false );
            }
            else
            {
                m_MyBidPrice = 0;
                m_MyPrice.text = string.Empty;
                m_CurCDTime = 0;
                m_NeedCountDown = false;
                m_InputColl.enabled = false;
                m_MarkupBtn.isEnabled = false;
                m_PriceBtn.isEnabled = false;
                m_Abortive.gameObject.SetActive( itemInfo.m_IsAbortive );
            }
            // An already bought item overrides the branches above: everything is disabled and the
            // markup label shows the owned text.
            if ( itemInfo.m_AlreadyBuy )
            {
                m_InputColl.enabled = false;
                m_MarkupBtn.isEnabled = false;
                m_PriceBtn.isEnabled = false;
                m_Markup.text = SystemTips.GetTipsContent( "SpecialMall_AuctionAlreadyHave" );
            }
            m_ItemInfo = itemInfo;
            m_Control = control;
        }
    }

    public void ClearItem()
    {
        m_CurPrice.text = string.Empty;
        m_CurBuyer.text = string.Empty;
        m_CDTime.text = string.Empty;
        m_Markup.text = string.Empty;
        m_MyPrice.text = string.Empty;
        m_Abortive.gameObject.SetActive( false );
        m_ItemInfo = null;
        m_Control = null;
    }

    /// <summary>
    /// Checks run in order: already bought shows one notice, and already bid or being the top buyer
    /// shows another, both ending the bid. Otherwise the bid must be strictly above the current
    /// price: with a current price of 100, a bid of 100 is too low and 110 goes to confirmation.
    /// </summary>
    void OnClickBuyBtn()
    {
        if ( m_Control != null && m_ItemInfo != null )
        {
            if ( m_ItemInfo.m_AlreadyBuy || m_ItemInfo.m_AlreadyBid || CommonLogicData.IsMainPlayer( m_ItemInfo.m_CurBuyerID ) )
            {
                if ( m_ItemInfo.m_AlreadyBuy )
                {
                    string content = SystemTips.GetTipsContent( "SpecialMall_AuctionAlreadyBuy" );
                    TipsBoxMgr.ShowOKTipsBox( content, null );
                }
                else if ( m_ItemInfo.m_AlreadyBid || CommonLogicData.IsMainPlayer( m_ItemInfo.m_CurBuyerID ) )
                {
                    string content = SystemTips.GetTipsContent( "SpecialMall_AuctionAlreadyBid" );
                    TipsBoxMgr.ShowOKTipsBox( content, null );
                }
                MallSpecialData.FinishBid();
            }
            else if ( m_MyBidPrice > m_ItemInfo.m_CurPrice )
            {
                m_Control.RequestBuyItem( m_ItemInfo.m_Index, m_ItemInfo.m_Item.m_nItemID, m_ItemInfo.m_Item.m_nCount, m_ItemInfo.m_Item.m_nMatune, m_MyBidPrice );
            }
            else
            {
                string content = SystemTips.GetTipsContent( "SpecialMall_AuctionTooLow" );
                TipsBoxMgr.ShowOKTipsBox( content, null );
            }
        }
    }

    /// <summary>
    /// The first press starts from the current price: with a current price of 100 and a markup of
    /// 10, the bid becomes 110, then 120 on the next press.
    /// </summary>
    void OnClickAddBtn()
    {
        if ( m_ItemInfo != null )
        {
            if ( m_MyBidPrice == 0 )
            {
                m_MyBidPrice = m_ItemInfo.m_CurPrice;
            }
            m_MyBidPrice += m_MarkupPrice;
            m_MyPrice.text = m_MyBidPrice.ToString();

            MallSpecialData.StartBid( m_ItemInfo.m_Index, m_MyBidPrice );
        }
    }

    /// <summary>
    /// The bid is recorded as started even when it is still 0, so a redraw keeps this row in edit
    /// state.
    /// </summary>
    void OnStartInput()
    {
        m_IsInput = true;
        if ( m_ItemInfo != null )
        {
            MallSpecialData.StartBid( m_ItemInfo.m_Index, m_MyBidPrice );
        }
    }

    /// <summary>
    /// Text that is not a number reverts to the last valid bid; an empty field drops the bid and
    /// ends it in MallSpecialData.
    /// </summary>
    void OnFinishInput()
    {
        m_IsInput = false;
        if ( !string.IsNullOrEmpty( m_MyPrice.text ) )
        {
            uint price = 0;
            bool ret = uint.TryParse( m_MyPrice.text, out price );
            if ( !ret )
            {
                m_MyPrice.text = m_MyBidPrice == 0 ? string.Empty : m_MyBidPrice.ToString();
            }
            else
            {
                m_MyBidPrice = price;
                m_MyPrice.text = m_MyBidPrice.ToString();
            }
            if ( m_ItemInfo != null )
            {
                MallSpecialData.StartBid( m_ItemInfo.m_Index, m_MyBidPrice );
            }
        }
        else
        {
            m_MyBidPrice = 0;
            MallSpecialData.FinishBid();
        }
    }

    /// <summary>
    /// Subtracts the frame time and formats the rest like the tab countdown. At zero it clears the
    /// bid, disables the controls and shows the ended text; abortive or empty rows show no time.
    /// </summary>
    void SetCountDownTime( float elapsedTime )
    {
        if ( m_ItemInfo != null && !m_ItemInfo.m_IsAbortive )
        {
            m_CurCDTime -= elapsedTime;
            if ( m_CurCDTime > 0 )
            {
                mGT.UpdateTime( m_CurCDTime );
                if ( mGT.Day > 0 )
                {
                    m_CDTime.text = SystemTips.GetTipsContent( "SpecialMall_AuctionItemCD_1", string.Empty, mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString() );
                }
                else
                {
                    m_CDTime.text = SystemTips.GetTipsContent( "SpecialMall_AuctionItemCD_2", string.Empty, mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString() );
                }
            }
            else
            {
                m_NeedCountDown = false;
                m_MyBidPrice = 0;
                m_MyPrice.text = string.Empty;
                m_InputColl.enabled = false;
                m_MarkupBtn.isEnabled = false;
                m_PriceBtn.isEnabled = false;
                m_CDTime.text = SystemTips.GetTipsContent( "SpecialMall_AuctionItemCD_3" );
            }
        }
        else
        {
            m_CDTime.text = string.Empty;
        }
    }

    /// <summary>
    /// Puts the sprite just right of the label's x plus half its scaled printed width: with the
    /// label at x 20, a text width of 40 and scale 1, the result is 20 + 1 + 20 = 41.
    /// </summary>
    void SetSpritePos( UISprite sp, UILabel lab )
    {
        Vector3 pos = sp.cachedTransform.localPosition;
        Vector2 size = GlobalValue.s_UIFont.CalculatePrintedSize( lab.text, lab.supportEncoding, lab.symbolStyle );
        pos.x = lab.cachedTransform.localPosition.x + 1f + size.x * lab.cachedTransform.localScale.x / 2f;
        sp.cachedTransform.localPosition = pos;
    }

    void Update()
    {
        if ( m_NeedCountDown )
        {
            SetCountDownTime( Time.deltaTime );
        }
        // Catches the price field losing focus without a finish event, so the typed bid is still
        // parsed.
        if ( m_IsInput && !m_MyPrice.selected )
        {
            OnFinishInput();
        }
    }

    void Start()
    {
        GlobalFunc.SetFont( this.gameObject );
    }
}
