/*
 * Runs a dance-group shop window where the player browses exchangeable items, previews equipment
 * on a copy of their own character and asks the server for exchanges. On show, the window builds
 * its UI at once from cached DanceGroupShopData, or requests that data and waits for the info
 * result handled by OnGetShopInfo. The list component calls back through RequestSearch, and a
 * coroutine fills the current exchange unit with one page once the list is initialised. Sorting,
 * category filters and name search all change DanceGroupShopData first and then refresh the
 * current page. Hiding the window stops its coroutines, resets list and preview state and destroys
 * the preview player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;

/// <summary>
/// Implements IUISearchHandler so the SearchUI opened by OnClick_SearchGoods can call OnSearchName,
/// OnSearchAttribute and GetFilterList on this window.
/// </summary>
public class DanceGroup_ShopExchangeWnd : UIMenuWnd, IUISearchHandler
{

    #region UI共享成员
    [SerializeField]
    private ShopExchangeDetial m_ExchangeDetial = null;
    /// <summary>
    /// Page count handed to ReinitList; it is set back to 2 each time the list is first built.
    /// </summary>
    private int m_nPageCount = 2;
    /// <summary>
    /// Set by _InitUI so the next RequestExchangeList shows page 0 whatever page it was asked for;
    /// that call then clears it.
    /// </summary>
    private bool m_bShowFirstPage = false;
    /// <summary>
    /// True once ReinitList has run; InitList waits on it, and ClearShopInfo resets it so the next
    /// show rebuilds the list instead of only refreshing it.
    /// </summary>
    private bool m_bListInit = false;
    [SerializeField]
    private DanceGroup_ShopExchangeList m_ExchangeList = null;
    /// <summary>
    /// The unit that receives page data; set by RequestSearch and cleared by DestorySearch or on
    /// hide.
    /// </summary>
    private DanceGroup_ShopExchangeUnit m_ExchangeUnit = null;
    [SerializeField]
    private UILabel m_LabelPlayerMB = null;
    [SerializeField]
    private UILabel m_LabelPlayerMBind = null;
    [SerializeField]
    private UILabel m_LabelPlayerGold = null;
    [SerializeField]
    private UILabel m_LabelMedalCount = null;
    [SerializeField]
    private UILabel m_LabelMedalName = null;

    [SerializeField]
    private UISprite m_SpriteLoading = null;
    [SerializeField]
    private Camera m_Camera = null;
    [SerializeField]
    private Transform m_TransTopLeft = null;
    [SerializeField]
    private Transform m_TransButtomRight = null;
    /// <summary>
    /// Guards PreparePlayer so a second copy is not started while one is still loading.
    /// </summary>
    private bool m_bIsPerparePlayer = false;
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl = null;
    private PlayerBase m_Player = null;
    /// <summary>
    /// Last item sent to the dress coroutine; asking again for the same item does not restart
    /// dressing.
    /// </summary>
    private CItemInfo m_LastItemInfo = null;
    [SerializeField]
    private PlayMakerFSM m_PlayMaker = null;
    [SerializeField]
    private PlayMakerFSM m_FSMSubMenu = null;
    [SerializeField]
    private GameObject m_SubMenu = null;
    /// <summary>
    /// Sent to m_PlayMaker and m_FSMSubMenu on clicks, while "in" is sent only to close an open sub
    /// menu.
    /// </summary>
    private string m_FSMEventsName = "OnClick";
    private string m_FSMEventsIn = "in";

    [SerializeField]
    private UILabel m_SubMenuLabel = null;

    [SerializeField]
    private UILabel m_SortLabel = null;
    [SerializeField]
    private UISprite m_ArrowSprite = null;
    [SerializeField]
    private UILabel m_txtPage;
    [SerializeField]
    private CreatePrefab m_PrefabMallSwitch = null;
    [SerializeField]
    private CreatePrefab m_PrefabSearchUI = null;
    private MallSwitchControl m_SwitchControl = null;

    private SearchUI m_SearchUI = null;
    #endregion


    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_dancegroupshop;
        }
    }

    /// <summary>
    /// Creates the floating mall-switch control from its prefab, binds it to this window and turns
    /// off its loading animation.
    /// </summary>
    void CreatePrefab()
    {
        //加载悬浮的切换窗口
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();
        if (m_PrefabMallSwitch != null)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The switch prefab is created only on show, so OnRefreshWnd re-runs initialisation
        // without creating it again.
        CreatePrefab();
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();

        base.OnRefreshWnd();
    }

    private MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();

    /// <summary>
    /// With no cached shop data, requests it and waits for the info result; OnGetResultFail is
    /// passed as the failure callback and hides the window, while success arrives through
    /// OnGetShopInfo.
    /// </summary>
    void _InitWnd()
    {
        if (DanceGroupShopData.HasInitData)
        {
            _InitUI();
        }
        else
        {
            DanceGroupShopData.RequestData();
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, OnGetResultFail);
        }
    }

    void OnGetResultFail()
    {
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// Hides the detail panel, resets the sort and filter labels and marks the next page request as
    /// page 0. The first time it builds the list with ReinitList; later calls only refresh the
    /// current page.
    /// </summary>
    void _InitUI()
    {
        m_ExchangeDetial.gameObject.SetActive(false);

        SetDefultBtnState();
        m_bShowFirstPage = true;
        if (m_bListInit)
        {
            m_ExchangeList.RefreshCurrent();
        }
        else
        {
            m_nPageCount = 2;
            m_ExchangeList.ReinitList(m_nPageCount);
            m_bListInit = true;
        }

        ShowPlayerMoney();

        // The preview coroutine is started only when no PreparePlayer is running, so a load in
        // progress is not cut off. If m_Player already exists, it returns at once.
        if (!m_bIsPerparePlayer)
        {
            StartCoroutine("PreparePlayer");
        }
    }

    /// <summary>
    /// ClearShopInfo runs before the base hide so coroutines, the exchange unit and the preview
    /// player are released while this window still owns them.
    /// </summary>
    public override void OnHideWnd()
    {
        ClearShopInfo();
        
        m_ExchangeDetial.ClearExchangeDetial();

        base.OnHideWnd();
    }

    /// <summary>
    /// Checks run in order: an item not flagged new in a package of type New asks the player to
    /// download the new package, and Yes calls OnDownPackageCallBk. Only equipment is previewed,
    /// and a badge whose m_anType[2] is not 2 shows its intro text instead.
    /// </summary>
    public void RequestPreviewEquip(uint itemID)
    {
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if (itemInfo != null)
        {
            if (!itemInfo.m_bIsNew && CommonValue.s_PackageType == PrideLor.Client.Common.Package_Type.New)
            {
                string strTips = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize }); // 客户端商城数据已修改，下载新客户端，享受新功能
                TipsBoxMgr.ShowYesNoTipsBox(strTips, OnDownPackageCallBk, null);
                return;
            }

            if (itemInfo.IsEquip())
            {
                if (itemInfo.IsBadge()) // 玩家信息中的裙子不能显示胸花
                {
                    if (itemInfo.m_anType[2] != 2)
                    {
                        TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro, null);
                        return;
                    }
                }
                // A different item stops any running ProcDressPlayer before starting it again by
                // name with the new item, so two dress passes never overlap.
                if (m_LastItemInfo != itemInfo)
                {
                    m_LastItemInfo = itemInfo;
                    StopCoroutine("ProcDressPlayer");
                    StartCoroutine("ProcDressPlayer", itemInfo);
                }
            }
        }
        else
        {
            Debug.Log("Request Preview Equip Error: itemInfo is null, id = " + itemID);
        }
    }

    /// <summary>
    /// Shows the detail panel for this exchange, passing the required contribution and marking it
    /// as a dance-group mall exchange.
    /// </summary>
    public void RequestExchangeItem(DanceGroupShopExchangeInfo itemInfo)
    {
        m_ExchangeDetial.gameObject.SetActive(true);

        MallExchangeInfoBase exchange = itemInfo;
        m_ExchangeDetial.InitExchangeDetial(exchange, itemInfo.m_nRequestContribution, MallType.DanceGroupMall);
    }

    /// <summary>
    /// Clears the reference only when the unit being destroyed is the current one, so a stale unit
    /// cannot drop a newer unit.
    /// </summary>
    public void DestorySearch(DanceGroup_ShopExchangeUnit exchangeUnit)
    {
        if (m_ExchangeUnit == exchangeUnit)
        {
            m_ExchangeUnit = null;
        }
    }

    /// <summary>
    /// Remembers the unit so InitList can fill it, then fetches the page and count it asks for.
    /// </summary>
    public void RequestSearch(DanceGroup_ShopExchangeUnit exchangeUnit)
    {
        m_ExchangeUnit = exchangeUnit;
        RequestExchangeList(exchangeUnit.ExchangePage, exchangeUnit.ExchangeCount);
    }

    public void OnSearchName(string itemName)
    {
        // Blank or whitespace-only names are ignored; otherwise the data is filtered by name and
        // the visible page refreshed.
        if (string.IsNullOrEmpty(itemName.Trim())) return;
        DanceGroupShopData.RefreshByName(itemName);
        m_ExchangeList.RefreshCurrent();
    }

    public void OnSearchAttribute(EItemSearchFilter type, byte nAttr)
    {
        return;
    }

    public List<EItemSearchFilter> GetFilterList()
    {
        // Ten filter categories are offered to the search UI.
        return new List<EItemSearchFilter> { EItemSearchFilter.HAIR, EItemSearchFilter.JACKET, EItemSearchFilter.PANT, EItemSearchFilter.SHOES, EItemSearchFilter.BADGE, EItemSearchFilter.OTHER, EItemSearchFilter.HANDWING, EItemSearchFilter.WEDDINGRING, EItemSearchFilter.PROPS, EItemSearchFilter.TATTOO };
    }

    #region UI回调函数
    public void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
    #endregion

    /// <summary>
    /// Both server handlers are registered once, when the component starts, rather than on every
    /// show.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, OnGetShopInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopExchangeResult, OnGetExchangeResult);
    }

    void OnGetShopInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupShopGetInfoResult res = msg as GameMsg_S2C_DanceGroupShopGetInfoResult;
        if (res != null)
        {
            // Only error type 0 builds the UI; any other error leaves the window as it is.
            if (res.m_nErrorType == 0)
            {
                _InitUI();
            }
        }
    }

    void OnGetExchangeResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupShopExchangeResult res = msg as GameMsg_S2C_DanceGroupShopExchangeResult;
        if (res != null)
        {
            // The tip key ends with the error code, so error 0 looks up
            // "DanceGroup_ShopExchangeRes_0" and a success still shows its own message.
            string strTips = SystemTips.GetTipsContent("DanceGroup_ShopExchangeRes_" + res.m_nErrorType);
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
            // On success the balances and current page are refreshed and the detail panel is
            // cleared and hidden.
            if (res.m_nErrorType == 0)
            {
                ShowPlayerMoney();
                m_ExchangeList.RefreshCurrent();
                m_ExchangeDetial.ClearExchangeDetial();
                m_ExchangeDetial.gameObject.SetActive(false);
            }
        }
    }

    void ClearShopInfo()
    {
        // Stopping all coroutines can cut off PreparePlayer half way, so its flag and the loading
        // sprite are reset by hand.
        StopAllCoroutines();
        m_bIsPerparePlayer = false;
        m_LastItemInfo = null;
        m_SpriteLoading.gameObject.SetActive(false);

        m_ExchangeDetial.ClearExchangeDetial();
        m_ExchangeDetial.gameObject.SetActive(false);

        // Reset so the next _InitUI calls ReinitList instead of RefreshCurrent.
        m_bListInit = false;
        if (m_ExchangeUnit != null)
        {
            m_ExchangeUnit.OnCellHide();
            m_ExchangeUnit = null;
        }
        if (m_Player != null)
        {
            m_Player.IsToShow = false;
            m_Player.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
            // The field is cleared before the destroy call, so m_Player never refers to a
            // destroyed player.
            PlayerBase go = m_Player;
            m_Player = null;
            go.DestroyPlayerImmediate();
        }
    }

    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// Each part is skipped when its data is missing. The same item ID, 31545, supplies both the
    /// counted quantity and the displayed name.
    /// </summary>
    void ShowPlayerMoney()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            if (player.RoleAttr != null)
            {
                m_LabelPlayerMB.text = player.RoleAttr.Pt.ToString();
                m_LabelPlayerMBind.text = player.RoleAttr.PtBind.ToString();
                m_LabelPlayerGold.text = player.RoleAttr.Money.ToString();
            }

            if (player.RoleItem != null)
            {
                uint itemcount = player.RoleItem.GetAllItemTotalCount(31545);
                m_LabelMedalCount.text = itemcount.ToString();
            }

            CItemInfo itemInfo = ItemDataMgr.GetByID(31545);
            if (itemInfo != null)
            {
                m_LabelMedalName.text = itemInfo.m_strName;
            }
        }
    }

    void RequestExchangeList(int page, int count)
    {
        // Example: right after _InitUI, RequestSearch asking for page 3 with 8 entries fetches
        // page 0 instead, and later requests use the page as given.
        if (m_bShowFirstPage)
        {
            page = 0;
        }
        m_bShowFirstPage = false;
        List<DanceGroupShopExchangeInfo> exchangeList = DanceGroupShopData.GetExchangListBytePage(page, count);

        // Only an earlier list fill is stopped, so the preview coroutines keep running.
        if (m_InitListCoroutine != null)
        {
            StopCoroutine(m_InitListCoroutine);
        }
        // The total passed on is the size of the whole sorted list, not the size of this page.
        m_InitListCoroutine = StartCoroutine(InitList(page, DanceGroupShopData.m_ListSortExchangeList.Count, exchangeList));
    }

    private Coroutine m_InitListCoroutine = null;

    /// <summary>
    /// Waits until the list has been built, fills the current unit, then writes a 1-based page
    /// label.
    /// </summary>
    IEnumerator InitList(int page, int totle, List<DanceGroupShopExchangeInfo> exchangeList)
    {
        while (!m_bListInit)
        {
            yield return null;
        }
        m_ExchangeUnit.InitExchanges(page, totle, exchangeList);
        if (m_txtPage != null)
        {
            // Example: 17 entries at 8 per page gives CeilToInt(2.125) = 3 pages, so page 0 is
            // shown as "1/3"; with no entries totalPage is 0, page is not increased and the label
            // reads "0/0".
            int totalPage = Mathf.CeilToInt(totle * 1.0f / m_ExchangeUnit.ExchangeCount);
            if (totalPage >= 1)
                page++;
            m_txtPage.text = page + "/" + totalPage;
        }
    }

    #region Player
    /// <summary>
    /// Builds the preview only when none exists: it copies the main player's dress, steps the
    /// fake-physics creation to the end, moves the copy to x = -10000 away from the scene, waits
    /// for its body and then attaches a UI camera framed by the two corner transforms.
    /// </summary>
    IEnumerator PreparePlayer()
    {
        m_bIsPerparePlayer = true;
        IEnumerator itor = null;
        if (m_Player == null)
        {
            m_SpriteLoading.gameObject.SetActive(true);

            m_Player = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
            itor = m_Player.CreatePhysics(false, PhysicsType.FAKE);
            while (itor.MoveNext()) { yield return null; }
            Vector3 tempPos = m_Player.cachedTransform.position;
            tempPos.x = -10000;
            m_Player.cachedTransform.position = tempPos;
            while (!m_Player.BodyCreated) { yield return null; }
            m_Player.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera, new CameraLevel(CameraLevel.UIPlayer));
            m_ScrutinizeControl.TargetPlayer = m_Player;

            m_SpriteLoading.gameObject.SetActive(false);
        }
        m_bIsPerparePlayer = false;
    }

    /// <summary>
    /// Runs the four revert steps in a fixed order, each to completion, before the next starts.
    /// </summary>
    IEnumerator RevertPlayer()
    {
        if (m_Player != null)
        {
            IEnumerator itor = null;
            itor = m_Player.ReverBodyToNormalImageAsync();
            while (itor.MoveNext()) { yield return null; }

            itor = m_Player.RevertEffectAsync(false);
            while (itor.MoveNext()) { yield return null; }

            itor = m_Player.RevertClothEffectAsync();
            while (itor.MoveNext()) { yield return null; }

            itor = m_Player.RevertVehicleAsync(false);
            while (itor.MoveNext()) { yield return null; }
        }
    }
    #endregion

    #region 界面交互
    void OnClickSortUp()
    {
        SortBYType(SortType.SortType_Fashion_UP);
    }

    void OnClickSortDown()
    {
        SortBYType(SortType.SortType_Fashion_Down);
    }

    void OnClickDefultSort()
    {
        SortBYType(SortType.SortType_Begin);
    }

    /// <summary>
    /// Fashion up shows the arrow unrotated, fashion down turns it 180 degrees about z, and the
    /// default sort hides it. An unknown type logs an error and leaves the label text null.
    /// </summary>
    void SortBYType(SortType type)
    {
        string strTip = null;
        Vector3 v3 = Vector3.zero;
        bool isHiden = false;
        switch (type)
        {
            case SortType.SortType_Fashion_UP:
                strTip = SystemTips.GetTipsContent("SortTypeFashion");
                v3 = Vector3.zero;
                break;
            case SortType.SortType_Fashion_Down:
                strTip = SystemTips.GetTipsContent("SortTypeFashion");
                v3 = new Vector3(0, 0, -180f);
                break;
            case SortType.SortType_Begin:
                isHiden = true;
                strTip = SystemTips.GetTipsContent("SortTypeDefault");
                v3 = Vector3.zero;
                break;
            default:
                Debug.LogError("DanceGroup_ShopExchangeWnd SortBYType Error SortType : " + type);
                break;
        }
        this.m_ArrowSprite.gameObject.SetActive(!isHiden);
        this.m_ArrowSprite.cachedTransform.localEulerAngles = v3;
        this.m_SortLabel.text = strTip;
        this.m_PlayMaker.SendEvent(m_FSMEventsName);
        // The data is sorted again only when the type changes, so choosing the current sort just
        // updates the buttons.
        if (DanceGroupShopData.CurSortType != type)
        {
            DanceGroupShopData.CurSortType = type;
            DanceGroupShopData.SortByType();
            m_ExchangeList.RefreshCurrent();
        }
    }

    /// <summary>
    /// Resets only the labels and arrow; DanceGroupShopData.CurSortType keeps its value.
    /// </summary>
    void SetDefultBtnState()
    {
        this.m_ArrowSprite.gameObject.SetActive(false);
        this.m_SortLabel.text = SystemTips.GetTipsContent("SortTypeDefault");
        this.m_SubMenuLabel.text = SystemTips.GetTipsContent("Goods_All");
    }

    void OnClickSortBtn()
    {
        m_PlayMaker.SendEvent(m_FSMEventsName);
    }

    void OnClick_UseFilter()
    {
        m_FSMSubMenu.SendEvent(m_FSMEventsName);
    }

    void OnClick_SearchGoods()
    {
        // The search UI is created once on first use and then reused, with its handler set again
        // each time it opens.
        if (m_SearchUI == null)
        {
            m_SearchUI = m_PrefabSearchUI.CreateItemPrefab<SearchUI>();
        }
        if (m_SearchUI != null)
        {
            m_SearchUI.gameObject.SetActive(true);
            m_SearchUI.SetHandler(this);
        }
    }

    void OnClick_ItemBag()
    {
        // Started on MainCoroutine rather than this component, so StopAllCoroutines in
        // ClearShopInfo does not end it when this window hides.
        MainCoroutine.mainCoroutine.StartCoroutine(EnterItemBag());
    }

    IEnumerator EnterItemBag()
    {
        // The loading overlay stays up until the item bag has finished showing, with this window's
        // ID passed to ShowUIAsync.
        LoadingMgr.ShowLoading(true);
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_itembag, null, UIID);
        while (itor.MoveNext()) { yield return null; }
        LoadingMgr.ShowLoading(false);
    }



    /// <summary>
    /// Each category handler below maps one sub-menu button to a MallUICategory.
    /// </summary>
    void OnActivateClothes()
    {
        RefreshGoodsByUICategory(MallUICategory.Cloth);
    }

    void OnActivateHair()
    {
        RefreshGoodsByUICategory(MallUICategory.Hair);
    }

    void OnActivateCoat()
    {
        RefreshGoodsByUICategory(MallUICategory.Coat);
    }

    void OnActivateTrouser()
    {
        RefreshGoodsByUICategory(MallUICategory.Pant);
    }

    void OnActivateShoes()
    {
        RefreshGoodsByUICategory(MallUICategory.Shoes);
    }

    void OnActivateJewel()
    {
        RefreshGoodsByUICategory(MallUICategory.Decs);
    }

    void OnActivateBadge()
    {
        RefreshGoodsByUICategory(MallUICategory.Badge);
    }

    void OnActivateOther()
    {
        RefreshGoodsByUICategory(MallUICategory.Other);
    }

    void OnActivateWing()
    {
        RefreshGoodsByUICategory(MallUICategory.Wing);
    }

    void OnActivateBadgeRing()
    {
        RefreshGoodsByUICategory(MallUICategory.WeddingRing);
    }

    void OnActivateProp()
    {
        RefreshGoodsByUICategory(MallUICategory.Prop);
    }

    void OnActivateAll()
    {
        RefreshGoodsByUICategory(MallUICategory.All);
    }

    void OnActivateTattoo()
    {
        RefreshGoodsByUICategory(MallUICategory.Tattoo);
    }

    void HideSubMenu()
    {
        // The "in" event is sent only while the sub menu is active, so a closed menu is not
        // toggled open.
        if (m_SubMenu.activeSelf)
        {
            this.m_FSMSubMenu.SendEvent(m_FSMEventsIn);
        }
    }

    void RefreshGoodsByUICategory(MallUICategory categoryType)
    {
        IMallUICategoryInfo categpryInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(categoryType);
        if (categpryInfo != null)
        {
            m_SubMenuLabel.text = categpryInfo.CategoryName.ToString();
            // "All" uses the default goods list instead of a goods-type filter, and both paths
            // close the sub menu.
            if (categoryType == MallUICategory.All)
            {
                RefreshDefautGoods();
                return;
            }
            RefreshMallGoods(categpryInfo.GoodsTypes);
        }
        else
        {
            Debug.LogError("IMallUICategoryInfo in not in factory,the type is : "+categoryType);
        }
    }

    #region 商城物品列表刷新

    /// <summary>
    /// 重写物品显示列表
    /// </summary>
    /// <param name="goodsTypes"></param>
    void RefreshMallGoods(GoodsType[] goodsTypes)
    {
        HideSubMenu();
        // The category filter is applied in DanceGroupShopData before the list redraws its current
        // page.
        DanceGroupShopData.RefreshSortList(goodsTypes);
        m_ExchangeList.RefreshCurrent();
    }

    /// <summary>
    /// 刷新默认物品列表
    /// </summary>
    void RefreshDefautGoods()
    {
        HideSubMenu();
        DanceGroupShopData.RefreshDefaultGoodsList();
        m_ExchangeList.RefreshCurrent();
    }
    #endregion
    #endregion
}
