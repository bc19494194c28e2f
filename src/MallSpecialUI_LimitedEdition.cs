/*
 * Drives the limited-edition tab of the special mall: the player's three balances, the page label,
 * the countdown, search, go-to-page and buying. Page data is requested through
 * MallSpecialUI_Control.RequestLimitedEditionPage. The requesting unit is remembered in
 * m_RequestUnit, and a page reply is applied to it only while it is set. Replies go through the
 * InitList coroutine, which waits until InitLimitedEdition has opened the m_ListInit gate, then
 * fills the unit, the page label and the countdown. A purchase runs from the yes/no tip box to
 * DoBuyItem, then PayUtility.OnPayOff, then DoBuy, which sends RequestLimitedEditionBuyItem.
 * Update redraws the countdown from MallSpecialData.m_LimitedEditionCD each frame and closes page
 * input when the field loses focus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network;

/**
 * 限时限量
 */
public class MallSpecialUI_LimitedEdition : NetMonoBehaviour
{
    [SerializeField]
    private MallSpecialUI_Control m_Control;
    [SerializeField]
    private MallSpecialUI_Search m_Search;
    [SerializeField]
    private MallSpecialUI_LimitedEditionList m_LimitedEditionList;
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_CountDown;
    [SerializeField]
    private UILabel m_Page;
    [SerializeField]
    private UIInput m_InputPage;
    [SerializeField]
    private UIImageButton m_SearchBtn;
    [SerializeField]
    private UIImageButton m_CancelSearchBtn;
    [SerializeField]
    private UILabel m_MCount;
    [SerializeField]
    private UILabel m_BMCount;
    [SerializeField]
    private UILabel m_GoldCount;

    /// <summary>
    /// Set by CheckCountDown and cleared when the countdown ends; while true, Update redraws the
    /// countdown every frame.
    /// </summary>
    private bool m_NeedCountDown = false;
    private GameTime mGT = new GameTime();

    /// <summary>
    /// True between OnStartInput and OnFinishInput; Update uses it to finish input once the field
    /// is deselected.
    /// </summary>
    private bool m_IsInput = false;
    /// <summary>
    /// Page size from the last unit that requested data; 0 until then, so the request helpers fall
    /// back to 1.
    /// </summary>
    private int m_PerPageCount;
    /// <summary>
    /// Total pages from the last InitList, always at least 1 once set; 0 before any page arrives.
    /// </summary>
    private int m_TotlePage;

    /// <summary>
    /// Gate for InitList, opened by InitLimitedEdition and not closed anywhere in this class.
    /// </summary>
    private bool m_ListInit = false;

    /// <summary>
    /// Unit waiting for page data; replies arriving while this is null only update the search
    /// state.
    /// </summary>
    private MallSpecialUI_LimitedEditionUnit m_RequestUnit = null;

    /// <summary>
    /// Carried into every page request, so paging and refresh stay within an active search until a
    /// normal page reply clears it.
    /// </summary>
    private bool m_IsSearching = false;
    private string m_SearchKeywords = string.Empty;
    private int m_PageCount = 2;

    /// <summary>
    /// Passing false to CheckCountDown leaves the countdown stopped until a page arrives, but still
    /// writes the finished or not-open text. The gate is opened after the list is reinitialised, so
    /// waiting InitList coroutines can then proceed.
    /// </summary>
    public void InitLimitedEdition()
    {
        SetMoney();
        CheckCountDown(false);

        m_IsSearching = false;
        m_SearchKeywords = string.Empty;
        m_SearchBtn.gameObject.SetActive(true);
        m_CancelSearchBtn.gameObject.SetActive(false);

        m_PageCount = 2;
        m_LimitedEditionList.ReinitList(m_PageCount);
        m_ListInit = true;
    }

    public void SetMoney()
    {
        PlayerBase playerbase = CommonLogicData.MainPlayer;
        if (playerbase != null)
        {
            m_MCount.text = playerbase.RoleAttr.Pt.ToString();
            m_BMCount.text = playerbase.RoleAttr.PtBind.ToString();
            m_GoldCount.text = playerbase.RoleAttr.Money.ToString();
        }
    }

    /// <summary>
    /// Does nothing before the list has been initialised.
    /// </summary>
    public void RequestLimitedEditionCurPage()
    {
        if (m_LimitedEditionList.HasInit)
        {
            m_LimitedEditionList.RefreshCurrent();
        }
    }

    /// <summary>
    /// Clears the pending unit only when the unit passed in is the one awaiting a reply.
    /// </summary>
    public void DestorySearch(MallSpecialUI_LimitedEditionUnit leUnit)
    {
        if (m_RequestUnit == leUnit)
        {
            m_RequestUnit = null;
        }
    }

    /// <summary>
    /// The unit and its page size are recorded before the request is sent, so the reply fills this
    /// unit and later requests reuse its page size.
    /// </summary>
    public void RequestSearch(MallSpecialUI_LimitedEditionUnit leUnit)
    {
        m_RequestUnit = leUnit;
        m_PerPageCount = leUnit.LimitedEditionItemCount;
        m_Control.RequestLimitedEditionPage(
            m_IsSearching, m_SearchKeywords, leUnit.LimitedEditionPage, leUnit.LimitedEditionItemCount);
    }

    /// <summary>
    /// A new search always starts at page 0; search state only changes once a non-empty reply
    /// arrives.
    /// </summary>
    public void RequestSearchItem(string keywords)
    {
        int itemCount = m_PerPageCount > 0 ? m_PerPageCount : 1;
        m_Control.RequestLimitedEditionPage(true, keywords, 0, itemCount);
    }

    /// <summary>
    /// Builds the confirmation text from price, currency name and item name. A paytype outside the
    /// three handled values leaves the currency name empty. count is used only for the displayed
    /// name and is not stored in buyInfo. DoBuyItem is the tip box callback, with buyInfo as its
    /// argument.
    /// </summary>
    public void RequestBuyItem(ushort index, uint itemid, ushort count, int matune, uint price, byte paytype)
    {
        string itemName = ItemDataMgr.GetItemNameAndCount(itemid, count, matune);
        string payType = string.Empty;
        if (paytype == (int)MallSpecialData.SpecialGoodsUnit.PayByM)
        {
            payType = SystemTips.GetTipsContent("SpecialMall_M");
        }
        else if (paytype == (int)MallSpecialData.SpecialGoodsUnit.PayByBM)
        {
            payType = SystemTips.GetTipsContent("SpecialMall_BM");
        }
        else if (paytype == (int)MallSpecialData.SpecialGoodsUnit.PayByGold)
        {
            payType = SystemTips.GetTipsContent("SpecialMall_Gold");
        }
        string tips = SystemTips.GetTipsContent(
            "SpecialMall_ConfirmBuy", new string[] { string.Empty, price.ToString(), payType, itemName });
        MallSpecialBuyInfo buyInfo = new MallSpecialBuyInfo();
        buyInfo.m_Index = index;
        buyInfo.m_ItemID = itemid;
        buyInfo.m_Price = price;
        buyInfo.m_Paytype = paytype;
        TipsBoxMgr.ShowYesNoTipsBox(tips, DoBuyItem, buyInfo);
    }

    void Start()
    {
        // The handler for this message only updates the title from MallSpecialData.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLimitedEditionListRes, OnRefreshLimitedEditionState);
    }

    void OnRefreshLimitedEditionState(GameMsgBase msg)
    {
        m_Title.text = MallSpecialData.m_LimitedEditionTitle;
    }

    /// <summary>
    /// Collects the player's three balances and hands them, with the charge check and DoBuy, to
    /// PayUtility.OnPayOff; nothing happens without a main player.
    /// </summary>
    void DoBuyItem(object ob)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (ob != null && player != null)
        {
            MallSpecialBuyInfo info = (MallSpecialBuyInfo)ob;
            CartUnit.GoodsPrice prices = new CartUnit.GoodsPrice(
                player.RoleAttr.Pt, player.RoleAttr.Money, player.RoleAttr.PtBind);
            PayUtility.OnPayOff(info, prices, m_Control.QueryWhetherNeedCharge, DoBuy);
        }
    }

    /// <summary>
    /// The buy request carries only the slot index and item id.
    /// </summary>
    void DoBuy(object ob)
    {
        MallSpecialBuyInfo info = (MallSpecialBuyInfo)ob;
        m_Control.RequestLimitedEditionBuyItem(info.m_Index, info.m_ItemID);
    }

    /// <summary>
    /// A normal page reply always ends search mode, including after a cancelled search.
    /// </summary>
    public void ShowLimitedEditionPage(ushort page, ushort totle, List<LimitedEditionItem> itemList)
    {
        m_IsSearching = false;
        m_SearchKeywords = string.Empty;
        m_SearchBtn.gameObject.SetActive(true);
        m_CancelSearchBtn.gameObject.SetActive(false);

        if (m_RequestUnit != null )
        {
            StartCoroutine(InitList(page, totle, itemList));
        }
    }

    /// <summary>
    /// An empty result keeps the current list and search state and only shows a tip; a non-empty
    /// one closes the search panel and swaps the buttons.
    /// </summary>
    public void ShowLimitedEditionSearchPage(string keywords, ushort page, ushort totle, List<LimitedEditionItem> itemList)
    {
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
            string strTips = SystemTips.GetTipsContent("SpecialMall_SearchNull");
            TipsBoxMgr.ShowOKTipsBox(strTips);
        }
    }

    /// <summary>
    /// Waits frame by frame until the gate opens. The page count is rounded up and kept at least 1.
    /// For example, 9 items at 4 per page gives 3 pages, so a reply for page 5 is shown as "3/3"; 0
    /// items gives "1/1".
    /// </summary>
    IEnumerator InitList(ushort page, ushort totle, List<LimitedEditionItem> itemList)
    {
        while (!m_ListInit) yield return null;
        m_RequestUnit.InitLimitedEditions(page, totle, itemList);

        int totalCount = totle;
        int curPageCount = m_RequestUnit.LimitedEditionItemCount;
        m_TotlePage = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
        if (m_TotlePage == 0)
        {
            m_TotlePage++;
        }
        if ((page + 1) > m_TotlePage)
        {
            page = (ushort)(m_TotlePage - 1);
        }
        m_Page.text = SystemTips.GetTipsContent("Lobby_Page", new string[] { string.Empty, (page+1).ToString(), m_TotlePage.ToString() });
        m_InputPage.text = string.Empty;
        // Starts the countdown for the before and during states.
        CheckCountDown(true);
    }

    private void OnClickSearchBtn()
    {
        m_Search.gameObject.SetActive(true);
        m_Search.InitSearch(MallSpecialSearchType.LimitedEdition);
    }

    /// <summary>
    /// Requests page 0 without keywords; the search state is cleared when that reply reaches
    /// ShowLimitedEditionPage.
    /// </summary>
    private void OnClickCancelSearchBtn()
    {
        int itemCount = m_PerPageCount > 0 ? m_PerPageCount : 1;
        m_Control.RequestLimitedEditionPage(false, string.Empty, 0, itemCount);
    }

    private void OnClickRefreshBtn()
    {
        if (m_LimitedEditionList.HasInit)
        {
            m_LimitedEditionList.RefreshCurrent();
        }
    }

    /// <summary>
    /// The typed page is 1-based and sent 0-based, so 3 requests page 2. A failed conversion is
    /// only logged and leaves toPage at 0.
    /// </summary>
    private void OnClickGoToBtn()
    {
        if (!string.IsNullOrEmpty(m_InputPage.text))
        {
            int toPage = 0;
            try
            {
                toPage = System.Convert.ToInt32(m_InputPage.text);
            }
            catch (System.FormatException fe)
            {
                Debug.LogWarning("Pleas input number! " + fe.ToString());
            }
            catch (System.Exception e)
            {
                Debug.LogWarning(e.ToString());
            }
            int itemCount = m_PerPageCount > 0 ? m_PerPageCount : 1;
            m_Control.RequestLimitedEditionPage(m_IsSearching, m_SearchKeywords, toPage - 1, itemCount);
            m_InputPage.text = string.Empty;
        }
    }

    private void OnStartInput()
    {
        m_IsInput = true;
    }

    /// <summary>
    /// Clamps the typed page to 1..m_TotlePage. For example, with 3 pages, 7 becomes 3 and -2
    /// becomes 1; text that is not a number is cleared. Before any page has loaded, m_TotlePage is
    /// 0, so values above it become 1.
    /// </summary>
    private void OnFinishInput()
    {
        m_IsInput = false;
        int curPage = 0;
        bool success = int.TryParse(m_InputPage.text, out curPage);
        if (!success)
        {
            m_InputPage.text = string.Empty;
        }
        else
        {
            if (curPage < 1)
            {
                curPage = 1;
            }
            else if (curPage > m_TotlePage)
            {
                curPage = m_TotlePage > 0 ? m_TotlePage : 1;
            }
            m_InputPage.text = curPage.ToString();
        }
    }

    /// <summary>
    /// Before and during the sale, the countdown follows the argument. After it, or in any other
    /// state, the countdown stops and a fixed message replaces it.
    /// </summary>
    private void CheckCountDown(bool startCountDown)
    {
        if (MallSpecialData.m_LimitedEditionState == (int)MallSpecialOpenState.BeforeShowtime)
        {
            m_NeedCountDown = startCountDown;
        }
        else if (MallSpecialData.m_LimitedEditionState == (int)MallSpecialOpenState.ShowTime)
        {
            m_NeedCountDown = startCountDown;
        }
        else if (MallSpecialData.m_LimitedEditionState == (int)MallSpecialOpenState.AfterShowtime)
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionFinish");
        }
        else
        {
            m_NeedCountDown = false;
            m_CountDown.text = SystemTips.GetTipsContent("SpecialMall_LimitedEditionNotOpen");
        }
    }

    /// <summary>
    /// With a day or more left, it shows days, hours and minutes; otherwise hours, minutes and
    /// seconds. At 0 or below, the countdown stops. Before the sale, the current page is also
    /// refreshed, while during the sale the last text stays.
    /// </summary>
    private void SetCountDownTime(float times)
    {
        if (times > 0)
        {
            mGT.UpdateTime((int)times);
            if ( mGT.Day > 0)
            {
                if (MallSpecialData.m_LimitedEditionState == (int)MallSpecialOpenState.BeforeShowtime)
                {
                    m_CountDown.text = SystemTips.GetTipsContent(
                        "SpecialMall_LimitedEditionComingSoonCD_1", new string[] { string.Empty, mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString() }); 
                }
                else if (MallSpecialData.m_LimitedEditionState == (int)MallSpecialOpenState.ShowTime)
                {
                    m_CountDown.text = SystemTips.GetTipsContent(
                        "SpecialMall_LimitedEditionOnSaleCD_1", new string[] { string.Empty, mGT.Day.ToString(), mGT.Hour.ToString(), mGT.Minute.ToString() }); 
                }
                
            }
            else
            {
                if (MallSpecialData.m_LimitedEditionState == (int)MallSpecialOpenState.BeforeShowtime)
                {
                    m_CountDown.text = SystemTips.GetTipsContent(
                        "SpecialMall_LimitedEditionComingSoonCD_2", new string[] { string.Empty, mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString() }); 
                }
                else if (MallSpecialData.m_LimitedEditionState == (int)MallSpecialOpenState.ShowTime)
                {
                    m_CountDown.text = SystemTips.GetTipsContent(
                        "SpecialMall_LimitedEditionOnSaleCD_2", new string[] { string.Empty, mGT.Hour.ToString(), mGT.Minute.ToString(), mGT.Second.ToString() }); 
                }
            }
        }
        else
        {
            m_NeedCountDown = false;
            if (MallSpecialData.m_LimitedEditionState == (int)MallSpecialOpenState.BeforeShowtime)
            {
                RequestLimitedEditionCurPage();
            }
        }
    }

    /// <summary>
    /// The countdown reads MallSpecialData.m_LimitedEditionCD every frame, so this view never
    /// counts time down itself.
    /// </summary>
    void Update()
    {
        if (m_NeedCountDown)
        {
            SetCountDownTime(MallSpecialData.m_LimitedEditionCD);
        }

        if (m_IsInput)
        {
            if (!m_InputPage.selected)
            {
                OnFinishInput();
            }
        }
    }
}
