/*
 * Runs the special mall window, which switches among three sections (group buying, limited edition
 * and auction) and carries their network traffic. The sections call the public Request methods,
 * which wrap the arguments in client-to-server messages. Replies come back through handlers
 * registered in Start, and each handler passes the reply to whichever section is active. Each show
 * or refresh sends a state request and then opens the entrance on group buying. Buy and bid
 * replies show a tip chosen by error type and then reload the current page, and closing the window
 * clears the shared special-mall data.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;

/// <summary>
/// A UIWnd whose UIID ties it to ui_specialmall, so the UI manager opens and closes it under that
/// flag.
/// </summary>
public class MallSpecialUI_Control : UIWnd
{
    #region SerializeField

    /// <summary>
    /// The three section panels are kept mutually exclusive. Each Show method activates one and
    /// deactivates the other two, and the list and money handlers check activeSelf so replies reach
    /// only the visible section.
    /// </summary>
    [SerializeField] private MallSpecialUI_GroupBuying		m_GroupBuying;
	[SerializeField] private MallSpecialUI_LimitedEdition	m_LimitedEdition;
    [SerializeField] private MallSpecialUI_Auction			m_Auction;
    /// <summary>
    /// Search panel. ShowEntrance hides it, and the group-buying section opens it from its search
    /// button.
    /// </summary>
    [SerializeField] private MallSpecialUI_Search           m_Search;

    /// <summary>
    /// Group-buying tab. ShowEntrance sets CheckedInstantly on it so the tab state matches the
    /// panel being shown.
    /// </summary>
    [SerializeField] private UICheckboxExtern				m_GroupBuyingBtn;

    /// <summary>
    /// Holder for the mall switch prefab. CreatePrefab instantiates it on every show.
    /// </summary>
    [SerializeField] private CreatePrefab                   m_PrefabMallSwitch = null;

    #endregion
    private MallSwitchControl m_SwitchControl = null;
    /// <summary>
    /// Texture name released in OnHideWnd when the window is hidden.
    /// </summary>
    private string m_strShpeNpcName = "sdj_bj";

    public override UIFlag UIID
    {
        get { return UIFlag.ui_specialmall; }
    }

    /// <summary>
    /// Calls CreateItemPrefab on every OnShowWnd, keeps the latest result in m_SwitchControl, then
    /// gives the control this window and calls LoadingAni(false).
    /// </summary>
    void CreatePrefab()
    {
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();

        if (null != m_PrefabMallSwitch)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
        }
    }

	/// <summary>
	/// The switch control and the entrance section are set up before base.OnShowWnd is called.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
    {
        CreatePrefab();

		_InitWnd();

		base.OnShowWnd(wndData);
	}

    //初始化商场活动界面
	private void _InitWnd()
    {
        // Sends a named analytics event. Because OnRefreshWnd also calls _InitWnd, the event fires
        // on refresh as well as on show.
        GlobalFunc.SendUmengEventName("shangdian_sdj_build_in");
        // Closing clears the sections' states, so each opening asks for them before the lists.
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestSpecialMallState());
        // Runs right after the state request goes out and does not wait for its reply. The
        // group-buying title and countdown are read from MallSpecialData later, when its list
        // reply arrives.
        ShowEntrance();
    }

    public override void OnHideWnd()
    {
        //关闭窗口的时候释放图片资源
        UIWndLoader.ReleaseTexture(m_strShpeNpcName);
        base.OnHideWnd();
    }

	/// <summary>
	/// Repeats the show-time initialisation without creating the prefab again, then sets ReadyShow.
	/// </summary>
	public override void OnRefreshWnd()
	{
		_InitWnd();

		ReadyShow = true;
	}

    #region Com_Request

    //请求商店每页道具信息
    public void RequestGroupBuyingPage(bool issearch, string keywords, int page, int count)
    {
        // Page is zero-based. Both page and count are cast to ushort, so a value outside 0 to
        // 65535 wraps; for example, -1 becomes 65535.
        NetworkMgr.SendMsg(
            new GameMsg_C2S_RequestGroupBuyingList
            {
                m_IsSearch = issearch,
                m_SearchKeyword = keywords,
                m_RequestPage = (ushort)page,
                m_PerPageCount = (ushort)count
            });
    }

    //发送购买商店道具请求消息
    public void RequestGroupBuyingBuyItem(MallSpecialBuyInfo buyInfo)
    {
        // Only index, item ID and count are sent. The price and pay type in buyInfo are used on
        // the client side only.
        NetworkMgr.SendMsg(
            new GameMsg_C2S_RequestGroupBuyingBuyItem
            {
                m_ItemIndex = buyInfo.m_Index,
                m_ItemID = buyInfo.m_ItemID,
                m_BuyCount = buyInfo.m_BuyCount
            });
    }

    //请求商店每页道具信息
    public void RequestLimitedEditionPage(bool issearch, string keywords, int page, int count)
    {
        NetworkMgr.SendMsg(
            new GameMsg_C2S_RequestLimitedEditionList
            {
                m_IsSearch = issearch,
                m_SearchKeyword = keywords,
                m_RequestPage = (ushort)page,
                m_PerPageCount = (ushort)count
            });
    }

    //发送购买商店道具请求消息
    public void RequestLimitedEditionBuyItem(ushort index, uint itemid)
    {
        // Has no count field, so each request buys a single entry identified by index and item ID.
        NetworkMgr.SendMsg(
            new GameMsg_C2S_RequestLimitedEditionBuyItem
            {
                m_ItemIndex = index,
                m_ItemID = itemid
            });
    }

    //请求拍卖列表每页道具信息
    public void RequestAuctionPage(bool issearch, string keywords, int page, int count)
    {
        NetworkMgr.SendMsg(
            new GameMsg_C2S_RequestAuctionList
            {
                m_IsSearch = issearch,
                m_SearchKeyword = keywords,
                m_RequestPage = (ushort)page,
                m_PerPageCount = (ushort)count
            });
    }

    //发送拍卖道具请求消息
    public void RequestAuctionBuyItem(ushort index, uint itemid, uint price)
    {
        // Sends the bid price chosen by the auction section together with the entry's index and
        // item ID.
        NetworkMgr.SendMsg(
            new GameMsg_C2S_RequestAuctionBid
            {
                m_ItemIndex = index,
                m_ItemID = itemid,
                m_BidPrice = price
            });
    }

    #endregion

    #region Com_About

    /// <summary>
    /// Shows a yes/no recharge prompt, and Yes calls AskForCharge. The group-buying section passes
    /// this method to PayUtility.OnPayOff as its charge callback.
    /// </summary>
    public void QueryWhetherNeedCharge()
    {
        string content = SystemTips.GetTipsContent("Goods_AskForCharge");
        string title = SystemTips.GetTipsContent("All_Recharge");
        TipsBoxMgr.ShowYesNoTipsBox(content, title, AskForCharge);
    }

    private void AskForCharge()
    {
        // Recharge goes ahead only when both the function switch and the system setting allow it.
        // Otherwise a not-open tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
             && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            string content = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    #endregion

    #region Com_UI

    /// <summary>
    /// Opening always lands on group buying with the search panel hidden.
    /// </summary>
    public void ShowEntrance()
    {
        m_Search.gameObject.SetActive(false);
        m_GroupBuyingBtn.CheckedInstantly = true;
        ShowGroupBuying();
    }

    public void ShowGroupBuying()
    {
        m_Auction.gameObject.SetActive(false);
        m_LimitedEdition.gameObject.SetActive(false);
        m_GroupBuying.gameObject.SetActive(true);
        // Resets search mode and the list each time the tab is shown, so switching tabs discards
        // any search in progress.
        m_GroupBuying.InitGroupBuying();
    }

    public void ShowLimitedEdition()
    {
        m_Auction.gameObject.SetActive(false);
        m_GroupBuying.gameObject.SetActive(false);
        m_LimitedEdition.gameObject.SetActive(true);
        m_LimitedEdition.InitLimitedEdition();
    }

    public void ShowAuction()
    {
        m_Auction.gameObject.SetActive(true);
        m_LimitedEdition.gameObject.SetActive(false);
        m_GroupBuying.gameObject.SetActive(false);
        m_Auction.InitAuction();
    }

    #endregion

    #region Com_Other-UI

    /// <summary>
    /// Handlers are registered once in Start, not on every show. The three money messages share
    /// OnRefreshMoney.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGroupBuyingListRes, OnGetGroupBuyingList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGroupBuyingBuyItemRes, OnGetGroupBuyingBuyItemRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLimitedEditionListRes, OnGetLimitedEditionList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLimitedEditionBuyItemRes, OnGetLimitedEditionBuyItemRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestAuctionListRes, OnGetAuctionList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestAuctionBidRes, OnGetAuctionBidRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeAuctionBidSurpassed, OnGetAuctionBidSurpassed);
    }

    //结算--充值
    private void OnClickChargeBtn()
    {
        // When first recharge is enabled, a player whose HasFirstReCharge is false is sent to the
        // first-recharge window instead of the recharge request. When it is disabled, the recharge
        // request is made directly.
        if (SystemManager.SysMgr.m_RechargeOpen == true && SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen == true)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null)
                {
                    if (player.RoleAttr.HasFirstReCharge == true)
                    {
                        MainLogic.RequestRecharge();
                    }
                    else
                    {
                        UIMgr.ShowUISync(UIFlag.ui_firstrecharge);
                    }
                }
                else
                {
                    // A missing main player only logs an error. No window and no request follow.
                    Debug.LogError("MainLogic OnClickChargeBtn, NewPlayer can not be null.");
                }
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            string content = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    #endregion

    #region Com_Reign
    //刷新玩家货币信息
    private void OnRefreshMoney(GameMsgBase msg)
    {
        // Only active sections redraw their money labels from the main player's attributes.
        if(m_GroupBuying.gameObject.activeSelf)
        {
            m_GroupBuying.SetMoney();
        }

        if(m_LimitedEdition.gameObject.activeSelf)
        {
            m_LimitedEdition.SetMoney();
        }

        if(m_Auction.gameObject.activeSelf)
        {
            m_Auction.SetMoney();
        }
    }

    //接收到每页道具信息
    private void OnGetGroupBuyingList(GameMsgBase msg)
    {
        // The as-cast gives null for any other message type. The reply's own m_IsSearch flag
        // decides between drawing a normal page and a search page.
        GameMsg_S2C_RequestGroupBuyingListRes res = msg as GameMsg_S2C_RequestGroupBuyingListRes;
        if (res != null && m_GroupBuying.gameObject.activeSelf)
        {
            if(!res.m_IsSearch)
            {
                m_GroupBuying.ShowGroupBuyingPage(res.m_CurPage, res.m_TotalCount, res.m_GroupBuyingList);
            }
            else
            {
                m_GroupBuying.ShowGroupBuyingSearchPage(res.m_SearchKeyword, res.m_CurPage, res.m_TotalCount, res.m_GroupBuyingList);
            }
        }
    }

    //购买商店道具反馈
    private void OnGetGroupBuyingBuyItemRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestGroupBuyingBuyItemRes res = msg as GameMsg_S2C_RequestGroupBuyingBuyItemRes;
        if (res != null)
        {
            // Uses the reply's m_nBuyCount, cast to ushort, as the displayed count. The
            // limited-edition and auction handlers use the item's m_nCount instead.
            string itemname = ItemDataMgr.GetItemNameAndCount(
                res.m_Item.m_nItemID, (ushort)res.m_nBuyCount, (byte)res.m_Item.m_nMatune);

            // The tip key is the fixed prefix plus m_ErrorType's text, so each value the server
            // can send needs its own tip entry. The argument array is an empty string followed by
            // the item text.
            string content = SystemTips.GetTipsContent("SpecialMall_GBError_" + res.m_ErrorType.ToString(),
                                                        new string[]{ string.Empty, itemname});
            TipsBoxMgr.ShowOKTipsBox(content);

            if(m_GroupBuying.gameObject.activeSelf)
            {
                // The page is reloaded after every buy reply, whatever the error type, so the
                // stock shown comes from the server again.
                m_GroupBuying.RequestGroupBuyingCurPage();
            }
        }
    }

    //接收到每页道具信息
    private void OnGetLimitedEditionList(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLimitedEditionListRes res = msg as GameMsg_S2C_RequestLimitedEditionListRes;
        if (res != null && m_LimitedEdition.gameObject.activeSelf)
        {
            if (!res.m_IsSearch)
            {
                m_LimitedEdition.ShowLimitedEditionPage(res.m_CurPage, res.m_TotalCount, res.m_LimitedEditionList);
            }
            else
            {
                m_LimitedEdition.ShowLimitedEditionSearchPage(res.m_SearchKeyword, res.m_CurPage, res.m_TotalCount, res.m_LimitedEditionList);
            }
        }
    }

    //购买商店道具反馈
    private void OnGetLimitedEditionBuyItemRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLimitedEditionBuyItemRes res = msg as GameMsg_S2C_RequestLimitedEditionBuyItemRes;
        if (res != null)
        {
            string itemname = ItemDataMgr.GetItemNameAndCount(
                res.m_Item.m_nItemID, res.m_Item.m_nCount, (byte)res.m_Item.m_nMatune);

            // The same pattern as group buying, using the SpecialMall_LEError_ prefix.
            string content = SystemTips.GetTipsContent("SpecialMall_LEError_" + res.m_ErrorType.ToString(),
                                                        new string[] { string.Empty, itemname });
            TipsBoxMgr.ShowOKTipsBox(content);

            if (m_LimitedEdition.gameObject.activeSelf)
            {
                m_LimitedEdition.RequestLimitedEditionCurPage();
            }
        }
    }

    //接收到每页道具信息
    private void OnGetAuctionList(GameMsgBase msg)
    {
        GameMsg_S2C_RequestAuctionListRes res = msg as GameMsg_S2C_RequestAuctionListRes;
        if (res != null && m_Auction.gameObject.activeSelf)
        {
            if (!res.m_IsSearch)
            {
                m_Auction.ShowAuctionPage(res.m_CurPage, res.m_TotalCount, res.m_AuctionList);
            }
            else
            {
                m_Auction.ShowAuctionSearchPage(res.m_SearchKeyword, res.m_CurPage, res.m_TotalCount, res.m_AuctionList);
            }
        }
    }

    //下注反馈
    private void OnGetAuctionBidRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestAuctionBidRes res = msg as GameMsg_S2C_RequestAuctionBidRes;
        if (res != null)
        {
            string itemname = ItemDataMgr.GetItemNameAndCount(
                res.m_Item.m_nItemID, res.m_Item.m_nCount, (byte)res.m_Item.m_nMatune);

            // The same pattern, using the SpecialMall_AError_ prefix for bid results.
            string content = SystemTips.GetTipsContent("SpecialMall_AError_" + res.m_ErrorType.ToString(),
                                                        new string[] { string.Empty, itemname });
            TipsBoxMgr.ShowOKTipsBox(content);

            if (m_Auction.gameObject.activeSelf)
            {
                m_Auction.RequestAuctionCurPage();
            }
        }
    }

    //下注价格落后反馈
    private void OnGetAuctionBidSurpassed(GameMsgBase msg)
    {
        // Nothing in the message is read here. It only triggers a reload while the auction section
        // is visible.
        if (m_Auction.gameObject.activeSelf)
        {
            m_Auction.RequestAuctionCurPage();
        }
    }
    #endregion

    // Back button of the entrance panel: leaves the special mall as the close button does.
    public void QuitSpecialMall()
    {
        OnClickCloseBtn();
    }

    //关闭窗口
    private void OnClickCloseBtn()
    {
        // MallSpecialData holds static state that the sections read, such as the group-buying
        // state, countdown and title. Clearing it here leaves nothing from this visit for the next
        // opening.
        UIMgr.CloseUI(this);

        MallSpecialData.FinishBid();
        MallSpecialData.ClearMallSpecialData();
    }
}
