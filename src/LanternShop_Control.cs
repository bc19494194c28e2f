/*
 * Drives the lantern shop window. On show it builds the mall switch prefab, refreshes
 * LanternShopData, rebuilds or refreshes the exchange list, and starts a coroutine that builds a
 * copy of the main player for previewing clothes. List units call RequestSearch for a page of
 * LanternShopItemInfo, which InitList hands to the requesting LanternShop_Unit once the list is
 * initialised. Item cells call RequestPreviewEquip and RequestExchangeItem. Sorting, category
 * filters and name search change LanternShopData and then refresh the current grid. Hiding the
 * window stops every coroutine on it and destroys the preview player, so the next show starts a
 * fresh load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Player;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Common.Messengers;

public class LanternShop_Control:UIMenuWnd,IUISearchHandler
{
    [SerializeField]
    private ShopExchangeDetial m_ExchangeDetial;
    [SerializeField]
    private LanternShop_List m_ExchangeList;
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
    private UISprite m_SpriteLoading;
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private Transform m_TransTopLeft;
    [SerializeField]
    private Transform m_TransButtomRight;
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;
    [SerializeField]
    private PlayMakerFSM m_PlayMaker;
    [SerializeField]
    private PlayMakerFSM m_FSMSubMenu;
    [SerializeField]
    private GameObject m_SubMenu;
    [SerializeField]
    private UILabel m_SubMenuLabel;
    [SerializeField]
    private UILabel m_SortLabel;
    [SerializeField]
    private  LanternMallGuide m_LanternMallGuide;
    [SerializeField]
    private UISprite m_ArrowSprite;
    [SerializeField]
    private UILabel m_txtPage;
    [SerializeField]
    private CreatePrefab m_PrefabMallSwitch;
    [SerializeField]
    private Transform m_DockTL;
    [SerializeField]
    private Transform m_DockBR;

      //查询
    [SerializeField]
    private CreatePrefab m_PrefabSearchUI;

    /// <summary>
    /// Page count handed to ReinitList. _InitWnd assigns 2 again before each first build, so the
    /// value passed is always 2 there.
    /// </summary>
    private int m_nPageCount = 2;   // item page count for one time,default is 2

    /// <summary>
    /// Set on every _InitWnd and consumed by the next RequestExchangeList, which then asks for page
    /// 0 whatever page the unit asked for.
    /// </summary>
    private bool m_bShowFirstPage = false;  // whether show first page item
    /// <summary>
    /// Stays false until _InitWnd first builds the list, and becomes false again after
    /// ClearShopInfo. _InitWnd uses it to choose between a full build and RefreshCurrent, and
    /// InitList waits on it.
    /// </summary>
    private bool m_bListInit = false;
    /// <summary>
    /// The unit that made the latest search request; InitList fills this unit rather than its
    /// caller. DestorySearch clears it only if it is still the same unit, and ClearShopInfo hides
    /// its cell.
    /// </summary>
    private LanternShop_Unit m_ExchangeUnit;
    /// <summary>
    /// True while PreparePlayer is running. ClearShopInfo resets it by hand because
    /// StopAllCoroutines can stop the coroutine before it reaches its own reset.
    /// </summary>
    private bool m_bIsPerparePlayer = false;
    /// <summary>
    /// Preview copy of the main player, null until PreparePlayer creates it. ClearShopInfo sets it
    /// back to null before the copy is destroyed.
    /// </summary>
    private PlayerBase m_Player;
    private MallFitting m_Fitting = new MallFitting();
    /// <summary>
    /// Last item sent to ProcDressPlayer. A repeat click on the same item does nothing until
    /// ClearShopInfo sets this back to null.
    /// </summary>
    private CItemInfo m_LastItemInfo;
    private MallSwitchControl m_SwitchControl;
    /// <summary>
    /// Counter compared by InitList after its wait; only the newest request's coroutine goes on to
    /// fill the unit.
    /// </summary>
    private int m_nListRequestId = 0;
    /// <summary>
    /// Click event sent to the sort and sub-menu state machines. The "in" event below is sent only
    /// by HideSubMenu.
    /// </summary>
    private string m_FSMEventsName = "OnClick";
    private string m_FSMEventsIn = "in";

    //查询
    private SearchUI m_SearchUI;

    private MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_lanternshop;
        }
    }
    public LanternMallGuide CurLanternMallGuide
    {
        get
        {
            return m_LanternMallGuide;
        }
    }

    public Transform DockTL
    {
        get
        {
            return m_DockTL;
        }
    }
    public Transform DockBR
    {
        get
        {
            return m_DockBR;
        }
    }


    /// <summary>
    /// Builds the mall switch from its prefab holder on each show and hands it this window, with
    /// its loading animation turned off.
    /// </summary>
    void CreatePrefab()
    {
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();
        if (m_SwitchControl != null)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Order matters here: switch prefab first, then window state, then the base show.
        CreatePrefab();
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Shop data is refreshed before the list is touched, so both the full build and the refresh
    /// path read the new data. The detail panel starts hidden and the sort and category labels show
    /// their defaults.
    /// </summary>
    void _InitWnd()
    {
        m_ExchangeDetial.gameObject.SetActive(false);
        SetDefultBtnState();
        // get & refresh exchange data
        LanternShopData.RefreshShopData();

        m_bShowFirstPage = true;

        // refresh list
        if (m_bListInit)
        {
            m_ExchangeList.RefreshCurrent();
        }
        else
        {
            m_nPageCount = 2;
            m_ExchangeList.ReinitList(m_nPageCount);            // init exchange list
            m_bListInit = true;
        }

        if (m_LanternMallGuide != null)
        {
            m_LanternMallGuide.OnGuideContinue();
        }
        ShowPlayerMoney();

        // Started only when no PreparePlayer is running, so a refresh never runs two on the same
        // character nor cuts off a load in progress.
        if (!m_bIsPerparePlayer)
        {
            StartCoroutine("PreparePlayer");
        }
    }

    public override void OnHideWnd()
    {
        // Coroutines, the preview player and cells are cleared before the base hide runs.
        ClearShopInfo();
        m_ExchangeDetial.ClearExchangeDetial();
        base.OnHideWnd();
    }
    public override void OnRefreshWnd()
    {
        // Refresh reuses _InitWnd. Since m_bListInit is still true, the list is only refreshed,
        // and an existing preview player is kept because PreparePlayer returns at once.
        _InitWnd();
        base.OnRefreshWnd();
    }

    #region button request
    /// <summary>
    /// preview the equip in CCloth
    /// </summary>
    public  void RequestPreviewEquip(uint itemID)
    {
        // A known item has three outcomes. In a New package type, an item without m_bIsNew asks to
        // download the full package. A badge whose m_anType[2] is not 2 only shows its intro text.
        // Any other equip not already shown starts a fresh ProcDressPlayer. Items that are not
        // equip are ignored.
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if (itemInfo != null)
        {
            if (itemInfo.m_bIsNew == false && CommonValue.s_PackageType == Package_Type.New)
            {
                string textContent = SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize);
                TipsBoxMgr.ShowYesNoTipsBox(textContent, new CallBKNoData(OnDownPackageCallBk), null);
            }
            else if (itemInfo.IsEquip())
            {
                if (itemInfo.IsBadge() && itemInfo.m_anType[2] != 2)
                {
                    TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro, null);
                }
                else if (m_LastItemInfo != itemInfo)
                {
                    m_LastItemInfo = itemInfo;
                    // StopCoroutine with a string stops only coroutines started with the same
                    // string, which is why both calls use the name. The previous dress-up is cut
                    // off before the new one begins.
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
    /// request exchange item from exchange object
    /// </summary>
    public void RequestExchangeItem(LanternShopItemInfo itemInfo)
    {
        // The panel is activated before InitExchangeDetial runs. The shop item is passed on
        // through its MallExchangeInfoBase type.
        m_ExchangeDetial.gameObject.SetActive(true);
        MallExchangeInfoBase tempExchangeInfo = itemInfo;
       
        m_ExchangeDetial.InitExchangeDetial(tempExchangeInfo, 0, MallType.LanternMall);
    }

    public void DestorySearch(LanternShop_Unit exchangeUnit)
    {
        // Only the current unit is cleared, so a stale cell going away does not drop a newer
        // unit's request.
        if (m_ExchangeUnit == exchangeUnit)
        {
            m_ExchangeUnit = null;
        }
    }

    public void RequestSearch(LanternShop_Unit exchangeUnit)
    {
        // Stored before the request because InitList later fills m_ExchangeUnit, not this
        // argument.
        m_ExchangeUnit = exchangeUnit;
        RequestExchangeList(exchangeUnit.ExchangePage, exchangeUnit.ExchangeCount);
    }

    #endregion

    #region event process
    /// <summary>
    /// Searchs the items by name.
    /// </summary>
    /// <param name="itemName">Item name.</param>
    public void OnSearchName(string itemName)
    {
        // Names that are empty after trimming are ignored. The untrimmed name is what
        // RefreshByName receives.
        if (string.IsNullOrEmpty(itemName.Trim()))
        {
            return;
        }

        LanternShopData.RefreshByName(itemName);
        m_ExchangeList.RefreshCurrent();
    }
    //搜索部位，外观
    public void OnSearchAttribute(byte type, List<byte> attrList)
    {
        if (attrList.Count == 0)
        {
            return;
        }
    }
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
    }

    public List<EItemSearchFilter> GetFilterList()
    {
        
        // A new list is built on each call, in this order, for the search UI's filter choices.
        List<EItemSearchFilter> temp = new List<EItemSearchFilter>() { EItemSearchFilter.HAIR, EItemSearchFilter.JACKET, EItemSearchFilter.PANT, EItemSearchFilter.SHOES, EItemSearchFilter.BADGE, EItemSearchFilter.OTHER, EItemSearchFilter.HANDWING, EItemSearchFilter.WEDDINGRING, EItemSearchFilter.PROPS, EItemSearchFilter.TATTOO };

        return temp;

    }

    private void OnClickCloseBtn()
    {
        // The guide checks whether it is finished before the quit message is broadcast; the window
        // closes last.
        if (m_LanternMallGuide != null)
        {
            m_LanternMallGuide.CheckFinish();
        }
        // DONT_REQUIRE_LISTENER lets the broadcast go out even when nothing is listening.
        Messenger.Broadcast("LanternGuide_QuitLanternMall", MessengerMode.DONT_REQUIRE_LISTENER);
        UIMgr.CloseUI(this);
    }

    #endregion
    void Start()
    {
        // Registered in Start, so the handler is added once for the object's lifetime, not on
        // every show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeLanternResult, new NetMsgProcessor(OnGetExchangeResult));
    }

    void OnGetExchangeResult(GameMsgBase msg)
    {
        // Messages of other types fail the as-cast and are ignored.
        GameMsg_S2C_ExchangeLanternResult exchangeResultMsg = msg as GameMsg_S2C_ExchangeLanternResult;
        if (exchangeResultMsg != null)
        {
            // Every result, success or failure, shows a tip keyed by its error type. Success also
            // refreshes balances and the list and closes the detail panel.
            string log = SystemTips.GetTipsContent("Lantern_ExchangeError_" + exchangeResultMsg.m_nErrorType);
            TipsBoxMgr.ShowOKTipsBox(log, null);
            if (exchangeResultMsg.m_nErrorType == (uint)ErrorType.Success)
            {
                ShowPlayerMoney();
                m_ExchangeList.RefreshCurrent();
                m_ExchangeDetial.ClearExchangeDetial();
                m_ExchangeDetial.gameObject.SetActive(false);
            }
        }
    }
    #region prepare shop info
    /// <summary>
    /// clear shop info when hide wnd
    /// </summary>
    void ClearShopInfo()
    {
        // Stops PreparePlayer, ProcDressPlayer and any waiting InitList, so the flags and state
        // they would have reset are reset below.
        StopAllCoroutines();
        m_bIsPerparePlayer = false;
        m_LastItemInfo = null;
        m_SpriteLoading.gameObject.SetActive(false);
        m_ExchangeDetial.ClearExchangeDetial();
        m_ExchangeDetial.gameObject.SetActive(false);
        // Forces the next _InitWnd to rebuild through ReinitList instead of RefreshCurrent.
        m_bListInit = false;
        
        if (m_ExchangeUnit != null)
        {
            m_ExchangeUnit.OnCellHide();
            m_ExchangeUnit = null;
        }

        // The scrutinize control drops the target and the field is cleared before EndFitting and
        // the destroy, so nothing reads m_Player while the copy is being torn down.
        if (m_Player != null)
        {
            m_Player.IsToShow = false;
            m_Player.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
            PlayerBase tempPlayer = m_Player;
            m_Player = null;
            m_Fitting.EndFitting(tempPlayer);
            tempPlayer.DestroyPlayerImmediate();
        }
    }

    void OnDownPackageCallBk()
    {
        // Yes callback of the download prompt shown by RequestPreviewEquip.
        PAutoUpdateLogic.DownloadPackage();
    }

    void ShowPlayerMoney()
    {
        // Balances are read from the main player, not the preview copy. A missing RoleAttr or
        // RoleItem leaves the matching labels as they were.
        PlayerBase tempPlayer = CommonLogicData.MainPlayer;
        if (tempPlayer != null)
        {
            if (tempPlayer.RoleAttr != null)
            {

                m_LabelPlayerMB.text = tempPlayer.RoleAttr.Pt.ToString();
                m_LabelPlayerMBind.text = tempPlayer.RoleAttr.PtBind.ToString();
                m_LabelPlayerGold.text = tempPlayer.RoleAttr.Money.ToString();
                m_LabelFashion.text = tempPlayer.RoleAttr.FashionValue.ToString();
            }

            if (tempPlayer.RoleItem != null)
            {
                // The medal label shows the total count, across the role's items, of the item with
                // this fixed id.
                uint allStatusItemCount = tempPlayer.RoleItem.GetAllItemTotalCount(31946u);

                m_LabelMedal.text= allStatusItemCount.ToString();
            }
        }
    }
    #endregion

    #region exchange list
    /// <summary>
    /// Requests the exchange list.
    /// according to page and count,which get from ExchangeUnit,
    /// refresh shop data from code,
    /// </summary>
    /// <param name="page">Page.</param>
    /// <param name="count">Count.</param>
    void RequestExchangeList(int page, int count)
    {
        // clear current cell at once for the first item page
        if (m_bShowFirstPage)
        {
            // The page normally comes from the unit, but the first request after _InitWnd is
            // forced to page 0.
            page = 0;
        }
        m_bShowFirstPage = false;

        // The total passed on is the whole sorted list's count, not the count of this page.
        List<LanternShopItemInfo> exchangeList = LanternShopData.GetExchangListBytePage(page, count);
        // Each request gets a new id so an older InitList cannot fill the unit after a newer one.
        m_nListRequestId++;
        StartCoroutine(InitList(page, LanternShopData.m_SortShopInfoList.Count, exchangeList));
    }

    IEnumerator InitList(int page, int totle, List<LanternShopItemInfo> exchangeList)
    {
        // The id is captured when the coroutine starts. A later RequestExchangeList raises the
        // counter, so this coroutine exits after its wait.
        int requestId = m_nListRequestId;
        while (!m_bListInit)
        {
            yield return null;
        }

        if (requestId != m_nListRequestId)
        {
            yield break;
        }

       

        // Data is passed to the unit before the page text is updated.
        m_ExchangeUnit.InitExchanges(page, totle, exchangeList);
        if (m_txtPage != null)
        {
            // For example, 25 items at 10 per page with page 0 give totalPage 3 and the text
            // "1/3". With 0 items totalPage is 0, page is not raised, and the text reads "0/0".
            int totalPage = Mathf.CeilToInt(totle * 1.0f / m_ExchangeUnit.ExchangeCount);
            if (totalPage >= 1)
            {
                page++;
            }

            m_txtPage.text = page + "/" + totalPage;
        }

        
    }
    #endregion

    #region player prepare
    /// <summary>
    /// Prepares the player.
    /// </summary>
    /// <returns>The player.</returns>
    IEnumerator PreparePlayer()
    {
        // The flag is set on the first step. If m_Player already exists, the coroutine ends at
        // once.
        m_bIsPerparePlayer = true;
        IEnumerator itor = null;
        if (m_Player == null)
        {
            m_SpriteLoading.gameObject.SetActive(true);
            // Copies the main player's dress, and fitting begins on the copy before its physics
            // are created.
            m_Player = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
            m_Fitting.BeginFitting(m_Player);
            itor = m_Player.CreatePhysics(false, PhysicsType.Normal);
            // Each step of the inner iterator takes one frame.
            while (itor.MoveNext())
            {
                yield return null;
            }

            Vector3 tempPos = m_Player.cachedTransform.position;
            // Moves the copy to x = -10000 and leaves y and z as they were. It is seen only
            // through the UI role camera.
            tempPos.x = -10000;
            m_Player.cachedTransform.position = tempPos;

            // The camera is created only after the body exists.
            while (!m_Player.BodyCreated)
            {
                yield return null;
            }

            // The camera area is framed by the world positions of the two corner transforms.
            m_Player.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera, new CameraLevel(CameraLevel.UIPlayer));
            m_ScrutinizeControl.TargetPlayer = m_Player;

            m_SpriteLoading.gameObject.SetActive(false);
        }

        m_bIsPerparePlayer = false;
    }

    IEnumerator RevertPlayer()
    {
        // Undoes fitting, effects, cloth effects and vehicle in that order, each stepped one frame
        // at a time. The coroutine ends at once without a preview player.
        if (m_Player != null)
        {
            IEnumerator itor = m_Fitting.RevertCurrentPlayer(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = m_Player.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = m_Player.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = m_Player.RevertVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    IEnumerator ProcDressPlayer(CItemInfo itemInfo)
    {
        // The cloth slot decides the path. Transform items only strip cloth and general effects,
        // while all other items revert the whole preview first.
        ItemCloth_Type tempCurType = (ItemCloth_Type)itemInfo.GetClothPos();

        // do restore actions
        if (tempCurType == ItemCloth_Type.ItemCloth_Type_Transform)
        {
            IEnumerator itor = m_Player.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = m_Player.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            // first revert player to the first state
            IEnumerator itor = RevertPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }

            // do body change actions
            if (itemInfo.IsCloth())
            {
                // Waits a single 0.1-second step if the body is still loading. The
                // state is not checked again afterwards.
                if (!m_Player.BodyCreated)
                {
                    yield return new WaitForSeconds(0.1f);
                }

                itor = m_Fitting.TryOnCloth(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // Runs for every item that is not a transform; items that are not badges pass 0.
            itor = m_Fitting.TryOnBadge(itemInfo.IsBadge() ? itemInfo.m_nType : 0);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // Items with a sex requirement also reset vehicle and effects. A vehicle item is mounted
        // by its m_nType, and the cloth effect is loaded when m_nClothEffect is above 0, otherwise
        // effects are reverted again.
        if (itemInfo.m_SexNeed != Sex_Type.None)
        {
            IEnumerator vehicleItor = m_Player.RevertVehicleAsync(false);
            while (vehicleItor.MoveNext()) yield return null;

            uint vehicleId = itemInfo.IsVehicle() ? itemInfo.m_nType : 0;

            if (vehicleId != 0)
            {
                vehicleItor = m_Fitting.TryOnVehicle(vehicleId);
                while (vehicleItor.MoveNext()) yield return null;
            }
            
            vehicleItor = m_Player.RevertEffectAsync(false);
            while (vehicleItor.MoveNext()) yield return null;

            uint effectId = itemInfo.m_nClothEffect;
            if (effectId > 0)
            {
                vehicleItor = m_Player.LoadClothEffect(effectId, tempCurType, itemInfo.m_ClothColor);
                while (vehicleItor.MoveNext()) yield return null;
            }
            else
            {
                vehicleItor = m_Player.RevertEffectAsync(false);
                while (vehicleItor.MoveNext()) yield return null;
            }

            // Applied after the effect is loaded or reverted.
            m_Player.ChangeClothEffect();
        }

        // Note: must do do restore actions
        if (tempCurType == ItemCloth_Type.ItemCloth_Type_Transform)
        {
            // Transform items switch the body into transform mode before the cloth is tried on.
            // Other items leave transform mode only when the player's items hold a transform
            // cloth.
            m_Player.ChangeClothToTransform(true);
            IEnumerator itor = m_Fitting.TryOnCloth(itemInfo);
            while (itor.MoveNext()) 
            {
                yield return null;
            }
        }
        else if (tempCurType != ItemCloth_Type.ItemCloth_Type_Transform && m_Player.RoleItem != null && m_Player.RoleItem.HasTransformCloth())
        {
            m_Player.ChangeClothToTransform(false);
        }
    }
        
    #endregion

    #region refresh night listedit view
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
    /// The label, arrow and FSM event are updated on every call. The data is re-sorted and the list
    /// refreshed only when the type changes, so clicking Fashion up twice sorts once.
    /// </summary>
    void SortBYType(SortType type)
    {
        string name = null;
        Vector3 rotation = Vector3.zero;
        bool isDefault = false;
        switch (type)
        {
            case SortType.SortType_Fashion_UP:
                {
                    name = SystemTips.GetTipsContent("SortTypeFashion");
                    rotation = Vector3.zero;
                    break;
                }
            case SortType.SortType_Fashion_Down:
                {
                    name = SystemTips.GetTipsContent("SortTypeFashion");
                    // Down turns the arrow 180 degrees about z; up uses no rotation.
                    rotation = new Vector3(0, 0, -180);
                    break;
                }
            case SortType.SortType_Begin:
                {
                    isDefault = true;
                    name = SystemTips.GetTipsContent("SortTypeDefault");
                    rotation = Vector3.zero;
                    break;
                }
            default:
                {
                    // An unknown type is logged and then goes through the steps below with a null
                    // label and an unrotated arrow.
                    Debug.LogError("LanternShop_Control SortBYType Error SortType : " + type);
                    break;
                }
        }
        m_ArrowSprite.gameObject.SetActive(!isDefault);
        m_ArrowSprite.cachedTransform.localEulerAngles = rotation;
        m_SortLabel.text = name;
        m_PlayMaker.SendEvent(m_FSMEventsName);
        if (LanternShopData.CurSortType != type)
        {
            LanternShopData.CurSortType = type;
            LanternShopData.SortByType();
            m_ExchangeList.RefreshCurrent();
        }
    }

    /// <summary>
    /// Resets only the labels and the arrow.
    /// </summary>
    void SetDefultBtnState()
    {
        m_ArrowSprite.gameObject.SetActive(false);
        m_SortLabel.text = SystemTips.GetTipsContent("SortTypeDefault");
        m_SubMenuLabel.text = SystemTips.GetTipsContent("Goods_All");
    }
    void OnClickSortBtn()
    {
        m_PlayMaker.SendEvent(m_FSMEventsName);
    }

    void OnClick_SearchGoods() 
    {
        // The search UI is created once and kept. Later clicks reactivate it and set this window
        // as its handler again.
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

    #region jump from lanternshop ui to itembag ui
    void OnClick_ItemBag()
    {
        // Runs on the shared MainCoroutine object, so this window's StopAllCoroutines does not
        // stop it.
        MainCoroutine.mainCoroutine.StartCoroutine(EnterItemBag());
    }
    IEnumerator EnterItemBag()
    {
        LoadingMgr.ShowLoading(true);
        // The loading overlay stays up while ShowUIAsync is stepped one frame at a time.
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_itembag, UIID, null, UIID);
        while (itor.MoveNext())
        {
            yield return null;
        }

        LoadingMgr.ShowLoading(false);
    }
    #endregion

    //衣服分类
    void OnActivateClothes()
    {
        // Each category handler passes one MallUICategory to RefreshGoodsByUICategory, which sets
        // the sub-menu label and filters by that category's goods types.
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
    void OnActivateTattoo()
    {
        RefreshGoodsByUICategory(MallUICategory.Tattoo);
    }
 
    void OnActivateAll()
    {
        // The "All" choice clears the filter with RefreshAllType instead of passing goods types,
        // and it resets the label to the default.
        HideSubMenu();
        LanternShopData.RefreshAllType();
        m_ExchangeList.RefreshCurrent();
        m_SubMenuLabel.text = SystemTips.GetTipsContent("Goods_All");
    }

    void OnClick_UseFilter()
    {
        m_FSMSubMenu.SendEvent(m_FSMEventsName);
    }

    void HideSubMenu()
    {
        // "in" is sent only while the sub-menu is active, so an already closed menu gets no close
        // event.
        if (m_SubMenu.activeSelf)
        {
            m_FSMSubMenu.SendEvent(m_FSMEventsIn);
        }
    }

    void RefreshGoodsByUICategory(MallUICategory categoryType)
    {
        // A category missing from the factory is logged and leaves both the label and the list
        // unchanged.
        IMallUICategoryInfo tempInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(categoryType);
        if (tempInfo != null)
        {
            m_SubMenuLabel.text = tempInfo.CategoryName.ToString();
            RefreshMallGoods(tempInfo.GoodsTypes);
        }
        else
        {
            Debug.LogError("IMallUICategoryInfo in not in factory,the type is : " + categoryType.ToString());
        }
    }

    void RefreshMallGoods(GoodsType[] goodsTypes)
    {
        // The sub-menu closes first, then the data is filtered, then the visible grid is
        // refreshed.
        HideSubMenu();
        LanternShopData.RefreshSortList(goodsTypes);
        m_ExchangeList.RefreshCurrent();
    }
    #endregion
}
