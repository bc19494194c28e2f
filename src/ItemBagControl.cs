/*
 * Runs the window that shows the main player's bag and storage, previews outfit changes on a UI
 * copy of that player, and sends equip, use, slot-extend, item-move and storage-capacity requests
 * to the server. On every show or refresh, InitWnd hooks guide listeners, switches the player to a
 * UI role camera and the default move type, tells a room that the player is changing clothes, and
 * then InitItemBag fills the labels, grids, badges and wedding ring. Network handlers registered
 * once in Start update the labels, grids and the fitting preview, and most of them redraw only the
 * grid of the category held in mCategory. A long press read in Update enters arrange mode. The
 * items then queued in mArrangeItemList go to the server in one move request, and the reply's
 * destination slots are kept for NeedArrange and ClearDestInfo. OnHideWnd restores the move type,
 * reverts the preview unless ExitItemBag already did, removes the guide listeners and releases the
 * badge textures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.CoolDownData;
using PrideLor.Client.Logic.Amusement;

public class ItemBagControl : UIMenuWnd , IUISearchHandler
{
    /// <summary>
    /// The two views this window switches between. mCategory holds the one shown, and most refresh
    /// handlers only redraw the grid that belongs to it.
    /// </summary>
    public enum ItemBagCategory : byte
    {
        Bag = 0, //包裹
        Store = 1, //仓库
    }

    /// <summary>
    /// Groups scene objects that belong to one category. Show turns them on only when the given
    /// category equals m_Category, so calling Show on every zone leaves only the zones of that
    /// category visible.
    /// </summary>
    [System.Serializable]
    private class ZoneArea
    {
        [SerializeField]
        private GameObject[] m_ArrayContents;
        [SerializeField]
        private ItemBagCategory m_Category;

        public void Show(ItemBagCategory category)
        {
            bool active = category == m_Category;
            for (int i = 0; i < m_ArrayContents.Length; i++)
            {
                m_ArrayContents[i].SetActive(active);
            }
        }
    }

    #region ------UI组件定义------
    /// <summary>
    /// Render camera handed to CreateUIRoleCamera. OnMoveItem also uses it to turn an item's world
    /// position into the screen point where the fly animation starts.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera;

    /// <summary>
    /// The two corners of the area the UI role camera frames. Their world positions are passed to
    /// CreateUIRoleCamera in InitWnd.
    /// </summary>
    [SerializeField]
    private Transform m_PlayerTL;

    [SerializeField]
    private Transform m_PlayerBR;

    [SerializeField]
    private ItemBagGrid m_ItemBagGrid;

    [SerializeField]
    private ItemBagStoreGrid m_StoreGrid;

    /// <summary>
    /// Badge slot widgets. The array index is the badge position: RefreshBadge opens indices below
    /// the player's BadgeGridNum and closes the rest.
    /// </summary>
    [SerializeField]
    private ItemBagBadge[] m_ItemBagBadge;

    /// <summary>
    /// Single wedding-ring slot. RefreshWeddingRing always sets it open at index 0.
    /// </summary>
    [SerializeField]
    private ItemBagBadge m_ItemBagWeddingRing;

    [SerializeField]
    private UILabel m_MCoinLabel;

    [SerializeField]
    private UILabel m_GCoinLabel;

    [SerializeField]
    private UILabel m_MBindLabel;

    /// <summary>
    /// Gets the owner player as its target in InitWnd whenever a main player exists.
    /// </summary>
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;

    /// <summary>
    /// Turned on by Update while the previewed outfit differs from what is equipped, as
    /// CheckNeedChangeEquip decides.
    /// </summary>
    [SerializeField]
    private GameObject m_SaveEffect;

    [SerializeField]
    private ItemBag_ClothGroup m_ClothGrop;

    /// <summary>
    /// Cloth dock and its corners. The guide arrow is attached here during the dress guide. The
    /// corners and m_SecondCamera are only used when the guide is blocking.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideColthDock;

    [SerializeField]
    private Transform m_NewGuideColthDockTL;

    [SerializeField]
    private Transform m_NewGuideColthDockBR;

    /// <summary>
    /// Close dock and its corners. The arrow points here once the dress guide quest has reached
    /// GuideSucceed.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideCloseDock;

    [SerializeField]
    private Transform m_NewGuideCloseDockTL;

    [SerializeField]
    private Transform m_NewGuideCloseDockBR;

    /// <summary>
    /// Seconds a slot must stay pressed before arrange mode starts. With 0.7 and a press at
    /// Time.time 10.0, the first Update after 10.7 enters arrange, unless OnDrag or a release
    /// cleared the press first.
    /// </summary>
    [SerializeField]
    private float mEnterLongPressTime = 0.7f;

    /// <summary>
    /// Panel for using several copies of an item. UseItem sets it up with a maximum count, and
    /// InitWnd hides it.
    /// </summary>
    [SerializeField]
    private ItemBagMutipleUse m_MutipleUse;

    [SerializeField]
    private ClothEffect_ItemBagDetailCtrl m_EffectEquipDetailCtrl;

    [SerializeField]
    private UILabel m_LblBadgeCount;

    /// <summary>
    /// Refreshed every frame from Update.
    /// </summary>
    [SerializeField]
    private UIDragPanelDirectionCtrl m_FilterDirectionCtrl;

    /// <summary>
    /// Passed with the dock corners to the guide arrow only when the guide is blocking.
    /// </summary>
    [SerializeField]
    private Camera m_SecondCamera;
    #endregion      
    #region ------成员变量------
    /// <summary>
    /// Holds the outfit preview. InitItemBag prepares it with the owner player and this window.
    /// ExitItemBag or OnHideWnd reverts it, and Update and CheckNeedChangeEquip read it.
    /// </summary>
    ItemBagFitting m_ItemBagFitting = new ItemBagFitting();
    /// <summary>
    /// Set up with the owner player on each show. It is advanced by the PrepareCurtain coroutine
    /// and told to hide in OnHideWnd.
    /// </summary>
    PlayerCurtainMgr mPlayerCurtain = new PlayerCurtainMgr();

    /// <summary>
    /// Taken again from CommonLogicData.MainPlayer on each InitWnd and may be null. Several methods
    /// check it before use.
    /// </summary>
    private PlayerBase m_OwnerPlayer;
    /// <summary>
    /// Sums Time.deltaTime so that Update checks for an outfit change only about every 0.5 seconds.
    /// </summary>
    private float m_fIntervalSaveEffect;
    /// <summary>
    /// Set by ExitItemBag once the preview is reverted, so OnHideWnd does not start a second
    /// revert. InitWnd clears it.
    /// </summary>
    private bool m_bHasRevert = false;
    /// <summary>
    /// Cleared to 0 on every show or refresh. Other code can only read it.
    /// </summary>
    public uint ClothEffectChoosedItem { get; private set; }
    //记录改变之前玩家的移动方式
    private PlayerMoveType m_LastPlayerMoveType;
    #endregion

    #region ------属性------
    /// <summary>
    /// Identifies this window to the UI manager.
    /// </summary>
    public override UIFlag UIID
    {
        get { return UIFlag.ui_itembag; }
    }

    public ItemBagFitting Fitting
    {
        get
        {
            return m_ItemBagFitting;
        }
    }

    public ClothEffect_ItemBagDetailCtrl EffectEquipDetailCtrl
    {
        get
        {
            return m_EffectEquipDetailCtrl;
        }
    }

    public Camera MainCamera
    {
        get
        {
            return m_MainCamera;
        }
    }
    #endregion

    #region ------背包内容部分------
    /// <summary>
    /// Shows used and total storage slots as "used/total", written by UpdateStorageInfo.
    /// </summary>
    [SerializeField]
    private UILabel m_LabelStoreCount;

    /// <summary>
    /// Bag-only item areas. SetSecondUIState hides them in the storage view and while arranging.
    /// </summary>
    [SerializeField]
    private GameObject[] m_ItemContentArray;

    /// <summary>
    /// Shown only in the storage view.
    /// </summary>
    [SerializeField]
    private GameObject m_StoargeContent;

    /// <summary>
    /// Shown while InArrange is true.
    /// </summary>
    [SerializeField]
    private GameObject m_ArrangeContent;

    [SerializeField]
    private ZoneArea[] m_ArrayZones;

    /// <summary>
    /// Disabled while arranging, so the category cannot change while items are queued.
    /// </summary>
    [SerializeField]
    private UIImageButton m_BtnSwitch;

    [SerializeField]
    private Glob_HelpCtrl m_HelpCtrl;

    /// <summary>
    /// Fly animation for items moved toward storage. Init resets it when the window opens, when
    /// arranging finishes or when arranging is left.
    /// </summary>
    [SerializeField]
    private ArrangeAni m_ArrangeAni;

    /// <summary>
    /// These labels lose their outline while arranging and get it back afterwards.
    /// </summary>
    [SerializeField]
    private UILabel[] m_SwitchLabels;

    [SerializeField]
    private ItemBagGuide m_ItemBagGuide;

    [SerializeField]
    private GameObject m_BtnHandbook;

    [SerializeField]
    private GameObject m_BtnReturn;

    /// <summary>
    /// Visible only while at least one item is queued for a move.
    /// </summary>
    [SerializeField]
    private GameObject m_ArrangeEffect;

    /// <summary>
    /// Items queued in arrange mode. OnMoveItem adds them and OnCancelArrange removes them.
    /// RequestMoveItemCoroutine sends them, and the list is cleared on move success, on leaving
    /// arrange, on an empty finish and in InitItemBag. Its count plus mStorageUseCount is the space
    /// MoveItemToStorage checks.
    /// </summary>
    private List<CItemBase> mArrangeItemList = new List<CItemBase>();
    /// <summary>
    /// Backing field of InArrange. InitItemBag writes it directly, so no redraw runs there.
    /// SetCategory then applies the UI state once.
    /// </summary>
    private bool mInArrange;
    private bool mInPressItem;//是否按住背包item
    /// <summary>
    /// Holds an absolute Time.time deadline while pressed and 0 after release.
    /// </summary>
    private float mPressTime;//长按生效的时间
    /// <summary>
    /// Destination slots of successful moves. AddRange appends, so entries from several moves pile
    /// up until ClearDestInfo is called.
    /// </summary>
    private List<MoveItemInfo> mListDestInfo = new List<MoveItemInfo>();

    //背包内容有UI状态改变的部分，用这个标记
    public bool InArrange
    {
        get
        {
            return mInArrange;
        }
        // Every assignment, even one that keeps the same value, reapplies the secondary UI state
        // for the current category and redraws the slot states of the visible grid.
        set
        {
            mInArrange = value;
            SetSecondUIState(mCategory, mInArrange);
            RefershGridState();
        }
    }

    public List<MoveItemInfo> ListDestInfo
    {
        get
        {
            return mListDestInfo;
        }
    }

    public ItemBagGuide BagGuide
    {
        get
        {
            return m_ItemBagGuide;
        }
    }

    /// <summary>
    /// Number of items queued for the next move request.
    /// </summary>
    public int MoveItemCount
    {
        get
        {
            return mArrangeItemList.Count;
        }
    }

    /// <summary>
    /// Replayed from its start on each InitItemBag.
    /// </summary>
    [SerializeField]
    private TweenAlpha m_TweenTips;
    #endregion

    #region ------仓库内容部分------
    /// <summary>
    /// Current view. SetCategory writes it, and search, filters, refresh handlers and move logic
    /// branch on it.
    /// </summary>
    private ItemBagCategory mCategory;
    /// <summary>
    /// One-shot flag set when a capacity purchase succeeds. AddStorageCapacity returns it and
    /// clears it, so only the first caller after each success sees true.
    /// </summary>
    private bool mAddStorageCapacity;
    /// <summary>
    /// Category that was shown when the last move succeeded. NeedArrange reports false for it.
    /// </summary>
    private ItemBagCategory mDestCategory;

    /// <summary>
    /// Last filter given to ResetFilter. RefreshCurrentGrid reapplies it with a forced redraw.
    /// </summary>
    private ItemBagFilter mCurrentFilter;
    /// <summary>
    /// Occupied storage slots as last counted by UpdateStorageInfo. The storage-capacity checks and
    /// messages use it.
    /// </summary>
    private int mStorageUseCount;
    #endregion

    #region ------搜索相关------
    [SerializeField]
    private CreatePrefab m_PrefabSearchUI;
    /// <summary>
    /// Created from m_PrefabSearchUI on the first search click, then reused.
    /// </summary>
    private SearchUI m_SearchUI;

    #region public
    /// <summary>
    /// Searches only the grid of the current view. HasSearchResult decides whether the "nothing
    /// found" tip appears, and ResetByName runs whatever the result is. A null or empty name skips
    /// both grids and goes straight to the tip.
    /// </summary>
    public void OnSearchName(string itemName)
    {
        //搜索只做本地搜索(包裹和仓库都只搜索服务器同步的数据，不包括客户端自动生成的storage)
        bool result = false;
        if (!string.IsNullOrEmpty(itemName))
        {
            if (mCategory == ItemBagCategory.Bag)
            {
                result = m_ItemBagGrid.HasSearchResult(itemName);
                m_ItemBagGrid.ResetByName(itemName);
            }
            else
            {
                result = m_StoreGrid.HasSearchResult(itemName);
                m_StoreGrid.ResetByName(itemName);
            }
        }

        if (!result)
        {
            //给定名称无搜索对象
            string info = SystemTips.GetTipsContent("Goods_SearchGoods_Null");
            TipsBoxMgr.ShowOKTipsBox(info, null);
        }
    }

    /// <summary>
    /// Same flow as the name search but with no empty check. The search filter is first turned into
    /// a bag filter, and the byte attribute is passed on to the grid unchanged.
    /// </summary>
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
        //搜索只做本地搜索(包裹和仓库都只搜索服务器同步的数据，不包括客户端自动生成的storage)
        ItemBagFilter itemBagFilter = GetItemBagFitler(filter);

        bool result = false;
        if (mCategory == ItemBagCategory.Bag)
        {
            result = m_ItemBagGrid.HasSearchAttrResult(itemBagFilter, nAttr);
            m_ItemBagGrid.ResetByAttribute(itemBagFilter, nAttr);
        }
        else
        {
            result = m_StoreGrid.HasSearchAttrResult(itemBagFilter, nAttr);
            m_StoreGrid.ResetByAttribute(itemBagFilter, nAttr);
        }

        if (!result)
        {
            //给定属性无搜索对象
            string info = SystemTips.GetTipsContent("Goods_SearchGoods_Null");
            TipsBoxMgr.ShowOKTipsBox(info, null);
        }
    }

    /// <summary>
    /// Builds a new list on every call, with the categories in this order. VEHICLE and ALL are not
    /// offered to the search UI.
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

    /// <summary>
    /// Maps each offered search filter to the bag filter of the same name, so the starting OTHER is
    /// overwritten by every branch. Any other value logs a message and falls back to ALL.
    /// </summary>
    private ItemBagFilter GetItemBagFitler(EItemSearchFilter filter)
    {
        ItemBagFilter result = ItemBagFilter.OTHER;
        switch (filter)
        {
            case EItemSearchFilter.HAIR:
                result = ItemBagFilter.HAIR;
                break;
            case EItemSearchFilter.JACKET:
                result = ItemBagFilter.JACKET;
                break;
            case EItemSearchFilter.PANT:
                result = ItemBagFilter.PANT;
                break;
            case EItemSearchFilter.SHOES:
                result = ItemBagFilter.SHOES;
                break;            
            case EItemSearchFilter.PROPS:
                result = ItemBagFilter.PROPS;
                break;
            case EItemSearchFilter.BADGE:
                result = ItemBagFilter.BADGE;
                break;
            case EItemSearchFilter.HANDWING:
                result = ItemBagFilter.HANDWING;
                break;
            case EItemSearchFilter.WEDDINGRING:
                result = ItemBagFilter.WEDDINGRING;
                break;
            case EItemSearchFilter.OTHER:
                result = ItemBagFilter.OTHER;
                break;
            case EItemSearchFilter.TATTOO:
                result = ItemBagFilter.TATTOO;
                break;
            default:
                result = ItemBagFilter.ALL;
                Debug.Log("On Choose Item Filter Error!");
                break;
        }

        return result;
    }
    #endregion

    #region private
    /// <summary>
    /// If creation fails the field stays null, so nothing is shown and the next click tries again.
    /// SetHandler(this) runs on every open, so search callbacks come back to OnSearchName and
    /// OnSearchAttribute.
    /// </summary>
    private void OnClickSearch()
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
    #endregion
    #endregion

    #region UI接口实现
    /// <summary>
    /// Network handlers are registered once when the component starts, not on each show, so they
    /// are not tied to the show and hide cycle.
    /// </summary>
    private void Start()
    {
        RegisterMsg();
    }

    /// <summary>
    /// Money, item, column, equip-fail, transform and cooldown replies feed the labels, grids and
    /// preview. The storage replies drive capacity purchases and arrange moves.
    /// </summary>
    private void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ItemColumn, OnRefreshItemColumn);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeEquipItemFail, OnChangeEquipItemFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshTransformID, OnRefreshTransformID);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoolDown, OnGetCoolDown);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoolDown, OnUpdateCoolDown);
		//仓库相关逻辑处理
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddStorageFail, OnAddStorageFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddStorageSuccess, OnAddStorageSuccess);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MoveItemFail, OnMoveItemFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MoveItemSuccess, OnMoveItemSuccess);
    }

    /// <summary>
    /// The window data is not used: every show runs the same setup.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        InitWnd();
    }

    /// <summary>
    /// The three Messenger listeners are removed first so that InitWnd's AddListener calls do not
    /// register them twice on a refresh.
    /// </summary>
    public override void OnRefreshWnd()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BagUseItem", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BagTryOnCloth", ShowNewGuideArrow);
        Messenger<ItemBagGuide.ItemBagGuideStep>.RemoveListener("ItemBagShowGuide", ShowBagGuide);
        InitWnd();
    }

    /// <summary>
    /// Runs on both show and refresh. Listeners added here are removed in OnHideWnd, and before a
    /// refresh adds them again.
    /// </summary>
    private void InitWnd()
    {
        ClothEffectChoosedItem = 0;
        Messenger.AddListener("NewGuide_ShowGuideArrow_BagUseItem", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_ShowGuideArrow_BagTryOnCloth", ShowNewGuideArrow);
        Messenger<ItemBagGuide.ItemBagGuideStep>.AddListener("ItemBagShowGuide", ShowBagGuide);

        // May be null. The block below and InitItemBag both check it before touching the player.
        m_OwnerPlayer = CommonLogicData.MainPlayer;
        mPlayerCurtain.Init(m_OwnerPlayer, GameLayer.Curtain);

        if (null != m_OwnerPlayer)
        {
            // The current move type is saved before the default one replaces it, and OnHideWnd
            // writes it back.
            m_LastPlayerMoveType = m_OwnerPlayer.PlayerMoveType;
            m_OwnerPlayer.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;

            m_OwnerPlayer.ShowVehicle(false);
            // Hides the vehicle and builds a UI role camera framed by the two corner transforms,
            // rendered through m_MainCamera at the UI player camera level.
            m_OwnerPlayer.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera, new CameraLevel(CameraLevel.UIPlayer));
            m_ScrutinizeControl.TargetPlayer = m_OwnerPlayer;
        }

        // Opened from a room window with a room scene loaded: HasInEquip is set, Fairy rooms move
        // the role to the Watch state, and other room types send InEquip with the room type.
        // ExitItemBag sends the matching leave message.
        if (PreWndID == UIFlag.ui_room && CSceneBehaviour.Current != null)
        {
            var roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                RoomData.HasInEquip = true;
                if (RoomData.RoomType == CreateRoomType.Fairy)
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_NewChangeRoleRoomState()
                    {
                        m_nRoomType = (byte)RoomData.RoomType,
                        m_nRoleRoomState = (byte)RoleRoomState.Watch
                    });
                }
                else
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_InEquip() { m_nRoomType = (byte)RoomData.RoomType });
                }
            }
        }
        else if (PreWndID == UIFlag.ui_amusementroom)
        {
            // Opened from the amusement room: the player's current pose is asked to stop.
            PrideLor.Client.Logic.Amusement.AmusementMgr.RequestStopPose();
        }

        m_bHasRevert = false;
        if (m_ItemBagGuide.NeedGuideItemBag())
        {
        }

        m_ClothGrop.InitCurrentGroup();

        InitItemBag();

        m_MutipleUse.gameObject.SetActive(false);
        m_EffectEquipDetailCtrl.Hide();

        // Runs on this component. ReadyShow stays false until the curtain iterator has finished.
        StartCoroutine(PrepareCurtain());
    }

    /// <summary>
    /// Steps the curtain's own iterator one MoveNext per frame instead of yielding it directly. An
    /// iterator that needs three steps delays ReadyShow by three frames.
    /// </summary>
    private System.Collections.IEnumerator PrepareCurtain()
    {
        var itor = mPlayerCurtain.PrepareCurtain();
        while (itor.MoveNext())
        {
            yield return null;
        }
        ReadyShow = true;
    }

    /// <summary>
    /// Order matters: the move type and the room flag are restored first, the preview revert is
    /// started on MainCoroutine rather than this component, and the role camera and vehicle come
    /// back before the guide arrow and listeners are removed.
    /// </summary>
    public override void OnHideWnd()
    {
        mPlayerCurtain.OnHide();

        m_OwnerPlayer.PlayerMoveType = m_LastPlayerMoveType;
        RoomData.HasInEquip = false;

        // Skipped when ExitItemBag has already reverted the preview on the way out.
        if (!m_bHasRevert && null != m_OwnerPlayer)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(m_ItemBagFitting.RevertFitting(true));
        }

        if (null != m_OwnerPlayer)
        {
            m_OwnerPlayer.ShowVehicle(true);
            m_OwnerPlayer.DestroyUIRoleCamera();
        }

        HideNewGuideArrow();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BagUseItem", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_BagTryOnCloth", ShowNewGuideArrow);
        Messenger<ItemBagGuide.ItemBagGuideStep>.RemoveListener("ItemBagShowGuide", ShowBagGuide);

        m_EffectEquipDetailCtrl.Hide();

        // The wedding-ring slot and every non-null badge slot release their textures when the
        // window hides.
        m_ItemBagWeddingRing.ReleaseTexture();
        for (int i = 0; i < m_ItemBagBadge.Length; i++)
        {
            var badge = m_ItemBagBadge[i];
            if (badge != null)
            {
                badge.ReleaseTexture();
            }
        }

        // Delete is called on the shared new-item record when the window closes.
        ItemBagData.mItemBagNewItem.Delete();

        base.OnHideWnd();
    }

    /// <summary>
    /// Trying cloth on and taking it off both just redraw that item's slot state in the bag grid.
    /// </summary>
    public void ClothTryOn(CEquipItem clothItem)
    {
        RefreshGrid(clothItem);
    }

    public void ClothTryOff(CEquipItem clothItem)
    {
        RefreshGrid(clothItem);
    }

    /// <summary>
    /// A click on a bag slot: a slot still cooling down shows its time left, cloth goes on or off
    /// the preview, and an item that can be used asks to be used (its intro is the question).
    /// </summary>
    public void OnClickItem(ItemBag_Item bagItem)
    {
        // A slot with no item, or with an item that has no item info, ignores the click.
        CItemBase itemBase = bagItem.BagUnitItem;
        if (itemBase == null || itemBase.ItemInfo == null)
        {
            return;
        }

        // Cooldown is checked first, so a cloth item that is still cooling down shows its tip
        // instead of going on or off the preview.
        if (bagItem.InCoolDown)
        {
            bagItem.ShowCoolDownTips();
        }
        else if (itemBase.IsEquip() && itemBase.IsCloth())
        {
            CEquipItem clothItem = (CEquipItem)itemBase;
            // Toggles: cloth already on the preview comes off, other cloth goes on. The iterator
            // runs on MainCoroutine.
            IEnumerator itor = m_ItemBagFitting.IsOnCloth(clothItem) ? m_ItemBagFitting.TryOffCloth(clothItem) : m_ItemBagFitting.TryOnCloth(clothItem);
            MainCoroutine.mainCoroutine.StartCoroutine(itor);
        }
        else if (itemBase.IsExpandable())
        {
            // Only items marked expandable reach UseItem. Other non-cloth items do nothing on
            // click.
            UseItem(itemBase.ItemInfo.m_strIntro, itemBase);
        }
    }

    // 刷新单个物品的格子状态
    public void RefreshGrid(CItemBase itemBase)
    {
        // A null item is ignored. Only the bag grid is redrawn, whichever view is shown.
        if (null != itemBase)
        {
            m_ItemBagGrid.RefreshState(itemBase);
        }
    }

    // 重置为全部筛选并刷新格子
    private void RefreshGrid()
    {
        // Goes back to the ALL filter with a forced redraw of the current view's grid. It is used
        // on open, after a category switch and for the long-press guide steps.
        ResetFilter(ItemBagFilter.ALL, true);
    }

    /// <summary>
    /// A message of another type fails the cast and is ignored. The label shows the value the
    /// server sends.
    /// </summary>
    private void OnRefreshPt(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshPt recvMsg = msg as GameMsg_S2C_RefreshPt;
        if (null != recvMsg)
        {
            m_MCoinLabel.text = recvMsg.nPt.ToString();
        }
    }

    /// <summary>
    /// The message contents are not read. The bound-currency label is taken again from the owner's
    /// RoleAttr, and a missing player or attribute is only logged.
    /// </summary>
    private void OnRefreshPtBind(GameMsgBase bMsg)
    {
        if (null != m_OwnerPlayer)
        {
            PlayerAttr playerAttr = m_OwnerPlayer.RoleAttr;
            if (null != playerAttr)
            {
                m_MBindLabel.text = playerAttr.PtBind.ToString();
            }
            else
            {
                Debug.LogError("Refresh itemBag's bind MB failed. RoleAttr can not be null");
            }
        }
        else
        {
            Debug.LogError("Refresh itemBag's bind MB failed. OwnPlayer can not be null");
        }
    }

    private void OnRefreshMoney(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshMoney recvMsg = msg as GameMsg_S2C_RefreshMoney;
        if (null != recvMsg)
        {
            m_GCoinLabel.text = recvMsg.nMoney.ToString();
        }
    }

    /// <summary>
    /// Each entry in the item dictionary triggers its column's action, so a badge message with
    /// three entries refreshes the badges three times. An empty dictionary changes nothing. The bag
    /// page is redrawn only in the bag view.
    /// </summary>
    private void OnRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshItem recvMsg = msg as GameMsg_S2C_RefreshItem;
        if (null != recvMsg)
        {
            bool needRefreshPage = false;
            bool needRefreshPagByItemType = false;
            foreach (KeyValuePair<ushort, CItemBase> _kv in recvMsg.nDicItems)
            {
                //更新佩戴物信息
                if (recvMsg.nColumn == (ushort)Item_Column.ItemPlayerColumn_Badge)
                {
                    RefreshBadge();
                }
                else if (recvMsg.nColumn == (ushort)Item_Column.ItemPlayerColumn_WeddingRing)
                {
                    RefreshWeddingRing();
                }
                else if (recvMsg.nColumn == (ushort)Item_Column.ItemBagColumn_Storage)
                {//仓库操作
                    if (mCategory == ItemBagCategory.Store)
                    {
                        m_StoreGrid.RefreshPage();
                    }
                }
                else if (recvMsg.nColumn == (ushort)Item_Column.ItemRoleColumn_Equip)
                {
                    m_ItemBagFitting.RefreshCloth((Item_Column)recvMsg.nColumn, _kv.Key);
                }

                // Once one entry has asked for a refresh the flag stays true. Later entries are
                // still checked but cannot clear it.
                bool _bNeedRefreshPage = m_ItemBagGrid.CheckIsNeedRefresh((Item_Column)recvMsg.nColumn, _kv.Value);
                if (_bNeedRefreshPage && !needRefreshPage)
                {
                    needRefreshPage = true;
                }

                // The item-type check runs only for bag-column messages and only until a refresh
                // is already needed. Example: two bag entries, neither needing a refresh by
                // CheckIsNeedRefresh, where the second's type is on the current page, still redraw
                // the page.
                if (!needRefreshPage && recvMsg.nColumn == (ushort)Item_Column.ItemPlayerColumn_Bag)
                {
                    needRefreshPagByItemType = needRefreshPagByItemType || m_ItemBagGrid.CheckItemOnCurrentPage(_kv.Value.ItemInfo.m_nType);
                }
            }

            if (needRefreshPage || needRefreshPagByItemType)
            {
                if (mCategory == ItemBagCategory.Bag)
                {
                    m_ItemBagGrid.RefreshPage();
                }
            }
        }
    }

    /// <summary>
    /// Two passes. The first collects each distinct column and updates the preview for every
    /// equip-column entry. The second runs column-level work once per column, so a batch of ten
    /// badge entries refreshes the badges only once.
    /// </summary>
    private void OnBatchRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_BatchRefreshItem recvMsg = msg as GameMsg_S2C_BatchRefreshItem;
        if (null != recvMsg)
        {
            List<ushort> refreshColumnList = new List<ushort>();

            // Reads m_nCount entries from the list, and null entries are skipped.
            for (int i = 0; i < recvMsg.m_nCount; i++)
            {
                RefreshItemInfo refreshItemInfo = recvMsg.m_ListRefreshItemInfo[i];
                if (null != refreshItemInfo)
                {
                    if (!refreshColumnList.Contains(refreshItemInfo.m_nColumn))
                    {
                        refreshColumnList.Add(refreshItemInfo.m_nColumn);
                    }

                    if (refreshItemInfo.m_nColumn == (ushort)Item_Column.ItemRoleColumn_Equip)
                    {
                        m_ItemBagFitting.RefreshCloth((Item_Column)refreshItemInfo.m_nColumn, refreshItemInfo.m_nIndex);
                    }
                }
            }

            if (refreshColumnList.Count > 0)
            {
                bool needRefreshPage = false;

                for (int i = 0; i < refreshColumnList.Count; i++)
                {
                    ushort refereshCol = refreshColumnList[i];
                    if (refereshCol == (ushort)Item_Column.ItemPlayerColumn_Badge)
                    {
                        RefreshBadge();
                    }
                    else if (refereshCol == (ushort)Item_Column.ItemPlayerColumn_WeddingRing)
                    {
                        RefreshWeddingRing();
                    }

                    // A null item asks the grid whether the whole column needs a redraw rather
                    // than a single item.
                    bool _bNeedRefreshPage = m_ItemBagGrid.CheckIsNeedRefresh((Item_Column)refereshCol, null);
                    if (_bNeedRefreshPage && !needRefreshPage)
                    {
                        needRefreshPage = true;
                    }
                }

                // In the bag view the filter goes back to ALL without forcing, and then the page
                // is redrawn.
                if (needRefreshPage && mCategory == ItemBagCategory.Bag)
                {
                    ResetFilter(ItemBagFilter.ALL, false);
                    m_ItemBagGrid.RefreshPage();
                }
            }
        }
    }

    /// <summary>
    /// A result of 0 is success, and only the badge column reacts by opening the newly unlocked
    /// slots. Any other result shows the tip whose key the server sent in szError.
    /// </summary>
    private void OnRefreshItemColumn(GameMsgBase msg)
    {
        GameMsg_S2C_ItemColumn recvMsg = msg as GameMsg_S2C_ItemColumn;
        if (null != recvMsg)
        {
            if (recvMsg.nResult == 0)
            {
                if (recvMsg.nColumn == (ushort)Item_Column.ItemPlayerColumn_Badge)
                {//扩展饰品格子成功
                    BadgeExtended();
                }
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(recvMsg.szError), null);
            }
        }
    }

    /// <summary>
    /// Open slot with a badge: sends a use request for that badge's column and index. Open empty
    /// slot: nothing. Closed slot at position 2, 3 or 4: extends it when the player holds the
    /// matching item, otherwise offers to buy it. Closed slots at other positions do nothing.
    /// </summary>
    void OnBadgeClick(GameObject badgeObj)
    {
        ItemBagBadge badge = badgeObj.GetComponent<ItemBagBadge>();

        if (badge != null)
        {
            if (badge.IsOpen)
            {
                if (badge.BadgeItem != null)
                {
                    RequestUseItem((Item_Column)badge.BadgeItem.m_nColumn, badge.BadgeItem.m_nIndex);
                }
            }
            else
            {
                if (badge.BadgePos >= 2 && badge.BadgePos <= 4)
                {//check拓展格子匹配的物品是否存在
                    if (CheckExtendItem(badge.BadgePos))
                    {//请求扩展格子
                        RequestExtend(Item_Column.ItemPlayerColumn_Badge, badge.BadgePos);
                    }
                    else
                    {
                        // Same position-to-item table as CheckExtendItem. The tip text differs by
                        // position and names the needed item.
                        uint itemID = GetBadgeItemType(badge.BadgePos);
                        CItemInfo badgeInfo = ItemDataMgr.GetByID(itemID);
                        if (badgeInfo != null)
                        {
                            string tips = string.Empty;
                            if (badge.BadgePos == 2)
                            {
                                tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedJunior", new string[] { string.Empty, badgeInfo.m_strName });
                            }
                            else if (badge.BadgePos == 3)
                            {
                                tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedNormal", new string[] { string.Empty, badgeInfo.m_strName });
                            }
                            else if (badge.BadgePos == 4)
                            {
                                tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedSenior", new string[] { string.Empty, badgeInfo.m_strName });
                            }

                            // The item ID is the callback parameter, so OnGotoMallCart receives it
                            // boxed as a uint.
                            TipsBoxMgr.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_Buy"),
                                OnGotoMallCart, itemID, null,null);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unboxes the ID given by the yes/no box, so the parameter must be a boxed uint, and opens the
    /// cart on just that item.
    /// </summary>
    void OnGotoMallCart(object idObj)
    {
        uint itemId = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.ItemBag, new List<uint>() { itemId });
    }

    private void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// Three kinds of use. Items needing a key use the smaller of key count and item count: 3 keys
    /// and 5 boxes give a multi-use panel capped at 3, and 0 keys shows a tip naming the key item.
    /// Transform items always ask yes or no. Other items open the multi-use panel when more than
    /// one copy is owned, and ask yes or no otherwise.
    /// </summary>
    private void UseItem(string tips, CItemBase itemBase)
    {
        if (null == itemBase)
        {
            Debug.Log("Use Item Error: itemBase is null");
            return;
        }

        if (itemBase.ItemInfo.IsTriggerExpandable())
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            // Counts are totals across all of the player's items, found by item type.
            uint keyCount = player.RoleItem.GetAllItemTotalCount(itemBase.ItemInfo.m_nTriggerType);
            uint commonCount = player.RoleItem.GetAllItemTotalCount(itemBase.ItemInfo.m_nType);
            uint count = Math.Min(keyCount, commonCount);
            if (count > 0)
            {
                string finalTips = SystemTips.GetTipsContent("ItemBagUseItem_UseKeys", new string[] { string.Empty, count.ToString(), itemBase.ItemInfo.m_strName });
                m_MutipleUse.gameObject.SetActive(true);
                m_MutipleUse.InitData(tips, (int)count, itemBase, finalTips);
            }
            else
            {
                CItemInfo keyItemInfo = ItemDataMgr.GetByID(itemBase.ItemInfo.m_nTriggerType);
                if (keyItemInfo != null)
                {
                    string noCTips = SystemTips.GetTipsContent("ItemBagUseItem_NoKeys", new string[] { string.Empty, keyItemInfo.m_strName });
                    TipsBoxMgr.ShowOKTipsBox(noCTips);
                }
            }
        }
        else if (itemBase.ItemInfo.IsTransformExpandable())
        {//展示变身
          
            TipsBoxMgr.ShowYesNoTipsBox(tips, ConfirmUseItem, itemBase);
        }
        else
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                //背包内可能存在多个相同物品，所以应该优先检测背包
                uint itemCount = player.RoleItem.GetAllItemTotalCount(itemBase.ItemInfo.m_nType);
                if (itemCount > 1)
                {
                    m_MutipleUse.gameObject.SetActive(true);
                    m_MutipleUse.InitData(tips, (int)itemCount, itemBase);
                }
                else
                {
                    TipsBoxMgr.ShowYesNoTipsBox(tips, ConfirmUseItem, itemBase);
                }
            }
            else
            {
                Debug.LogError("ItemBagControl UseItem, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// 自己的所有物品
    /// </summary>
    private void OnClickAll()
    {
        // The filter buttons redraw without forcing, unlike RefreshGrid and RefreshCurrentGrid,
        // which pass true.
        ResetFilter(ItemBagFilter.ALL, false);
    }

    /// <summary>
    /// 按发型筛选
    /// </summary>
    private void OnClickHairstyle()
    {
        ResetFilter(ItemBagFilter.HAIR, false);
    }

    /// <summary>
    /// 按上衣筛选
    /// </summary>
    private void OnClickJacket()
    {
        ResetFilter(ItemBagFilter.JACKET, false);
    }

    /// <summary>
    /// 按裤子筛选
    /// </summary>
    private void OnClickTrousers()
    {
        ResetFilter(ItemBagFilter.PANT, false);
    }

    /// <summary>
    /// 按鞋子筛选
    /// </summary>
    private void OnClickShoes()
    {
        ResetFilter(ItemBagFilter.SHOES, false);
    }

    /// <summary>
    /// 按纹身筛选
    /// </summary>
    private void OnClickTattoo()
    {
        ResetFilter(ItemBagFilter.TATTOO, false);
    }

    /// <summary>
    /// 按道具筛选
    /// </summary>
    private void OnClickProps()
    {
        ResetFilter(ItemBagFilter.PROPS, false);
    }

    /// <summary>
    /// 按佩戴物筛选
    /// </summary>
    private void OnClickBadge()
    {
        ResetFilter(ItemBagFilter.BADGE, false);
    }

    /// <summary>
    /// 按手上的挂饰筛选
    /// </summary>
    private void OnClickHandWing()
    {
        ResetFilter(ItemBagFilter.HANDWING, false);
    }

    /// <summary>
    /// 点击其他
    /// </summary>
    private void OnClickOther()
    {
        ResetFilter(ItemBagFilter.OTHER, false);
    }

    /// <summary>
    /// 点击婚戒
    /// </summary>
    private void OnClickBadgeRing()
    {
        ResetFilter(ItemBagFilter.WEDDINGRING, false);
    }

    /// <summary>
    /// 点击交通工具
    /// </summary>
    private void OnClickVehicle()
    {
        ResetFilter(ItemBagFilter.VEHICLE, false);
    }

    /// <summary>
    /// 点击保存
    /// </summary>
    private void OnClickSave(GameObject go)
    {
        //获取要装备的衣服
        Dictionary<ItemCloth_Type, CEquipItem> clothDic = m_ItemBagFitting.FittingCloths;
        //判断是否穿着装备是否发生改变
        bool bNeedChangeEquip = false;
        //要装备的装备
        short[,] equipData = new short[(int)ItemCloth_Type.ItemCloth_Type_Max, 2];
        //计算当前的装备和要穿上的装备
        for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair;
            clothType < ItemCloth_Type.ItemCloth_Type_Max;
            clothType++)
        {
            //要装备的装备
            CEquipItem tmpEquip = clothDic[clothType];
            // Builds one two-value row per cloth type. A previewed item that differs from the
            // equipped one gives its column and index. A difference where the preview slot is
            // empty gives the fixed value 5 and the type, but only for types in the unequip set.
            // Anything else gives -1, -1. Comparison is by reference.
            CEquipItem curEquip = m_OwnerPlayer.RoleItem.GetCurrentEquip(clothType);
            if (tmpEquip != curEquip && tmpEquip != null)
            {
                //要穿上的衣服
                equipData[(int)clothType, 0] = (short)tmpEquip.m_nColumn;
                equipData[(int)clothType, 1] = (short)tmpEquip.m_nIndex;
                bNeedChangeEquip = true;
            }
            else if (tmpEquip != curEquip && CommonFunc.InUnequipType(clothType))
            {
                //要脱掉的衣服
                equipData[(int)clothType, 0] = 5;
                // The second value of an unequip row is the cloth type itself, not an item index.
                equipData[(int)clothType, 1] = (short)clothType;
                bNeedChangeEquip = true;
            }
            else
            {
                equipData[(int)clothType, 0] = -1;
                equipData[(int)clothType, 1] = -1;
            }
        }
        //需要装备的装备
        if (bNeedChangeEquip)
        {
            // Nothing is sent when every row is -1, -1, so saving an unchanged outfit makes no
            // request.
            RequestChangeEquip(equipData);
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    private void OnClickReturn()
    {
        // Runs on MainCoroutine, and the window closes only after the revert and any room traffic
        // have finished.
        MainCoroutine.mainCoroutine.StartCoroutine(ExitItemBag());
    }

    /// <summary>
    /// Fills the currency labels, starts in the bag view outside arrange mode and prepares the
    /// preview. Both grids are handed the player's items, and a server-side arrange is requested
    /// when the client flags it. The remaining steps after the player block run even when there is
    /// no player.
    /// </summary>
    private void InitItemBag()
    {
        if (null != m_OwnerPlayer)
        {
            if (m_OwnerPlayer.RoleAttr != null)
            {
                m_MCoinLabel.text = m_OwnerPlayer.RoleAttr.Pt.ToString();
                m_GCoinLabel.text = m_OwnerPlayer.RoleAttr.Money.ToString();
                m_MBindLabel.text = m_OwnerPlayer.RoleAttr.PtBind.ToString();
            }
            mInArrange = false;
            // SetCategory applies the zone and secondary UI state using the arrange flag just
            // cleared above.
            SetCategory(ItemBagCategory.Bag);//打开背包先设置为包裹UI
            m_SaveEffect.SetActive(false);
            m_ItemBagFitting.PrepareFitting(m_OwnerPlayer, this);

            if (null != m_OwnerPlayer.RoleItem)
            {
                m_ItemBagGrid.SetBagItem(m_OwnerPlayer.RoleItem);
                m_StoreGrid.SetBagItem(m_OwnerPlayer.RoleItem);

                if (m_OwnerPlayer.RoleItem.NeedArrangeItem)
                {
                    //向服务器请求整理背包
                    GameMsg_C2S_NeedArrangeBagItem msg = new GameMsg_C2S_NeedArrangeBagItem();
                    NetworkMgr.SendMsg(msg);
                }
            }
        }

        m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));
        mArrangeItemList.Clear();
        m_ArrangeAni.Init();
        // Storage capacity is set on the store grid before RefreshGrid, so a storage redraw
        // already knows its total.
        InitStorageCapacity();
        UpdateStorageInfo();
        RefreshGrid();
        RefreshBadge();
        RefreshWeddingRing();
        RequestCoolDownData();
        m_HelpCtrl.SetHelp(null, ItemBagData.mBagDescribe);
        m_TweenTips.Reset();
        m_TweenTips.Play(true);
    }

    /// <summary>
    /// The request is sent only when cooldown data is not loaded yet. Its reply reaches
    /// OnGetCoolDown, which redraws the bag grid's current filter.
    /// </summary>
    private void RequestCoolDownData()
    {
        if (!CoolDownData.IsCoolDownDataLoaded)
        {
            GameMsg_C2S_GetCoolDown msg = new GameMsg_C2S_GetCoolDown();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetCoolDown);
        }
    }
    
    /// <summary>
    /// The preview is reverted fully before anything else, and m_bHasRevert stops OnHideWnd from
    /// doing it again. In a room scene, a room already quit sends the player back to the lobby. The
    /// quit tip is read before the room data is destroyed.
    /// </summary>
    IEnumerator ExitItemBag()
    {
        IEnumerator itor = m_ItemBagFitting.RevertFitting(true);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_bHasRevert = true;
        if (CSceneBehaviour.Current != null)
        {
            var roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if (roomScene != null)
            {//如果是场景中
                if (RoomData.HasQuit)
                {//如果退出房间
                    var dataBTW = new BackToWorldData();
                    dataBTW.m_strTips = RoomData.QuitTips();
                    RoomData.DestroyRoom();
                    itor = CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_lobby, dataBTW);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else if (PreWndID == UIFlag.ui_room)
                {
                    if (RoomData.RoomType == CreateRoomType.Fairy)
                        {//fairy
                            RoleRoomState state = RoleRoomState.Wait;
                            var sendMsg = new GameMsg_C2S_NewChangeRoleRoomState();
                            sendMsg.m_nRoomType = (byte)RoomData.RoomType;
                            if (RoomData.IsHost)
                            {
                                state = RoleRoomState.Ready;
                            }
                            sendMsg.m_nRoleRoomState = (byte)state;
                            NetworkMgr.SendMsg(sendMsg);
                        }
                    else
                    {
                        NetworkMgr.SendMsg(new GameMsg_C2S_OutEquip() { m_nRoomType = (byte)RoomData.RoomType });
                    }
                }
            }
        }

        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Slots below BadgeGridNum are opened and filled from the badge column, and the rest are
    /// closed. With five widgets and BadgeGridNum 3, slots 0 to 2 open and 3 and 4 close. The index
    /// is also the column position read.
    /// </summary>
    private void RefreshBadge()
    {
        for (ushort i = 0; i < m_ItemBagBadge.Length; i++)
        {
            if (i < m_OwnerPlayer.RoleAttr.BadgeGridNum)
            {
                m_ItemBagBadge[i].SetAsOpen(true, i);
                CEquipItem item = (CEquipItem)m_OwnerPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_Badge, i);
                m_ItemBagBadge[i].InitBadge(item);
            }
            else
            {
                m_ItemBagBadge[i].SetAsOpen(false, i);
            }
        }

        RefreshBadgeCount();
    }

    /// <summary>
    /// Counts the non-null entries in the badge column as owned and uses BadgeGridNum as capacity.
    /// Any missing player part is logged and leaves its number at 0, so two badges in three slots
    /// give the values 2 and 3 for the tip.
    /// </summary>
    private void RefreshBadgeCount()
    {
        int goods = 0;
        ushort capacity = 0;
        if (null != m_OwnerPlayer)
        {
            PlayerItem playerItem = m_OwnerPlayer.RoleItem;
            if (null != playerItem)
            {
                List<CItemBase> badgeList = playerItem.GetItemList(Item_Column.ItemPlayerColumn_Badge);
                if (null != badgeList)
                {
                    for (int i = 0; i < badgeList.Count; i++)
                    {
                        if (null != badgeList[i])
                        {
                            goods++;
                        }
                    }
                }
                else
                {
                    Debug.LogError("ItemBagControl.RefreshBadgeCount.badgeList can not be null");
                }
            }
            else
            {
                Debug.LogError("ItemBagControl.RefreshBadgeCount.roleItem can not be null");
            }

            PlayerAttr playerAttr = m_OwnerPlayer.RoleAttr;
            if (null != playerAttr)
            {
                capacity = playerAttr.BadgeGridNum;
            }
            else
            {
                Debug.LogError("ItemBagControl.RefreshBadgeCount.playerAttr can not be null");
            }
        }
        else
        {
            Debug.LogError("ItemBagControl.RefreshBadgeCount,m_OwnerPlayer can not be null");
        }

        m_LblBadgeCount.text = SystemTips.GetTipsContent("ItemBag_BadgeCount",
            new string[] 
            {
                string.Empty,
                goods.ToString(),
                capacity.ToString()
            });
    }

    /// <summary>
    /// Only opens slots that became available. It does not reload badge items, as RefreshBadge
    /// does.
    /// </summary>
    private void BadgeExtended()
    {
        if (m_OwnerPlayer != null && m_OwnerPlayer.RoleAttr != null)
        {
            for (ushort i = 0; i < m_ItemBagBadge.Length; i++)
            {
                if ((i < m_OwnerPlayer.RoleAttr.BadgeGridNum) && !m_ItemBagBadge[i].IsOpen)
                {
                    m_ItemBagBadge[i].SetAsOpen(true, i);
                }
            }
        }
        RefreshBadgeCount();//更新佩戴物拥有数量
    }

    /// <summary>
    /// Returns the index of the first open slot with no badge, or -1 when every open slot is filled
    /// or none is open.
    /// </summary>
    private int GetIdleBadgePos()
    {
        for (int i = 0; i < m_ItemBagBadge.Length; i++)
        {
            if (m_ItemBagBadge[i].IsOpen && m_ItemBagBadge[i].BadgeItem == null)
            {
                return i;
            }
        }
        return -1;
    }

    private bool IsAllBadgeOpen()
    {
        // Looks only at the last slot, which matches RefreshBadge opening slots as a prefix from
        // index 0. An empty array gives false.
        int lastIndex = m_ItemBagBadge.Length - 1;
        if (lastIndex >= 0 && m_ItemBagBadge[lastIndex].IsOpen)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查是否存在扩展格子的物品
    /// </summary>
    /// <param name="badgePos"></param>
    /// <returns></returns>
    private bool CheckExtendItem(ushort badgePos)
    {
        // Positions 2, 3 and 4 each map to a fixed item ID. Any other position keeps ID 0 and
        // returns false.
        uint itemID = 0;
        switch (badgePos)
        {
            case 2:
                itemID = 31000;
                break;
            case 3:
                itemID = 31001;
                break;
            case 4:
                itemID = 31002;
                break;
            default:
                break;
        }

        if (itemID > 0 && m_OwnerPlayer != null && m_OwnerPlayer.RoleItem != null)
        {
            // True when the owner holds any item of that type.
            CItemBase itemBase = m_OwnerPlayer.RoleItem.GetItemByType(itemID);
            if (itemBase != null) { return true; }
        }
        return false;
    }

    /// <summary>
    /// 获取格子佩戴物类型
    /// </summary>
    /// <param name="badgePos"></param>
    /// <returns></returns>
    private uint GetBadgeItemType(ushort badgePos)
    {
        // Same table as CheckExtendItem, returning 0 for any other position. The two tables must
        // change together.
        uint itemType = 0;
        switch (badgePos)
        {
            case 2:
                itemType = 31000;
                break;
            case 3:
                itemType = 31001;
                break;
            case 4:
                itemType = 31002;
                break;
            default:
                break;
        }
        return itemType;
    }

    /// <summary>
    /// The parameter is the item the yes/no box was opened with. The request uses its column and
    /// index.
    /// </summary>
    private void ConfirmUseItem(object param)
    {
        CItemBase itemBase = (CItemBase)param;
        if (itemBase != null)
        {
            RequestUseItem((Item_Column)itemBase.m_nColumn, itemBase.m_nIndex);
        }
    }

    /// <summary>
    /// Only the badge column can be extended. Any other column is ignored without a request.
    /// </summary>
    private void RequestExtend(Item_Column itemColumn, ushort itemGrid)
    {
        if (itemColumn == Item_Column.ItemPlayerColumn_Badge)
        {
            GameMsg_C2S_ItemColumn msg = new GameMsg_C2S_ItemColumn();
            msg.nColumn = (ushort)itemColumn;
            msg.nAddIndex = itemGrid;

            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ItemColumn);
        }
    }

    /// <summary>
    /// Only columns from ItemBagColumn_Bag through ItemBagColumn_Vehicle in enum order, plus the
    /// wedding-ring column, send a request. Storage and other columns do nothing. The wait ends on
    /// a use failure or an item refresh.
    /// </summary>
    private void RequestUseItem(Item_Column itemColumn, ushort itemGrid)
    {
        if ((itemColumn >= Item_Column.ItemBagColumn_Bag && itemColumn <= Item_Column.ItemBagColumn_Vehicle)
             || itemColumn == Item_Column.ItemPlayerColumn_WeddingRing
            )//No use for store
        {
            GameMsg_C2S_UseItem msg = new GameMsg_C2S_UseItem();
            msg.nColumn = (ushort)itemColumn;
            msg.nIndex = itemGrid;

            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_UseItemFailed, GameMsgType.MSG_S2C_RefreshItem);
        }
    }

    /// <summary>
    /// The wait ends on either an item refresh or an equip failure. A failure reaches
    /// OnChangeEquipItemFail, which takes the item off the preview.
    /// </summary>
    private void RequestChangeEquip(short[,] arChangeEquip)
    {
        GameMsg_C2S_ChangeEquip msg = new GameMsg_C2S_ChangeEquip();
        msg.itemList = arChangeEquip;

        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RefreshItem, GameMsgType.MSG_S2C_ChangeEquipItemFail);
    }

    /// <summary>
    /// Same difference rule as OnClickSave, but it stops at the first difference and only reports
    /// it. An invalid preview, a missing player or a non-zero TransformID all give false, so the
    /// save effect stays off while transformed.
    /// </summary>
    private bool CheckNeedChangeEquip()
    {
        if (!m_ItemBagFitting.IsValid())
        {
            return false;
        }

        PlayerBase player = CommonLogicData.MainPlayer;
        if (null == player)
        {
            Debug.LogError("ItemBagControl CheckNeedChangeEquip, PlayerBase can not be null.");
            return false;
        }

        if (player.RoleAttr != null && player.RoleAttr.TransformID != 0)
        {//转化不需要穿衣
            return false;
        }

        bool bNeedChangeEquip = false;
        Dictionary<ItemCloth_Type, CEquipItem> clothDic = m_ItemBagFitting.FittingCloths;
        for (ItemCloth_Type clothType = ItemCloth_Type.ItemCloth_Type_Hair;
            clothType < ItemCloth_Type.ItemCloth_Type_Max;
            clothType++)
        {
            //要装备的装备
            CEquipItem tmpEquip = clothDic[clothType];
            CEquipItem curEquip = m_OwnerPlayer.RoleItem.GetCurrentEquip(clothType);
            if (tmpEquip != curEquip)
            {
                //判断要脱掉的衣服是否是当前衣服
                if (tmpEquip != null)
                {
                    bNeedChangeEquip = true;
                    break;
                }
                else if (CommonFunc.InUnequipType(clothType))
                {
                    bNeedChangeEquip = true;
                    break;
                }
            }
        }

        return bNeedChangeEquip;
    }

    #endregion

    #region Update
    /// <summary>
    /// The save-effect check runs when at least 0.5 seconds have been summed. At 60 frames per
    /// second that is about every 30 frames, and the sum is reset after each check.
    /// </summary>
    void Update()
    {
        if (m_ItemBagFitting.IsValid())
        {
            m_fIntervalSaveEffect += Time.deltaTime;
            if (0.5f <= m_fIntervalSaveEffect)
            {
                bool bNeedChangeEquip = CheckNeedChangeEquip();
                m_SaveEffect.SetActive(bNeedChangeEquip);
                m_fIntervalSaveEffect = 0;
            }
        }
        m_FilterDirectionCtrl.Refresh();

        // mInPressItem is not cleared when arrange starts, so the condition stays true until
        // release. The !InArrange guard keeps the setter from running every frame.
        if (mInPressItem && mPressTime < Time.time)
        {
            if (!InArrange)
            {
                //通知指引到了长按之后要显示整理界面的部分
                if (BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.BagStartLongPress || BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
                {
                    // The guide is advanced before InArrange is set, so the guide's next step
                    // already sees arrange mode start on this frame.
                    BagGuide.OnGuideContinue();
                }
                InArrange = true;
            }
        }
    }
    #endregion

    #region 换装
    /// <summary>
    /// Finds the item at the failed column and index. If it still exists, it is forced off the
    /// preview on MainCoroutine.
    /// </summary>
    void OnChangeEquipItemFail(GameMsgBase msg)
    {
        GameMSG_S2C_ChangeEquipItemFail recvMsg = msg as GameMSG_S2C_ChangeEquipItemFail;
        if (null != recvMsg)
        {
            if (null != m_OwnerPlayer && null != m_OwnerPlayer.RoleItem)
            {
                CItemBase itemBase = m_OwnerPlayer.RoleItem.GetItemByPos((Item_Column)recvMsg.m_nColumn, recvMsg.m_nIndex);
                if (null != itemBase)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(ProcessTryOffClothWhenEquipFail(itemBase, (Item_Column)recvMsg.m_nColumn));
                }
            }
        }
    }

    /// <summary>
    /// Acts only on cloth that is still on the preview. The forced take-off is stepped one MoveNext
    /// per frame, and the page is redrawn if the grid reports the item affects it.
    /// </summary>
    private System.Collections.IEnumerator ProcessTryOffClothWhenEquipFail(CItemBase itemBase, Item_Column column)
    {
        if (null != itemBase && itemBase.IsEquip() && itemBase.IsCloth())
        {
            CEquipItem clothItem = (CEquipItem)itemBase;
            if (m_ItemBagFitting.IsOnCloth(clothItem))
            {
                IEnumerator itor = m_ItemBagFitting.ForceTryOffCloth(clothItem);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                if (m_ItemBagGrid.CheckIsNeedRefresh(column, itemBase))
                {
                    m_ItemBagGrid.RefreshPage();
                }
            }
        }
    }
    #endregion

    #region 展示变身
    /* 
     * 已经修改掉其他地方显示变身的代码,协议不需要变，
     * 逻辑是：只要变身玩法开启，就允许穿戴带有变身属性的道具，玩法关闭玩法关闭，玩家不允许穿戴带有变身属性的道具。  
     */
    void OnRefreshTransformID(GameMsgBase msg)
    {
        // Redraws the current filter in the bag view, so items whose wearability depends on the
        // transform feature update. The storage view is left alone.
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.RefreshCurFilterType();
        }
    }

    void OnGetCoolDown(GameMsgBase msg)
    {
        // Cooldown data arrival redraws the bag grid only when it is shown.
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.RefreshCurFilterType();
        }
    }

    void OnUpdateCoolDown(GameMsgBase msg)
    {
        // Unlike OnGetCoolDown, this redraws the bag grid's current filter even in the storage
        // view.
        m_ItemBagGrid.RefreshCurFilterType();
    }
    #endregion

    #region 新手引导衣服箭头
    /// <summary>
    /// 服装引导指针
    /// </summary>
    private void ShowNewGuideArrow()
    {
        // Quest states below GuideSucceed point at the cloth dock while trying on. After the guide
        // succeeds, the arrow points at the close dock instead. The blocking variant also passes the
        // second camera and the dock bounds.
        if (NewGuideData.m_GuideQuestState < (int)NewGuideQuestState.GuideSucceed)
        {
            //是否服装引导并且是否试装
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress && NewGuideData.m_IsTryOnCloth)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideColthDock, GuideArrowDir.Dir_ThrowDown, m_SecondCamera, m_NewGuideColthDockTL, m_NewGuideColthDockBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideColthDock, GuideArrowDir.Dir_ThrowDown);
                }
            }
        }
        else if (NewGuideData.m_GuideQuestState == (int)NewGuideQuestState.GuideSucceed)
        {
            //是否服装引导
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.Dir_PointUp, m_SecondCamera, m_NewGuideCloseDockTL, m_NewGuideCloseDockBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.Dir_PointUp);
                }
            }
        }
    }

    /// <summary>
    /// 隐藏指针
    /// </summary>
    private void HideNewGuideArrow()
    {
        // Covers both quest states where ShowNewGuideArrow can attach an arrow, and detaches only
        // during the dress guide step.
        if (NewGuideData.m_GuideQuestState <= (int)NewGuideQuestState.GuideSucceed)
        {
            //是否服装引导
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }
    #endregion

    #region 背包饰品栏
    /// <summary>
    /// 刷新婚戒
    /// </summary>
    private void RefreshWeddingRing()
    {
        // The ring slot is always open at index 0. Its item comes from position 0 of the
        // wedding-ring column, and is loaded only when the owner's items exist.
        m_ItemBagWeddingRing.SetAsOpen(true, 0);

        if (null != m_OwnerPlayer && null != m_OwnerPlayer.RoleItem)
        {
            CEquipItem item = (CEquipItem)m_OwnerPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0);
            m_ItemBagWeddingRing.InitBadge(item);
        }
    }
    #endregion

    #region 仓库内容部分
    /// <summary>
    /// 更新仓库信息
    /// </summary>
    void UpdateStorageInfo()
    {
        // Counts storage entries that have item info, so empty or unknown slots are not used. With
        // 7 such entries and capacity 20 the label reads "7/20". If RoleItem is not a
        // MainPlayerItem, both numbers stay 0.
        int useCount = 0;
        int totalCount = 0;

        if (CommonLogicData.MainPlayer != null)
        {
            MainPlayerItem mainItem = CommonLogicData.MainPlayer.RoleItem as MainPlayerItem;
            if (mainItem != null)
            {
                //仓库已占格数
                List<CItemBase> listStorage = mainItem.GetItemList(Item_Column.ItemBagColumn_Storage);
                for (int i = 0; i < listStorage.Count; i++)
                {
                    if (listStorage[i] != null && listStorage[i].ItemInfo != null)
                    {
                        useCount++;
                    }
                }
                //仓库总格子
                totalCount = ItemBagData.m_StorageCapacity;
            }
        }

        // Cached for MoveItemToStorage and OnMoveItemFail, which compare it with capacity.
        mStorageUseCount = useCount;
        m_LabelStoreCount.text = string.Format("{0}/{1}", useCount, totalCount);
    }

    /// <summary>
    /// Storage content is shown only in Store. Bag item areas are shown only in Bag and not while
    /// arranging. While arranging, the switch is disabled, its labels lose the outline and the
    /// return button hides.
    /// </summary>
    private void SetSecondUIState(ItemBagCategory category, bool inArrange)
    {
        bool active = category == ItemBagCategory.Bag;
        m_StoargeContent.SetActive(!active);

        if (inArrange && active)
        {
            active = false;
        }

        //背包不会出现在整理栏位置
        for (int i = 0; i < m_ItemContentArray.Length; i++)
        {
            m_ItemContentArray[i].SetActive(active);
        }

        // Reads the InArrange property, not the parameter. Both callers pass the same value, since
        // the setter assigns the field before calling.
        m_ArrangeContent.SetActive(InArrange);

        m_BtnSwitch.isEnabled = !inArrange;
        for (int i = 0; i < m_SwitchLabels.Length; i++)
        {
            m_SwitchLabels[i].effectStyle = inArrange ? UILabel.Effect.None : UILabel.Effect.Outline;
        }

        m_BtnReturn.SetActive(!inArrange);
    }

    /// <summary>
    /// Records the filter for RefreshCurrentGrid. The bag grid takes it through ResetFilter and the
    /// store grid through RefreshGrid, both with the force flag passed on.
    /// </summary>
    private void ResetFilter(ItemBagFilter filter, bool bViolent)
    {
        mCurrentFilter = filter;
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.ResetFilter(filter, bViolent);
        }
        else
        {
            m_StoreGrid.RefreshGrid(filter, bViolent);
        }
    }

    /// <summary>
    /// Sets the view, shows the matching zones and reapplies the secondary UI state. It does not
    /// redraw the grid; callers follow with RefreshGrid when needed.
    /// </summary>
    private void SetCategory(ItemBagCategory category)
    {
        mCategory = category;
        for (int i = 0; i < m_ArrayZones.Length; i++)
        {
            m_ArrayZones[i].Show(category);
        }
        SetSecondUIState(category, InArrange);
    }

    /// <summary>
    /// Redraws only slot states of the visible grid, for example after an item is queued or the
    /// arrange flag changes.
    /// </summary>
    private void RefershGridState()
    {
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.RefreshState();
        }
        else
        {
            m_StoreGrid.RefreshState(); 
        }
  
    }

    /// <summary>
    /// Builds the tip from a general failure text plus the text keyed by the error code. A code of
    /// 12 looks up "ItemError_12". For not enough money, the currency name configured for capacity
    /// purchases fills that text.
    /// </summary>
    private void OnAddStorageFail(GameMsgBase msg)
    {
        GameMsg_S2C_AddStorageFail recvMsg = msg as GameMsg_S2C_AddStorageFail;
        if (null != recvMsg)
        {
            string tips = SystemTips.GetTipsContent("Itembag_OnAddStorageFail");
            if (recvMsg.m_ErrorCode == (int)ItemMessage_EAddStorageResult.ItemMessageAddStorageResult_NoEnoughMoney)
            {
                string currency = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)((byte)ItemBagData.mAddStorageCapacityCurrencyType)));
                tips += SystemTips.GetTipsContent("ItemError_" + recvMsg.m_ErrorCode, new string[] { string.Empty, currency });
            }
            else
            {
                tips += SystemTips.GetTipsContent("ItemError_" + recvMsg.m_ErrorCode);
            }

            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    /// <summary>
    /// Capacity grew: a toast is shown, the one-shot flag is set, the store grid gets the new
    /// total, the label is recounted and the current filter is redrawn with force.
    /// </summary>
    private void OnAddStorageSuccess(GameMsgBase msg)
    {
        string tips = SystemTips.GetTipsContent("ItemBag_AddStorageCapacitySuc");
        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tips);

        mAddStorageCapacity = true;
        InitStorageCapacity();
        UpdateStorageInfo();

        RefreshCurrentGrid();
    }
    
    /// <summary>
    /// Storage full while moving out of the bag gives a tip with the free slots, capacity minus
    /// used, floored at 0. Any other failure uses the tip keyed by its error code.
    /// </summary>
    private void OnMoveItemFail(GameMsgBase msg)
    {
        GameMsg_S2C_MoveItemFail recvMsg = msg as GameMsg_S2C_MoveItemFail;
        if (null != recvMsg)
        {
            string tips = SystemTips.GetTipsContent("Itembag_OnMoveItemFail");
            if (recvMsg.m_ErrorCode == (int)ItemMessage_EMoveItemResult.ItemMessageMoveItemResult_StorageMax
                && mCategory == ItemBagCategory.Bag)
            {
                int canUseCapacity = ItemBagData.m_StorageCapacity - mStorageUseCount;
                tips += GetNoEnouthStorageCapacityTips(canUseCapacity);
            }
            else
            {
                tips += SystemTips.GetTipsContent("ItemError_" + recvMsg.m_ErrorCode.ToString());
            }

            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private string GetNoEnouthStorageCapacityTips(int count)
    {
        // Negative counts are shown as 0.
        if (count < 0)
        {
            count = 0;
        }
        return SystemTips.GetTipsContent("ItemBag_NoEnouthStorageCapacity", new string[] { string.Empty, count.ToString() });
    }

    /// <summary>
    /// The order matters: arrange is left first, queued items are dropped from the new-item record,
    /// the queue is cleared, destinations are stored and the label and page are refreshed.
    /// ShowArrangeEffect runs even when the message has the wrong type.
    /// </summary>
    private void OnMoveItemSuccess(GameMsgBase msg)
    {
        GameMsg_S2C_MoveItemSuccess recvMsg = msg as GameMsg_S2C_MoveItemSuccess;
        if (null != recvMsg)
        {
            InArrange = false;
            if (mCategory == ItemBagCategory.Bag)
            {
                //从背包取出物品，更新NewGrid中数据
                for (int i = 0; i < mArrangeItemList.Count; i++)
                {
                    CItemBase moveItem = mArrangeItemList[i];
                    ItemBagData.mItemBagNewItem.RemoveItem(moveItem.m_nColumn, moveItem.m_nIndex);
                }
            }
            //整理内容清理
            mArrangeItemList.Clear();
            //记录下目标位置
            mListDestInfo.AddRange(recvMsg.mListMoveItemDestInfo);
            // Records the view the move was made from, so NeedArrange can ignore it.
            mDestCategory = mCategory;

            UpdateStorageInfo();
            RefreshCurrentPage();
            // The bag view moves into storage and the storage view into the bag. The count in the
            // text is the number of destination entries.
            string tipsID = "Itembag_MoveItemSuccessToBag";
            if (mCategory == ItemBagCategory.Bag)
            {
                tipsID = "Itembag_MoveItemSuccessToStorage";
            }
            string tips = SystemTips.GetTipsContent(tipsID, new string[] { string.Empty, recvMsg.mListMoveItemDestInfo.Count.ToString() });
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tips);

            // Moving from storage puts items in the bag, so their destination slots stop being
            // marked new.
            if (mCategory == ItemBagCategory.Store)
            {
                for (int i = 0; i < recvMsg.mListMoveItemDestInfo.Count; i++)
                {
                    MoveItemInfo destItemInfo = recvMsg.mListMoveItemDestInfo[i];
                    //放到背包的时候，从NewGrid中删除数据，
                    ItemBagData.mItemBagNewItem.RemoveItem(destItemInfo.mColumn, destItemInfo.mIndex);
                }
            }
        }
        ShowArrangeEffect();
    }

    /// <summary>
    /// Toggles the view, then redraws it from the ALL filter. If the guide is waiting for a switch,
    /// it moves on.
    /// </summary>
    private void OnClickSwitch()
    {
        if (mCategory == ItemBagCategory.Bag)
        {
            SetCategory(ItemBagCategory.Store);
        }
        else
        {
            SetCategory(ItemBagCategory.Bag);
        }
        RefreshGrid();

        if (BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.SwitchToStorage || BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.SwitchToBag)
        {
            BagGuide.OnGuideContinue();
        }
    }

    private void OnClickHelp()
    {
        m_HelpCtrl.Show();
    }

    /// <summary>
    /// The request runs as a coroutine, so the animation reset happens before it is sent.
    /// </summary>
    private void OnClickArrangeFinish()
    {
        RequestMoveItem();
        m_ArrangeAni.Init();

        if (BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.BagArrangeFinish || BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageArrangeFinish)
        {
            BagGuide.OnGuideContinue();
        }
    }

    private void RequestMoveItem()
    {
        StartCoroutine(RequestMoveItemCoroutine());
    }

    /// <summary>
    /// The variable named recvMsg is the outgoing request. An empty queue only leaves arrange mode.
    /// In the bag view, previewed items that are queued get replacements chosen from the player's
    /// items, which are dressed under a loading screen before the request is sent.
    /// </summary>
    IEnumerator RequestMoveItemCoroutine()
    {
        if (mArrangeItemList.Count > 0)
        {
            //应该还原操作的标记（扒衣服）
            bool needRevert = false;
            // Only the bag view can move previewed clothes away, so replacements are searched only
            // here.
            if (mCategory == ItemBagCategory.Bag && (m_OwnerPlayer != null && m_OwnerPlayer.RoleItem != null))
            {
                needRevert = true;
            }
            List<CEquipItem> equipItemList = new List<CEquipItem>();
            List<CEquipItem> offEquipItemList = new List<CEquipItem>();

            GameMsg_C2S_MoveItem recvMsg = new GameMsg_C2S_MoveItem();
            {
                for (int i = 0; i < mArrangeItemList.Count; i++)
                {
                    MoveItemInfo itemInfo = new MoveItemInfo();
                    itemInfo.mColumn = mArrangeItemList[i].m_nColumn;
                    itemInfo.mIndex = mArrangeItemList[i].m_nIndex;
                    //needRevert标记背包中允许扩容，所以源头固定为背包
                    if (needRevert)
                    {
                        CItemBase curItem = m_OwnerPlayer.RoleItem.GetItemByPos((Item_Column)itemInfo.mColumn, itemInfo.mIndex);
                        CEquipItem curEquipItem = curItem as CEquipItem;

                        if (curEquipItem!=null
                            && m_ItemBagFitting.IsOnCloth(curEquipItem))
                        {
                            // The item's cloth position decides which replacement rule applies.
                            ItemCloth_Type clothType = (ItemCloth_Type)curEquipItem.GetClothPos();
                            // Outside the unequip set, a suit is replaced by another suit or by a
                            // body and leg piece. A body or leg piece is replaced by a suit if one
                            // exists, else by the same type. Other types are replaced by the same
                            // type. These slots never end up empty.
                            if (!CommonFunc.InUnequipType(clothType))
                            {
                                /* 如果存在什么装备就应该替换上。替换应依次执行
                                 * 1、整套直接穿整套
                                 * 2、上下装直接替换上装下装
                                 * 3、手上面的饰品直接替换
                                 * 4、其他饰品找不到匹配格子就刚脱掉即可
                                 * */
                                if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
                                {
                                    CEquipItem suitItem = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                    if (suitItem != null)
                                    {//整套类型
                                        equipItemList.Add(suitItem);
                                    }
                                    else
                                    {
                                        CEquipItem body = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body);
                                        if (body != null)
                                        {//整套所需
                                            equipItemList.Add(body);
                                        }
                                        CEquipItem leg = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Leg);
                                        if (leg != null)
                                        {//整套所需
                                            equipItemList.Add(leg);
                                        }
                                    }
                                }
                                else if (clothType == ItemCloth_Type.ItemCloth_Type_Body
                                    || clothType == ItemCloth_Type.ItemCloth_Type_Leg)
                                {
                                    CEquipItem suitItem = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Suit);
                                    if (suitItem != null)
                                    {//整套特殊替换
                                        equipItemList.Add(suitItem);
                                    }
                                    else
                                    {
                                        CEquipItem newItem = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                        if (newItem != null)
                                        {
                                            equipItemList.Add(newItem);
                                        }
                                    }
                                }
                                else
                                {
                                    CEquipItem newItem = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                    if (newItem != null)
                                    {
                                        equipItemList.Add(newItem);
                                    }                                   
                                }
                            }
                            else
                            {
                                // In the unequip set, a missing replacement puts the moved item on
                                // the take-off list instead.
                                CEquipItem newItem = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                if (newItem != null)
                                {//存在替换
                                    equipItemList.Add(newItem);
                                }
                                else
                                {
                                    offEquipItemList.Add(curEquipItem);//记录下脱掉的饰品
                                }
                            }
                        }
                    }
                    // Every queued item is added to the request, whether or not it needed a
                    // replacement.
                    recvMsg.mListMoveItemInfo.Add(itemInfo);
                }
            }

            if (needRevert)
            {
                // Replacements are put on first and take-offs follow, each iterator stepped one
                // MoveNext per frame.
                LoadingMgr.ShowLoading(true);//先显示loading，之后在loding之前换衣服
                IEnumerator itor=null;
                //先穿 根据穿脱顺序的不一致可能在身上存在的衣服最多
                for (int i = 0; i < equipItemList.Count; i++)
                {
                    itor = m_ItemBagFitting.TryOnCloth(equipItemList[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                //脱
                for (int i = 0; i < offEquipItemList.Count; i++)
                {
                    itor = m_ItemBagFitting.TryOffCloth(offEquipItemList[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                LoadingMgr.ShowLoading(false);
            }

            // Sent only after dressing finished. The wait ends on MoveItemSuccess or MoveItemFail.
            NetworkMgr.SendMsg(recvMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MoveItemSuccess, GameMsgType.MSG_S2C_MoveItemFail);
        }
        else
        {
            InArrange = false;
            mArrangeItemList.Clear();
        }
    }

    /// <summary>
    /// Removes one occurrence of the item if queued, then updates the arrange effect either way.
    /// </summary>
    public void OnCancelArrange(CItemBase itemBase)
    {
        if (itemBase != null && mArrangeItemList.Contains(itemBase))
        {
            mArrangeItemList.Remove(itemBase);
        }
        ShowArrangeEffect();
    }

    /// <summary>
    /// A slot with no item offers to buy more capacity, with the configured price and currency in
    /// the text. An item without item info cannot be used. Any other item only shows a toast.
    /// </summary>
    public void OnClickStoreItem(ItemBagStoreItem storeItem)
    {
        if (storeItem.ItemBase == null)
        {
            //可以花钱增加库存
            string currency = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)((byte)ItemBagData.mAddStorageCapacityCurrencyType)));
            string value = ItemBagData.mAddStorageCapacityCurrencyValue.ToString();
            string tips = SystemTips.GetTipsContent("ItemBag_AddStorageCapacityCost", new string[] { string.Empty, value, currency });
            TipsBoxMgr.ShowYesNoTipsBox(tips, RequestAddStorage);
        }
        else if (storeItem.ItemBase.ItemInfo == null)
        {
            //无法操作道具
            string tips = SystemTips.GetTipsContent("ItemBag_NoUseStorage");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
        else
        {
            //整理界面中提示
            string tips = SystemTips.GetTipsContent("ItemBag_StorageItemClickTips");
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tips);
        }
    }

    /// <summary>
    /// Checks money on the client before sending. If there is not enough, a recharge prompt opens
    /// instead. Success or failure comes back through OnAddStorageSuccess and OnAddStorageFail.
    /// </summary>
    void RequestAddStorage()
    {
        if (CheckEnoughMoney((Money_Type)((byte)ItemBagData.mAddStorageCapacityCurrencyType), ItemBagData.mAddStorageCapacityCurrencyValue))
        {
            GameMsg_C2S_AddStorageCapacity recvMsg = new GameMsg_C2S_AddStorageCapacity();
            NetworkMgr.SendMsg(recvMsg);
        }
        else
        {
            string notEnoughMoney = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)((byte)ItemBagData.mAddStorageCapacityCurrencyType)));
            string notEnoughTips = SystemTips.GetTipsContent("ItemBag_AddStorageCapacityNoEnoughMoney", new string[] { string.Empty, notEnoughMoney });
            TipsBoxMgr.ShowYesNoTipsBox(notEnoughTips, Recharge);
        }
    }

    void Recharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// GoldCoin is compared with Money, MB with Pt and MBbind with PtBind. Any other type or
    /// missing attributes give false. A Pt of 100 against a cost of 120 gives false.
    /// </summary>
    bool CheckEnoughMoney(Money_Type moneyType, int value)
    {
        bool result = false;
        PlayerAttr playerAttr = CommonLogicData.MainPlayer.RoleAttr;
        if (playerAttr != null)
        {
            if (moneyType == Money_Type.GoldCoin)
            {
                result = playerAttr.Money >= value;
            }
            else if (moneyType == Money_Type.MB)
            {//金币
                result = playerAttr.Pt >= value;
            }
            else if (moneyType == Money_Type.MBbind)
            {//绑定金币
                result = playerAttr.PtBind >= value;
            }
        }

        return result;
    }

    /// <summary>
    /// Pressing sets the deadline to now plus mEnterLongPressTime, and releasing clears it to 0.
    /// Update enters arrange only while pressed and past the deadline.
    /// </summary>
    public void OnPressItem(bool press)
    {
        mInPressItem = press;
        if (press)
        {
            mPressTime = Time.time + mEnterLongPressTime;
        }
        else
        {
            mPressTime = 0;
        }
    }

    /// <summary>
    /// Dragging cancels a pending long press but leaves the deadline value as it was.
    /// </summary>
    public void OnDrag()
    {
        mInPressItem = false;
    }

    /// <summary>
    /// Free slots are capacity minus used minus already queued. With capacity 20, 18 used and 2
    /// queued, that is 0, so a tip reports 0 free. With 1 queued it is 1, so the item is queued and
    /// flown there.
    /// </summary>
    public void MoveItemToStorage(CItemBase itemBase, Transform trans)
    {
        int ItemCount = mStorageUseCount + mArrangeItemList.Count;
        int totoalCapacity = ItemBagData.m_StorageCapacity;

        if (totoalCapacity - ItemCount <= 0)//仓库可用格子不够
        {
            TipsBoxMgr.ShowOKTipsBox(GetNoEnouthStorageCapacityTips(totoalCapacity - ItemCount));
        }
        else
        {
            OnMoveItem(itemBase, true, trans);
            RefershGridState();
        }
    }

    /// <summary>
    /// Moving to the bag checks no capacity here. It queues without animation and redraws the slot
    /// states.
    /// </summary>
    public void MoveItemToBag(CItemBase itemBase)
    {
        OnMoveItem(itemBase, false, null);
        RefershGridState();
    }

    /// <summary>
    /// A null item queues nothing, but the arrange effect is still refreshed. A queued move
    /// advances the guide when it is waiting for one.
    /// </summary>
    void OnMoveItem(CItemBase itemBase, bool showAni, Transform trans)//true放入 false拿出
    {
        if (null != itemBase)
        {
            mArrangeItemList.Add(itemBase);
            if (showAni)
            {
                // Converts the slot's world position into the screen point where the fly animation
                // starts, using the item's icon.
                Vector3 wordlPos = m_MainCamera.WorldToScreenPoint(trans.position);
                m_ArrangeAni.Show(wordlPos, itemBase.ItemInfo.m_strIcon);
            }

            if (BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.MoveItemToBag || BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.MoveItemToStorage)
            {
                BagGuide.OnGuideContinue();
            }
        }
        ShowArrangeEffect();
    }

    /// <summary>
    /// True only for items currently queued, so they can be taken back with OnCancelArrange.
    /// </summary>
    public bool CanRevoke(CItemBase itembase)
    {
        if (mArrangeItemList.Contains(itembase))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when destination entries exist and the asked view differs from the one the move was
    /// made from. After moving from the bag into storage, NeedArrange(Store) is true and
    /// NeedArrange(Bag) is false.
    /// </summary>
    public bool NeedArrange(ItemBagCategory category)
    {
        bool need = mListDestInfo.Count > 0;
        if (category == mDestCategory)
        {
            need = false;
        }
        return need;
    }

    /// <summary>
    /// Read-and-clear: returns true once after each successful capacity purchase.
    /// </summary>
    public bool AddStorageCapacity()
    {
        bool result = mAddStorageCapacity;
        mAddStorageCapacity = false;
        return result;
    }

    /// <summary>
    /// Empties the destination entries. NeedArrange is false for every view until the next
    /// successful move.
    /// </summary>
    public void ClearDestInfo()
    {
        mListDestInfo.Clear();
    }

    /// <summary>
    /// Passes the capacity stored in ItemBagData to the store grid. It runs on open and after each
    /// capacity purchase.
    /// </summary>
    void InitStorageCapacity()
    {
        int totalCount = ItemBagData.m_StorageCapacity;
        m_StoreGrid.SetTotalCount(totalCount);
    }

    /// <summary>
    /// 重新刷新当前格子
    /// </summary>
    void RefreshCurrentGrid()
    {
        // Keeps the last filter and forces a redraw, unlike RefreshGrid, which goes back to ALL.
        ResetFilter(mCurrentFilter, true);
    }

    void RefreshCurrentPage()
    {
        // Redraws only the current page of the visible grid, without changing the filter.
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.RefreshPage();
        }
        else
        {
            m_StoreGrid.RefreshPage();
        }
    }

    /// <summary>
    /// 显示指引
    /// </summary>
    void ShowBagGuide(ItemBagGuide.ItemBagGuideStep step)
    {
        // Long-press guide steps get a full redraw from ALL. CancelMove only redraws slot states.
        // Other steps are ignored here.
        if (step == ItemBagGuide.ItemBagGuideStep.BagStartLongPress || step == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
        {//玩家主动操作引导做出响应
            RefreshGrid();
        }
        else if (step == ItemBagGuide.ItemBagGuideStep.CancelMove)
        {
            RefershGridState();
        }
    }

    private void OnClickGuide()
    {
        // The help panel is hidden before the guide starts, so the two do not overlap.
        m_HelpCtrl.HideHelp();
        m_ItemBagGuide.StartGuide(true);
    }

    /// <summary>
    /// 图鉴入口
    /// </summary>
    private void OnClickLibrary()
    {
        //统计事件
        GlobalFunc.SendUmengEventName("tujian_mybag");
        //打开图鉴
        UIMgr.ShowUISync(UIFlag.ui_handbook, this.UIID);
    }

    private void OnClickExitArrange()
    {
        // Discards the queue without any request, then leaves arrange mode and resets the
        // animation and the effect.
        mArrangeItemList.Clear();
        InArrange = false;
        m_ArrangeAni.Init();
        ShowArrangeEffect();
    }

    /// <summary>
    /// 刷新整理特效
    /// </summary>
    private void ShowArrangeEffect()
    {
        // The effect shows while the queue is not empty.
        m_ArrangeEffect.SetActive(mArrangeItemList.Count > 0);
    }

    /// <summary>
    /// Asks the shared new-item record about the item's column and index, not the item object.
    /// </summary>
    public bool CheckNew(CItemBase itembase)
    {
        return ItemBagData.mItemBagNewItem.IsNew(itembase.m_nColumn, itembase.m_nIndex);
    }

    public List<MoveItemInfo> GetNewItemList()
    {
        // Exposes the new-item list held by the shared record.
        return ItemBagData.mItemBagNewItem.ListNewItem;
    }
  
    #endregion
}
