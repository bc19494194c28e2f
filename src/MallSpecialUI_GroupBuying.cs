/*
 * Runs the group-buying section of the special mall: it pages through sale items, searches them,
 * confirms purchases and shows the sale countdown. Page requests go out through
 * MallSpecialUI_Control, and its list handler calls ShowGroupBuyingPage or
 * ShowGroupBuyingSearchPage. Both start InitList, which waits for m_ListInit, fills the unit that
 * made the last request and redraws the page label. m_RequestUnit, m_IsSearching and
 * m_SearchKeywords link each outgoing request to its reply. Buying goes through a yes/no tip, then
 * PayUtility, then the control's buy request. Update drives both the countdown and the page-number
 * clamp.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Mall;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;

/// <summary>
/// A NetMonoBehaviour that also registers its own handler for the group-buying list reply.
/// </summary>
public class MallSpecialUI_GroupBuying : NetMonoBehaviour
{
    #region SerializeField

    [SerializeField] MallSpecialUI_Control m_Control = null;
    [SerializeField] MallSpecialUI_Search m_Search = null;

    [SerializeField] MallSpecialUI_GroupBuyingList  m_GroupBuyingList = null;

    [SerializeField] private UILabel                m_Title = null;
    [SerializeField] private UILabel                m_CountDown = null;     //活动倒计时

    [SerializeField] private UILabel                m_Page = null;
    [SerializeField] private UIInput                m_InputPage = null;     //输入页号
    [SerializeField] private UIImageButton          m_SearchBtn = null;     //搜索按钮
    [SerializeField] private UIImageButton          m_CancelSearchBtn = null;

    [SerializeField] UILabel m_MCount = null;       //钻石数量
    [SerializeField] UILabel m_BMCount = null;      //绑钻数量
    [SerializeField] UILabel m_GoldCount = null;    //金币数量

    #endregion

    /// <summary>
    /// Page count passed to ReinitList. InitGroupBuying resets it to 2 each time the tab is shown.
    /// </summary>
    private int m_PageCount = 2;
    /// <summary>
    /// Set by CheckCountDown and read by Update. SetCountDownTime clears it when the remaining time
    /// reaches zero.
    /// </summary>
    private bool m_NeedCountDown;
    /// <summary>
    /// True from OnStartInput until Update sees that the page field is no longer selected.
    /// </summary>
    private bool m_IsInput;
    /// <summary>
    /// Item count per page, taken from the last requesting unit. It is 0 until a unit has
    /// requested, which is why callers fall back to 1.
    /// </summary>
    private int m_PerPageCount;
    private string m_SearchKeywords = string.Empty;
    /// <summary>
    /// Total pages computed in InitList and used by OnFinishInput to clamp typed page numbers.
    /// </summary>
    private int m_TotlePage;

    /// <summary>
    /// Set at the end of InitGroupBuying. InitList waits until it is true before drawing.
    /// </summary>
    private bool m_ListInit;
	/// <summary>
	/// The unit whose page request is awaiting a reply. DestorySearch clears it when that unit goes
	/// away.
	/// </summary>
	private MallSpecialUI_GroupBuyingUnit m_RequestUnit;

    private bool m_IsSearching;

	/// <summary>
	/// Reused on every frame to split the countdown into days, hours, minutes and seconds.
	/// </summary>
	private GameTime mGT = new GameTime();

    public void InitGroupBuying()
    {
        SetMoney();
        // Passing false keeps the countdown from ticking until the first page is drawn, when
        // InitList calls this with true.
        CheckCountDown(false);

        m_IsSearching = false;
        m_SearchKeywords = string.Empty;

        m_SearchBtn.gameObject.SetActive(true);
        m_CancelSearchBtn.gameObject.SetActive(false);

        m_PageCount = 2;
        m_GroupBuyingList.ReinitList(m_PageCount);

        m_ListInit = true;
    }

    public void SetMoney()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            m_MCount.text = player.RoleAttr.Pt.ToString();
            m_BMCount.text = player.RoleAttr.PtBind.ToString();
            m_GoldCount.text = player.RoleAttr.Money.ToString();
        }
    }

    //刷新当前页
    public void RequestGroupBuyingCurPage()
    {
        // Does nothing until the list has been initialised.
        if(m_GroupBuyingList.HasInit)
        {
            m_GroupBuyingList.RefreshCurrent();
        }
    }

    #region Com_Request

    public void DestorySearch(MallSpecialUI_GroupBuyingUnit gbUnit)
    {
        // Clears the field only when the removed unit is the current requester, so removing any
        // other unit leaves a pending reply in place.
        if (m_RequestUnit == gbUnit)
        {
            m_RequestUnit = null;
        }
    }

    public void RequestSearch(MallSpecialUI_GroupBuyingUnit gbUnit)
    {
		// Stores the unit and its item count, so the reply is drawn into that unit and later
		// search, cancel and go-to requests use the same page size.
		m_RequestUnit = gbUnit;
        m_PerPageCount = gbUnit.GroupBuyingItemCount;
        m_Control.RequestGroupBuyingPage(m_IsSearching, m_SearchKeywords, gbUnit.GroupBuyingPage, gbUnit.GroupBuyingItemCount);
    }

    public void RequestSearchItem(string keywords)
    {
        // A search always starts at page 0. Before any unit has requested, m_PerPageCount is 0 and
        // a count of 1 is sent.
        int count = m_PerPageCount > 0 ? m_PerPageCount : 1;
        m_Control.RequestGroupBuyingPage(true, keywords, 0, count);
    }

    public void RequestBuyItem(GroupBuyingItem itemInfo, uint buyCount)
    {
        string iteminfo = ItemDataMgr.GetItemNameAndCount(
            itemInfo.m_Item.m_nItemID, (ushort)buyCount, itemInfo.m_Item.m_nMatune);

        string paytype = string.Empty;
        // Pay types: PayByM uses the SpecialMall_M tip, PayByBM SpecialMall_BM, PayByGold
        // SpecialMall_Gold. Any other code leaves the currency text empty.
        if (itemInfo.m_SalePayType == (int)MallSpecialData.SpecialGoodsUnit.PayByM)
        {
            paytype = SystemTips.GetTipsContent("SpecialMall_M");
        }
        else if (itemInfo.m_SalePayType == (int)MallSpecialData.SpecialGoodsUnit.PayByBM)
        {
            paytype = SystemTips.GetTipsContent("SpecialMall_BM");
        }
        else if (itemInfo.m_SalePayType == (int)MallSpecialData.SpecialGoodsUnit.PayByGold)
        {
            paytype = SystemTips.GetTipsContent("SpecialMall_Gold");
        }

        // Total price is unit price times count in uint. For example, 150 per item times 3 gives
        // 450, and the product wraps if it exceeds the uint range.
        uint price = itemInfo.m_SalePrice * buyCount;
        string content = SystemTips.GetTipsContent("SpecialMall_ConfirmBuy",
                                                    new string[] { string.Empty, 
                                                        price.ToString(), paytype, iteminfo });

        // Unit price and pay type travel with the buy info so PayUtility can check them against
        // the player's balances. Only index, item ID and count reach the server.
        MallSpecialBuyInfo buyinfo = new MallSpecialBuyInfo();
        buyinfo.m_Index = itemInfo.m_Index;
        buyinfo.m_ItemID = itemInfo.m_Item.m_nItemID;
        buyinfo.m_Price = itemInfo.m_SalePrice;
        buyinfo.m_Paytype = itemInfo.m_SalePayType;
        buyinfo.m_BuyCount = buyCount;

        // Yes calls DoBuyItem with buyinfo as its argument.
        TipsBoxMgr.ShowYesNoTipsBox(content, DoBuyItem, buyinfo);
    }

    #endregion

    private void Start()
    {
        // A second handler for the same list reply as the control's. It copies the title from
        // MallSpecialData without checking activeSelf.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGroupBuyingListRes, OnRefreshGroupBuyingState);
    }

    private void OnRefreshGroupBuyingState(GameMsgBase msg)
    {
        m_Title.text = MallSpecialData.m_GroupBuyingTitle;
    }

    private void DoBuyItem(object ob)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (ob != null && player != null)
        {
            MallSpecialBuyInfo buyInfo = (MallSpecialBuyInfo)ob;
            // The constructor takes the balances in the order Pt, Money, PtBind, which differs
            // from the order of the labels in SetMoney.
            CartUnit.GoodsPrice haveGP = new CartUnit.GoodsPrice(player.RoleAttr.Pt,
                                                                 player.RoleAttr.Money, player.RoleAttr.PtBind);

            // PayUtility receives the control's recharge prompt and DoBuy as its two callbacks.
            PayUtility.OnPayOff(buyInfo, haveGP, m_Control.QueryWhetherNeedCharge, DoBuy);
        }
    }

    private void DoBuy(object ob)
    {
        MallSpecialBuyInfo buyInfo = (MallSpecialBuyInfo)ob;
        m_Control.RequestGroupBuyingBuyItem(buyInfo);
    }

    //接收每页道具信息
    public void ShowGroupBuyingPage(ushort page, ushort totle, List<GroupBuyingItem> itemList)
    {
        // A normal page reply always ends search mode. This is how cancelling a search takes
        // effect: a non-search page is requested and this reply resets the state.
        m_IsSearching = false;
        m_SearchKeywords = string.Empty;

        m_SearchBtn.gameObject.SetActive(true);
        m_CancelSearchBtn.gameObject.SetActive(false);

        // With no registered unit the list is not redrawn, but the search state is still reset.
        if (m_RequestUnit != null)
        {
            StartCoroutine(InitList(page, totle, itemList));
        }
    }

    public void ShowGroupBuyingSearchPage(string keywords, ushort page, ushort totle, List<GroupBuyingItem> itemList)
    {
        // An empty result shows a tip and leaves the previous list, search state and open search
        // panel unchanged.
        if (itemList.Count > 0)
        {
            m_Search.gameObject.SetActive(false);
            m_IsSearching = true;
            m_SearchKeywords = keywords;
            
            m_SearchBtn.gameObject.SetActive(false);
            m_CancelSearchBtn.gameObject.SetActive(true);

            if (m_RequestUnit != null)
            {
                StartCoroutine(InitList(page, totle, itemList));
            }
        }
        else
        {
            string content = SystemTips.GetTipsContent("SpecialMall_SearchNull");
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    private IEnumerator InitList(ushort page, ushort totle, List<GroupBuyingItem> itemList)
    {
        // Waits one frame at a time until InitGroupBuying has run.
        while (!m_ListInit)
            yield return null;

        m_RequestUnit.InitGroupBuyings(page, totle, itemList);

        int totalCount = totle;
        int curPageCount = m_RequestUnit.GroupBuyingItemCount;
        // Rounds up. For example, 25 items at 10 per page gives 25 / 10 + 1 = 3 pages, and 20
        // items gives 2. Zero items gives 0 pages, which the next line raises to 1.
        m_TotlePage = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
        if (m_TotlePage == 0)
            m_TotlePage = m_TotlePage + 1;

        // Page is zero-based and is clamped only for the label. If the server reports page 5 with
        // 3 pages, the label reads 3/3, but the unit has already been given page 5.
        if (page + 1 > m_TotlePage)
        {
            page = (ushort)(m_TotlePage - 1);
        }

        m_Page.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (page + 1).ToString(), m_TotlePage.ToString() });
        m_InputPage.text = string.Empty;

        // The countdown starts ticking only after a page has been drawn.
        CheckCountDown(true);
    }

    //搜索
    private void OnClickSearchBtn()
    {
        // Opens the shared search panel in group-buying mode.
        m_Search.gameObject.SetActive(true);
        m_Search.InitSearch(MallSpecialSearchType.GroupBuying);
    }

    //取消搜索
    private void OnClickCancelSearchBtn()
    {
        // Cancelling requests page 0 without search. ShowGroupBuyingPage then clears the search
        // state when the reply arrives.
        int count = m_PerPageCount > 0 ? m_PerPageCount : 1;
        m_Control.RequestGroupBuyingPage(false, string.Empty, 0, count);
    }

    //刷新当前页
    private void OnClickRefreshBtn()
    {
        if (m_GroupBuyingList.HasInit)
        {
            m_GroupBuyingList.RefreshCurrent();
        }
    }

    //跳转到指定页
    private void OnClickGoToBtn()
    {
        // The typed page is one-based and is sent minus 1. If parsing fails, the exception is
        // logged and page stays 0, so page - 1 is still sent.
        if (!string.IsNullOrEmpty(m_InputPage.text))
        {
            int page = 0;
            try
            {
                page = Convert.ToInt32(m_InputPage.text);
            }
            catch (FormatException e)
            {
                Debug.LogWarning("Pleas input number! " + e.ToString());
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.ToString());
            }

            int count = m_PerPageCount > 0 ? m_PerPageCount : 1;
            // Keeps the current search mode and keywords, so going to a page during a search stays
            // within the results.
            m_Control.RequestGroupBuyingPage(m_IsSearching, m_SearchKeywords, (page - 1), count);
            m_InputPage.text = string.Empty;
        }
    }

    //输入页号执行时
    private void OnStartInput()
    {
        m_IsInput = true;
    }

    //修订页号值
    private void OnFinishInput()
    {
        m_IsInput = false;

        int val = 0;
        // With 3 total pages, typing 0 becomes 1, 7 becomes 3, and text that is not a number
        // clears the field.
        bool isInt = int.TryParse(m_InputPage.text, out val);
        if (!isInt)
        {
            m_InputPage.text = string.Empty;
        }
        else
        {
            if (val < 1)
            {
                val = 1;
            }
            else if (val > m_TotlePage)
            {
                // Before any list is drawn m_TotlePage is 0, so the value is clamped to 1.
                val = m_TotlePage > 0 ? m_TotlePage : 1;
            }
            m_InputPage.text = val.ToString();
        }
    }

    private void CheckCountDown(bool startCountDown)
    {
        // BeforeShowtime and ShowTime tick the countdown, AfterShowtime shows finished, and anything
        // else shows not open. Passing false only pauses ticking for BeforeShowtime and ShowTime.
        if (MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.BeforeShowtime)
        {
            m_NeedCountDown = startCountDown;
        }
        else if (MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.ShowTime)
        {
            m_NeedCountDown = startCountDown;
        }
        else if (MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.AfterShowtime)
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingFinish");
        }
        else
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingNotOpen");
        }
    }

    private void SetCountDownTime(float times)
    {
		// With Day above 0, the _1 tips show days, hours and minutes. Otherwise the _2 tips show
		// hours, minutes and seconds. In states other than BeforeShowtime and ShowTime, nothing is
		// written here.
		if (times> 0)
		{
			mGT.UpdateTime((int)times);

			if (mGT.Day > 0)
			{
				if (MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.BeforeShowtime)
				{
					m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingComingSoonCD_1", new string[] { string.Empty,
						mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString() });
				}
				else if (MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.ShowTime)
				{
					m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingOnSaleCD_1", new string[] { string.Empty,
						mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString() });
				}
			}
			else
			{
				if (MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.BeforeShowtime)
				{
					m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingComingSoonCD_2", new string[] { string.Empty,
						mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString() });
				}
				else if (MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.ShowTime)
				{
					m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_GroupBuyingOnSaleCD_2", new string[] { string.Empty,
						mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString() });
				}
			}
		}
		else 
		{
			// When the timer runs out it stops ticking. In BeforeShowtime the page is reloaded so
			// the server can report that the sale has opened.
			m_NeedCountDown = false;
            if (MallSpecialData.m_GroupBuyingState == (int)MallSpecialOpenState.BeforeShowtime)
            {
                RequestGroupBuyingCurPage();
            }
		}
    }

    private void Update()
    {
        if (m_NeedCountDown)
        {
            // Reads MallSpecialData.m_GroupBuyingCD on every frame and does not change it here.
            // This method only formats the value.
            SetCountDownTime(MallSpecialData.m_GroupBuyingCD);
        }

        // Losing selection counts as finishing input, which applies the clamp in OnFinishInput.
        if (m_IsInput && !m_InputPage.selected)
        {
            OnFinishInput();
        }
    }
}
