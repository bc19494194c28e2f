/*
 * Runs the star-show exchange mall window. On open it sets up the guide, the switch, category,
 * sort and search controls, has StarShowMallData reload and sort its shop list, and pushes that
 * list into an overlapped grid of item rows. Rows call back into it to preview an item on a copied
 * player model, open the exchange detail panel and advance guide steps. An exchange result from
 * the server shows a tip, and on success it refreshes the currency labels and the grid. Hiding the
 * window stops its coroutines, rolls back the open-mall guide step if the mall guide is active,
 * and destroys the preview player.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;


/// <summary>
/// Acts as the sort, search and category handler for its child controls, and as the controller
/// object that each StarShowMallItem row receives.
/// </summary>
public class StarShowMallCtrl : UIMenuWnd, IOnSortHandle<SortType>, IUISearchHandler, IOnMallUICategoryHandle
{
    #region

    [SerializeField]
    private OverlappedGrid m_Overlapped;
    [SerializeField]
    private CreatePrefab m_PrefabMallSwitch;
    [SerializeField]
    private UILabel m_LabelPlayerMB;
    [SerializeField]
    private UILabel m_LabelPlayerMBind;
    [SerializeField]
    private UILabel m_LabelPlayerGold;
    [SerializeField]
    private UILabel m_LabelMedal;
    [SerializeField]
    private UILabel m_LabelFashion;
    [SerializeField]
    private UILabel m_SubMenuLabel;
    [SerializeField]
    private UILabel m_SortLabel;
    [SerializeField]
    private ShopExchangeDetial m_ExchangeDetial;
    [SerializeField]
    private UISprite m_ArrowSprite;

    [SerializeField]
    private GameObject m_GoLoadingPlayer;
    [SerializeField]
    private MallUICategoryItem[] m_CategoryItems;
    [SerializeField]
    private SortTypeItem[] m_SortTypeItems;
    [SerializeField]
    private UIPlayerShow m_UIPlayerShow;
    [SerializeField]
    private ItemCountPage m_Page;
    [SerializeField]
    private StarShowGuideMgr m_StarShowGuideMgr;
    [SerializeField]
    private Transform m_DockTL;
    [SerializeField]
    private Transform m_DockBR;
    [SerializeField]
    private CreatePrefab m_PrefabSearchUI;

    /// <summary>
    /// Created from m_PrefabMallSwitch each time the window is initialised and bound to this
    /// window.
    /// </summary>
    MallSwitchControl m_SwitchControl;
    MallUICategoryInfoFactory m_MallUICategoryInfoFactory;
    /// <summary>
    /// True while PreparePlayer is running. _InitWnd checks it so a refresh does not start a second
    /// preparation, and OnHideWnd resets it because StopAllCoroutines can end the coroutine before
    /// it clears the flag.
    /// </summary>
    bool m_bIsPerparePlayer = false;
    /// <summary>
    /// Copy of the main player's dress used for previews. PreparePlayer creates it once and
    /// OnHideWnd destroys it.
    /// </summary>
    PlayerBase m_Player = null;
    /// <summary>
    /// Last item sent to preview. Clicking the same item again does not restart the dress
    /// coroutine. Cleared on hide so the first click after reopening previews again.
    /// </summary>
    CItemInfo m_LastItemInfo;
    /// <summary>
    /// Built the first time search is clicked, then reused.
    /// </summary>
    SearchUI m_SearchUI;

    #endregion

    #region override
    public override UIFlag UIID
    {
        get { return UIFlag.ui_starshow_mall; }
    }

    public Transform DockTL
    {
        get { return m_DockTL; }
    }

    public Transform DockBR
    {
        get { return m_DockBR; }
    }

    void Start()
    {
        // Start runs once per component, so the exchange-result handler is registered once however
        // often the window is shown.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ExchangeItemRes, OnGetAgentInfoRes);
    }

    private void OnGetAgentInfoRes(GameMsgBase Msg)
    {
        var obj = Msg as GameMsg_S2C_StarShow_ExchangeItemRes;

        if (obj != null)
        {
            // The tip key ends with the numeric result code, so result 3 looks up
            // "StarShow_Exchange_3". A tip is shown for every result, failure included.
            string strTips = SystemTips.GetTipsContent("StarShow_Exchange_" + obj.m_ExchangeItemRes);
                TipsBoxMgr.ShowOKTipsBox(strTips);
            // Only a successful exchange changes currencies and owned state, so only then are the
            // labels and grid refreshed and the detail panel cleared and hidden.
            if (obj.m_ExchangeItemRes == (byte)StarShowExchangeItemRes.Success)
            {
                RefreshPlayerInfo();
                RefreshCurrent();
                m_ExchangeDetial.ClearExchangeDetial();
                m_ExchangeDetial.gameObject.SetActive(false);
            }
        }
        
    }
    public override void OnShowWnd(WndData wndData)
    {
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Both show and refresh run the full setup. Handlers and the category factory must exist
    /// before the data refresh and sort push the list into the grid.
    /// </summary>
    void _InitWnd()
    {
        Messenger.Broadcast("STAR_SHOW_MALL_OPEN", MessengerMode.DONT_REQUIRE_LISTENER);
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.BuildeDic();
            m_StarShowGuideMgr.AddHideGuideDialogListener();
            m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.MallOpen);
        }
        if (m_ExchangeDetial != null)
        {
            m_ExchangeDetial.SetOnClose(OnCloseExchange);
        }
        CreatePrefab();
        BuildMallUICategoryInfoFactory();
        SetCategoryItemHandle();
        SetSortTypeItemHandle();

        StarShowMallData.RefreshShopData();
        // Re-sorting with SortType_Begin after reloading the shop data resets the arrow and sort
        // label and fills the grid with the fresh list.
        OnSort(SortType.SortType_Begin);

        if (m_ExchangeDetial != null)
        {
            m_ExchangeDetial.gameObject.SetActive(false);
        }
        RefreshPlayerInfo();
        if (!m_bIsPerparePlayer)
        {
            // Starting the coroutine by name lets StopAllCoroutines in OnHideWnd stop it along
            // with ProcDressPlayer.
            StartCoroutine("PreparePlayer");
        }
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
        base.OnRefreshWnd();
    }

    void HideMall()
    {
        UIMgr.CloseUI(this);
    }

    public override void OnHideWnd()
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.RemoveHideGuideDialogListener();
            if (StarShowData.IsGuidingMall())
            {
                m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.MallOpen);
            }
        }
        Messenger.Broadcast("STAR_SHOW_MALL_CLOSE", MessengerMode.DONT_REQUIRE_LISTENER);
        // Stops any player preparation or dressing that is still running before the player it
        // works on is destroyed below.
        this.StopAllCoroutines();
        m_bIsPerparePlayer = false;
        m_LastItemInfo = null;
        if (m_GoLoadingPlayer != null)
        {
            m_GoLoadingPlayer.gameObject.SetActive(false);
        }
        if (m_ExchangeDetial != null)
        {
            m_ExchangeDetial.ClearExchangeDetial();
            m_ExchangeDetial.gameObject.SetActive(false);
        }
        if (m_UIPlayerShow != null)
        {
            // The UI camera is removed while m_Player still refers to the model, before that model
            // is destroyed.
            m_UIPlayerShow.DestroyUIRoleCamera(m_Player);
        }
        if (m_Player != null)
        {
            // The field is cleared before the destroy call, so the window no longer holds the
            // destroyed player.
            var tmp = m_Player;
            m_Player = null;
            tmp.DestroyPlayerImmediate();
        }
        base.OnHideWnd();
    }
        /// <summary>
        /// Runs four revert steps one after another. It steps each inner enumerator by hand and
        /// yields a frame per step, so each step finishes before the next begins.
        /// </summary>
        IEnumerator RevertPlayer()
    {
        if (m_Player != null)
        {
            IEnumerator itor = m_Player.ReverBodyToNormalImageAsync();
            while (itor.MoveNext()){yield return null;}

            itor = m_Player.RevertEffectAsync(false);
            while (itor.MoveNext()) { yield return null; }

            itor = m_Player.RevertClothEffectAsync();
            while (itor.MoveNext()) { yield return null; }

            itor = m_Player.RevertVehicleAsync(false);
            while (itor.MoveNext()) { yield return null; }
        }
    }
    #endregion
    /// <summary>
    /// Confirm callback of the resource-download prompt in RequestPreviewEquip.
    /// </summary>
    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }
    /// <summary>
    /// Creates the search panel lazily, then reactivates it and rebinds this window as its handler
    /// on every click.
    /// </summary>
    void OnClick_SearchGoods()
    {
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
    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
    /// <summary>
    /// Looks up the clicked item. Unknown ids are only logged. A non-new item while the package
    /// type is New prompts a download instead of a preview. Items that are not equipment do
    /// nothing.
    /// </summary>
    public void RequestPreviewEquip(uint itemID)
    {
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);

        if (itemInfo != null)
        {
            if (!itemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
            {
                string tip = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { "", CommonValue.PackageSize });
                TipsBoxMgr.ShowYesNoTipsBox(tip, OnDownPackageCallBk);
            }
            else
            {
                if (itemInfo.IsEquip())
                {
                    // 勋章只有徽章才能穿戴
                    if (itemInfo.IsBadge() && itemInfo.m_anType[2] != 2)
                    {
                        //not equipment to wear, just show info.
                        TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro);
                        return;
                    }

                    // 骨骼和时装，只有穿戴第一次预览时才需要继续往下走
                    if (m_LastItemInfo != itemInfo)
                    {
                        m_LastItemInfo = itemInfo;
                        // Stopping by name first keeps only one ProcDressPlayer run active when
                        // the user clicks a different item before the last dressing finishes.
                        this.StopCoroutine("ProcDressPlayer");
                        this.StartCoroutine("ProcDressPlayer");
                    }
                }
            }
        }
        else
        {
            Debug.Log("Request Preview Equip Error: itemInfo is null, id = " + itemID);
        }
    }

    /// <summary>
    /// Builds the preview model only if none exists: it copies the main player's dress, creates
    /// Quad physics frame by frame, then waits for the body. The loading indicator covers only this
    /// build. An existing model goes straight to CreateUIPlayer.
    /// </summary>
    IEnumerator PreparePlayer()
    {
        m_bIsPerparePlayer = true;
        if (m_Player == null)
        {
            IsShowPlayerLoading(true);

            m_Player = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);

            IEnumerator itor = m_Player.CreatePhysics(false, PhysicsType.Quad);
            while (itor.MoveNext())
            {
                yield return null;
            }
            Vector3 tempPos = m_Player.transform.position;
            // Only x moves. A model at (3, 1, 5) ends up at (-10000, 1, 5).
            m_Player.transform.position = new Vector3(-10000, tempPos.y, tempPos.z);
            while (!m_Player.BodyCreated)
            {
                yield return null;
            }
        }
        if (m_UIPlayerShow != null)
        {
            m_UIPlayerShow.CreateUIPlayer(m_Player, new CameraLevel(CameraLevel.UIPlayer));
        }
        IsShowPlayerLoading(false);
        m_bIsPerparePlayer = false;
    }

    void IsShowPlayerLoading(bool isShow)
    {
        if (m_GoLoadingPlayer != null)
        {
            m_GoLoadingPlayer.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Registers this window with every sort button. Null slots in the serialized array are
    /// skipped.
    /// </summary>
    void SetSortTypeItemHandle()
    {
        if (m_SortTypeItems != null)
        {
            SortTypeItem item = null;
            for (int i = 0; i < m_SortTypeItems.Length; i++)
            {
                item = m_SortTypeItems[i];
                if (item != null)
                {
                    item.RegistHandle(this);
                }
            }
        }
    }

    /// <summary>
    /// The factory is kept across openings, so later opens reuse it.
    /// </summary>
    void BuildMallUICategoryInfoFactory()
    {
        if (m_MallUICategoryInfoFactory == null)
        {
            m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();
        }
    }

    /// <summary>
    /// If pay info is null, the three currency labels keep their old text, but fashion and medal
    /// counts still update.
    /// </summary>
    void RefreshPlayerInfo()
    {
        PayInfo payInfo = CommonLogic.GetMainPlayerPayInfo();

        if (payInfo != null)
        {
            if (m_LabelPlayerMB != null)
            {
                m_LabelPlayerMB.text = payInfo.PriceM.ToString();
            }
            if (m_LabelPlayerMBind != null)
            {
                m_LabelPlayerMBind.text = payInfo.PriceMbind.ToString();
            }
            if (m_LabelPlayerGold != null)
            {
                m_LabelPlayerGold.text = payInfo.PriceG.ToString();
            }
        }
        if (m_LabelFashion != null)
        {
            m_LabelFashion.text = CommonLogic.GetFashionValue().ToString();
        }

        if (m_LabelMedal != null)
        {
            m_LabelMedal.text = StarShowData.GetMedalCount().ToString();
        }
    }

    void SetCategoryItemHandle()
    {
        if (m_CategoryItems != null)
        {
            MallUICategoryItem item = null;
            for (int i = 0; i < m_CategoryItems.Length; i++)
            {
                item = m_CategoryItems[i];
                if (item != null)
                {
                    item.RegistHandle(this);
                }
            }
        }
    }

    /// <summary>
    /// Every filter, search and sort writes into StarShowMallData.SortShopInfoList. This pushes
    /// that list, this controller and the page indicator into the grid.
    /// </summary>
    void RefreshCurrent()
    {
        if (m_Overlapped != null)
        {
            m_Overlapped.RefreshGrid(StarShowMallData.SortShopInfoList, this, m_Page);
        }
    }

    /// <summary>
    /// Instantiates the mall switch, binds it to this window and turns its loading animation off.
    /// </summary>
    void CreatePrefab()
    {
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();
        if (m_PrefabMallSwitch != null)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
        }
    }

    #region IUISearchHandler 搜索相关
    /// <summary>
    /// Names that are empty after trimming, such as "  ", return early and leave the grid as it is.
    /// </summary>
    public void OnSearchName(string itemName)
    {
        if(string.IsNullOrEmpty(itemName.Trim()))
        {
            return;
        }
        StarShowMallData.RefreshByName(itemName);
        RefreshCurrent();
    }
    /// <summary>
    /// Attribute searches leave the shop list and grid unchanged.
    /// </summary>
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr) { }
    /// <summary>
    /// A new list of the ten filter categories offered by the search panel is built on every call.
    /// </summary>
    public List<EItemSearchFilter> GetFilterList()
    {
        return new List<EItemSearchFilter>()
        {
            EItemSearchFilter.HAIR,
            EItemSearchFilter.JACKET,
            EItemSearchFilter.PANT,
            EItemSearchFilter.SHOES,
            EItemSearchFilter.BADGE,
            EItemSearchFilter.OTHER,
            EItemSearchFilter.HANDWING,
            EItemSearchFilter.WEDDINGRING,
            EItemSearchFilter.PROPS,
            EItemSearchFilter.TATTOO,
        };
    }

    #endregion

    #region 响应商城左侧分类栏
    /// <summary>
    /// All reloads the full list under the "Goods_All" label. Other categories filter by the
    /// factory's goods types. An unknown category logs an error, sets the sub-menu label to null
    /// and still refreshes the grid with the current list.
    /// </summary>
    public void OnMallUICategoryChange(MallUICategory type)
    {
        string subMenuLable = null;
        if (type == MallUICategory.All)
        {
            StarShowMallData.RefreshAllType();
            subMenuLable = SystemTips.GetTipsContent("Goods_All");
        }
        else
        {
            IMallUICategoryInfo mallUICategoryInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(type);
            if (mallUICategoryInfo != null)
            {
                StarShowMallData.RefreshSortList(mallUICategoryInfo.GoodsTypes);
                subMenuLable = mallUICategoryInfo.CategoryName.ToString();
            }
            else
            {
                Debug.LogError("IMallUICategoryInfo in not in factory,the type is : " + type.ToString());
            }
        }
        if (m_SubMenuLabel != null)
        {
            m_SubMenuLabel.text = subMenuLable;
        }
        RefreshCurrent();
    }
    #endregion

    #region TabelLine操作接口
    /// <summary>
    /// Called by a row's exchange button. Shows the detail panel and fills it with that row's info
    /// for the StarShow mall type.
    /// </summary>
    public void ShowDetail(StarShowMallInfo m_Info)
    {
        if (m_ExchangeDetial != null)
        {
            m_ExchangeDetial.gameObject.SetActive(true);
            m_ExchangeDetial.InitExchangeDetial(m_Info, 0, MallType.StarShow);
        }
    }

    /// <summary>
    /// The arrow comes from the enum name. SortType_Price_Down lowercases to "sorttype_price_down",
    /// which contains "down", so the arrow turns to (0, 0, -180). An _UP name leaves it at zero.
    /// SortType_Begin contains neither, so the arrow is hidden.
    /// </summary>
    public void OnSort(SortType type)
    {
        StarShowMallData.CurSortType = type;
        StarShowMallData.SortByType();
        RefreshCurrent();
        if (m_ArrowSprite != null)
        {
            string tmp = type.ToString().ToLower();
            bool up = tmp.Contains("up");
            bool down = tmp.Contains("down");
            if (up || down)
            {
                m_ArrowSprite.gameObject.SetActive(true);
                m_ArrowSprite.transform.localEulerAngles = up ? Vector3.zero : Vector3.back * 180;
            }
            else
            {
                m_ArrowSprite.gameObject.SetActive(false);
            }
        }
        if (m_SortLabel != null)
        {
            m_SortLabel.text = GetTips(type);
        }
    }

    /// <summary>
    /// Rows forward their drag events here so the page indicator is shown while scrolling.
    /// </summary>
    public void OnDragItem()
    {
        if (m_Page != null)
        {
            m_Page.ShowPage();
        }
    }

    /// <summary>
    /// Ascending and descending variants share one label. Any type not listed returns null, which
    /// empties the sort label.
    /// </summary>
    string GetTips(SortType type)
    {
        switch (type)
        {
            case SortType.SortType_Begin:
                return SystemTips.GetTipsContent("SortTypeDefault");
            case SortType.SortType_Price_UP:
            case SortType.SortType_Price_Down:
                return SystemTips.GetTipsContent("SortTypePrice");
            case SortType.SortType_Fashion_UP:
            case SortType.SortType_Fashion_Down:
                return SystemTips.GetTipsContent("SortTypeFashion");
            default:
                return null;
        }
    }
    #endregion

    #region 商城跳转界面

    //打开仓库
    void OnClick_ItemBag()
    {
        UIMgr.ShowUISync(UIFlag.ui_itembag, UIID, null, UIID);
    }

    /// <summary>
    /// Registered with the detail panel in _InitWnd. Closing the panel completes the ExchangeClose
    /// guide step.
    /// </summary>
    void OnCloseExchange()
    {
        FinishStarShowGuide(StarShowGuideStep.ExchangeClose);
    }
    #endregion

    #region 引导相关
    void FinishStarShowGuide(StarShowGuideStep step)
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.FinishiGuide(step);
        }
    }

    /// <summary>
    /// 显示物品指引
    /// </summary>
    public void ShowItemGuide(Transform trans)
    {
        // Acts only during the MallFristItem or ExchangeOpen steps. It points both guides' arrows
        // at the first row's transform, then shows the current guide on the first-item step, or
        // rolls MallFristItem back during ExchangeOpen.
        bool bFrist = StarShowData.CurGuideStep == StarShowGuideStep.MallFristItem;
        if (bFrist || StarShowData.CurGuideStep == StarShowGuideStep.ExchangeOpen)
        {
            if (m_StarShowGuideMgr != null)
            {
                FunctionGuideDock guide = m_StarShowGuideMgr.GetGuide(StarShowGuideStep.MallFristItem);
                if (guide != null)
                {
                    guide.m_TransGuideArrow = trans;
                }
                guide = m_StarShowGuideMgr.GetGuide(StarShowGuideStep.ExchangeOpen);
                if (guide != null)
                {
                    guide.m_TransGuideArrow = trans;
                }
                if (bFrist)
                {
                    m_StarShowGuideMgr.ShowCurGuide();
                }
                else
                {
                    m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.MallFristItem);
                }
            }
        }
    }

    /// <summary>
    /// The step completes only when the guide's arrow targets the clicked row's transform, so
    /// clicks on other rows do not advance the guide.
    /// </summary>
    public void FinishGuide(StarShowGuideStep step, Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            FunctionGuideDock guide = m_StarShowGuideMgr.GetGuide(step);
            if (guide != null && guide.m_TransGuideArrow == trans)
            {
                m_StarShowGuideMgr.FinishiGuide(step);
            }
        }
    }
    #endregion
}
