/*
 * Runs the mall window, where the player tries goods on a preview model, fills a cart and then
 * returns to the room or the lobby. On each show, _InitWnd saves the main player's move type and
 * tells the server when the player came from a room. It then fills the currency labels and badge
 * slots and starts ChangeRoleModel, which shows either the main player or an opposite-sex model
 * created only when first needed. Goods clicks run as coroutines through the shared MallFitting
 * and then refresh the goods grid. Category, coin and sort clicks go through _RefreshMallGoods,
 * which skips a refresh when neither the type array nor the coin filter has changed. Hiding or
 * exiting runs ProcBefroeHideWind to revert the fitting, and m_bHasRevert stops OnHideWnd from
 * running it a second time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Setting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Guide;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Share;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

/// <summary>
/// 商城界面
/// 目前的商城界面为即使预览版本
/// 即商城界面与进入房间界面是同一个界面
/// 且用户完成搭配之后也保存在所属房间下
/// 因此商城进入之际需要保存当前的玩家数据
/// 因此当用户离开商城界面是需要重置玩家数据
/// </summary>
public class UIMallControl : UIMenuWnd ,IUISearchHandler
{
    /// <summary>
    /// 很拿云币
    /// </summary>
    [SerializeField] private UILabel m_lblMValue = null;

    /// <summary>
    /// 金币
    /// </summary>
    [SerializeField] private UILabel m_lblGValue = null;

    /// <summary>
    /// 云币余额
    /// </summary>
    [SerializeField] private UILabel m_lblMbindValue = null;

    /// <summary>
    /// 预览的物品
    /// </summary>
    [SerializeField] private MallBadgeGrid[] m_arrMallBadgeGrid = null;

    /// <summary>
    /// 充值
    /// </summary>
    [SerializeField] private UILabel m_RechargeBtnWord = null;
    /// <summary>
    /// Update turns this on or off every half second, depending on whether the fitting still holds
    /// items that must be bought.
    /// </summary>
    [SerializeField] private GameObject m_SaveEffect;

    // 
    // Cart
    // 
    #region # MallCart

    /// <summary>
    /// 购物车中的物品数量
    /// </summary>
    [SerializeField] private UILabel m_lblGoodsCount = null;
    /// <summary>
    /// 有购物车中有物品时冒出来的小气泡
    /// </summary>
    [SerializeField] private GameObject m_BubbleEffect = null;
    /// <summary>
    /// 购物车底座的特效
    /// </summary>
    [SerializeField] private GameObject m_CartEffect = null;
    /// <summary>
    /// 底座特效的灯光跳跃
    /// </summary>
    [SerializeField] private ParticleSystem m_CartEffectPs = null;

    #endregion

    /// <summary>
    /// 监听以下界面切换
    /// </summary>
    [SerializeField] private PlayMakerFSM m_FSMSubMenu = null;


    /// <summary>
    /// 物品类型
    /// </summary>
    [SerializeField] private UILabel m_lblGoodsType = null;

    /// <summary>
    /// 物品排序点击之后的类型
    /// </summary>
    [SerializeField] private UILabel m_txtSortName = null;

    /// <summary>
    /// 单列表过滤器
    /// </summary>
    [SerializeField] private PlayMakerFSM m_FSMBtnChangeSort = null;
    /// <summary>
    /// 排序展开按钮
    /// </summary>
    [SerializeField] private BoxCollider m_BoxColliderSort = null;

    /// <summary>
    /// 箭头
    /// </summary>
    [SerializeField] private UISprite m_arrowSortPrice = null;

    /// <summary>
    /// 男女图标
    /// </summary>
    [SerializeField] private UISprite m_iconGender = null;
    
    /// <summary>
    /// While this menu object is active, _HideSubMenu sends the "in" event to m_FSMSubMenu before
    /// any goods list refresh.
    /// </summary>
    [SerializeField] private GameObject m_goMenuUI = null;

    /// <summary>
    /// ClearFilterState sets this back to checked so that the "all types" tab matches the cleared
    /// type filter.
    /// </summary>
    [SerializeField] private UICheckboxExtern m_chkGoodsTypeAll = null;

    /// <summary>
    /// ClearFilterState sets this back to checked in the same way, for the "all coins" tab.
    /// </summary>
    [SerializeField] private UICheckboxExtern m_chkGoodsTypeCoinAll = null;

    /// <summary>
    /// 商城主摄像机
    /// </summary>
    [SerializeField] private Camera m_MainCamera = null;

    /// <summary>
    /// 人物的控制，用于拖动人物转动视角
    /// </summary>
    [SerializeField] private PlayerScrutinizeControl m_PlayerControl = null;
    /// <summary>
    /// 左上角面板
    /// </summary>
    [SerializeField] private Transform m_PlayerTL = null;
    /// <summary>
    /// 右下角面板
    /// </summary>
    [SerializeField] private Transform m_PlayerBR = null;
    
    /// <summary>
    /// 商城物品列表
    /// </summary>
    [SerializeField] private MallGoodsGrid m_MallGoodsGrid = null;

    /// <summary>
    /// 商城界面的匣子，用于特性装扮效果
    /// </summary>
    [SerializeField] private CreatePrefab m_PrefabMallSwitch = null;

    /// <summary>
    /// 挂载购物车引导箭头的挂点
    /// </summary>
    [SerializeField] private Transform m_NewGuideCartDock;
    /// <summary>
    /// 购物车引导箭头的顶点
    /// </summary>
    [SerializeField] private Transform m_NewGuideCartTL;
    /// <summary>
    /// 购物车引导箭头的底点
    /// </summary>
    [SerializeField] private Transform m_NewGuideCartBR;
    /// <summary>
    /// 挂载关闭商城引导箭头的挂点
    /// </summary>
    [SerializeField] private Transform m_NewGuideCloseDock;
    /// <summary>
    /// 关闭商城引导箭头的顶点
    /// </summary>
    [SerializeField] private Transform m_NewGuideCloseTL;
    /// <summary>
    /// 关闭商城引导箭头的底点
    /// </summary>
    [SerializeField] private Transform m_NewGuideCloseBR;
    /// <summary>
    /// 帮助界面
    /// </summary>
    [SerializeField] private Glob_HelpCtrl m_HelpUI = null;

    /// <summary>
    /// Supplies the share camera and its corner docks to PhotoCaptureControl. It is turned on only
    /// between OnStartPhotoCapture and OnEndPhotoCapture.
    /// </summary>
    [SerializeField] private MallUI_SharePhotoCtrl m_SharePhotoCtrl;
    /// <summary>
    /// 分享角色模型
    /// </summary>
    [SerializeField] private Transform m_ShareDock;

    /// <summary>
    /// Shown or hidden on every init, from the Handbook function switch.
    /// </summary>
    [SerializeField] private GameObject m_BtnHandbook;

    /// <summary>
    /// Template for the search panel. OnClick_SearchGoods creates it on the first click only.
    /// </summary>
    [SerializeField] private CreatePrefab m_PrefabSearchUI;
    /// <summary>
    /// Cached search panel. After the first creation it is reused and shown again rather than
    /// created again.
    /// </summary>
    private SearchUI m_SearchUI = null;
    /// <summary>
    /// Separator between cloth IDs in the share string. OnStartPhotoCapture joins IDs with it, for
    /// example 101 and 205 become "101|205", and OnShareHandler splits on the same character.
    /// </summary>
    private char m_SplitFlag = '|';

    /// <summary>
    /// 点击的物品
    /// </summary>
    private CItemInfo m_clickedGoods = null;

    /// <summary>
    /// 存档特效控制，用0.5秒来更新。
    /// </summary>
    private float m_fIntervalSaveEffect = 0;

    /// <summary>
    /// 正在处理换装过程
    /// </summary>
    private bool m_bProcDressing = false;

    /// <summary>
    /// 房间界面或者其他界面会调用此做一些特殊处理
    /// </summary>
    private MallFitting m_MallFitting = new MallFitting();

    /// <summary>
    /// Set up with the main player on the Curtain layer during init. ChangeRoleModel switches it to
    /// whichever model is shown, and OnHideWnd hides it.
    /// </summary>
    private PlayerCurtainMgr mPlayerCurtain = new PlayerCurtainMgr();

    /// <summary>
    /// Set by ProcBefroeHideWind as it starts and cleared on every init. OnHideWnd checks it so
    /// that an exit path that already reverted the fitting is not followed by a second revert.
    /// </summary>
    private bool m_bHasRevert = false;
        
    /// <summary>
    /// Taken from CommonLogicData.MainPlayer on every init. All reverts and the saving and
    /// restoring of the move type act on this object.
    /// </summary>
    private PlayerBase m_playerMain = null;
    /// <summary>
    /// Created in ChangeRoleModel the first time the other gender is chosen, then reused.
    /// ProcBefroeHideWind destroys it and sets the field back to null.
    /// </summary>
    private PlayerBase m_playerOtherSex = null;
    /// <summary>
    /// The player's own sex, set from RoleAttr.IsBoy. When the gender filter equals this value, the
    /// main player is the model on show.
    /// </summary>
    private Sex_Type m_sexyTypeSelf = Sex_Type.Male;

    /// <summary>
    /// The main player's move type before entering. OnHideWnd writes it back after init has
    /// replaced it with the system default.
    /// </summary>
    private PlayerMoveType m_LastPlayerMoveType = PlayerMoveType.Peaceful;


    /// <summary>
    /// Returns the main player when the gender filter equals the player's own sex, and the
    /// opposite-sex model otherwise. That model may still be null if ChangeRoleModel has not
    /// finished creating it.
    /// </summary>
    private PlayerBase CurrentPlayer
    {
        get
        {
            if( MallGenderFilter.GenderFilter == m_sexyTypeSelf )
            {
                return m_playerMain;
            }

            return m_playerOtherSex;
        }
    }

    
    /// <summary>
    /// 物品分类商品类型
    /// </summary>
    private GoodsType[] mLastGoodsType = null;
    /// <summary>
    /// 当前最新的物品分类类型
    /// </summary>
    private GoodsType[] mCurGoodsType = null;

    /// <summary>
    /// 物品分类商品类型
    /// </summary>
    private GoodsCoinCategory mLastGoodsCoinType = GoodsCoinCategory.None;
    /// <summary>
    /// 当前最新的物品分类类型
    /// </summary>
    private GoodsCoinCategory mCurGoodsCoinType = GoodsCoinCategory.None;

    /// <summary>
    /// 对应UI分类
    /// </summary>
    private MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();
    
    /// <summary>
    /// 是否点击添加到购物车出现过购物车引导字样,防止多次出现
    /// </summary>
    private bool m_bShowCartGuide = false;

    /// <summary>
    /// 是否在引导状态
    /// </summary>
    private bool m_bInGuide = false;

    /// <summary>
    /// 是否点击关闭商城按钮引导
    /// </summary>
    private bool m_bGuideCloseMall = false;

    /// <summary>
    /// Extra show data whose m_Category picks the opening tab. A refresh keeps it, and OnHideWnd
    /// sets it back to null.
    /// </summary>
    private UIMallExData mExData = null;

    /// <summary>
    /// The window ID. EnterItemBag and OnClickLibrary also pass it on as the previous-window ID.
    /// </summary>
    public override UIFlag UIID
    {
        get { return UIFlag.ui_mall; }
    }

    /// <summary>
    /// Exposes the fitting state to other windows, for example the cart, which gets this control
    /// through MallCartParam.UIMallCtl.
    /// </summary>
    public MallFitting Fitting
    {
        get
        {
            return m_MallFitting;
        }
    }
    /// <summary>
    /// 是否在引导状态下
    /// </summary>
    public bool InGuide
    {
        get
        {
            return m_bInGuide;
        }
    }

    /// <summary>
    /// 点击的物品
    /// </summary>
    public CItemInfo ClickedGoods
    {
        get
        {
            return m_clickedGoods;
        }
    }

    /// <summary>
    /// 是否显示排序按钮组
    /// </summary>
    private bool m_isSortChangeBtnGroupShow = false;

    /// <summary>
    /// 混合筛选器，与搜索物品相关联
    /// </summary>
    public void OnSearchName( string itemName )
    {
        // Names that are empty or only whitespace are ignored. Otherwise the stored category is
        // cleared, so that after a search a click on the same category tab no longer matches in
        // _RefreshMallGoods and does reload the list.
        if( string.IsNullOrEmpty( itemName.Trim() ) )
        {
            return;
        }

        // 清空当前的分类记录
        mLastGoodsType = null;

        m_MallGoodsGrid.RefreshGoods_ByGoodsName( itemName );
    }

    /// <summary>
    /// 属性筛选器，与搜索物品相关联
    /// </summary>
    public void OnSearchAttribute( EItemSearchFilter filter, byte nAttr )
    {
        // Attribute value 0 is ignored. Any other value clears the stored category for the same
        // reason as a name search, then lists goods of the mapped type that have that attribute.
        if( 0 == nAttr )
        {
            return;
        }

        mLastGoodsType = null;
        m_MallGoodsGrid.RefreshGoods_ByAttribute( GetSearchType( filter ), nAttr );
    }

    /// <summary>
    /// 获取所有筛选器的类型
    /// </summary>
    public List<EItemSearchFilter> GetFilterList()
    {
        // The fixed set of ten filters the search panel offers. GetSearchType maps each one to a
        // GoodsType.
        return new List<EItemSearchFilter>() {
            EItemSearchFilter.HAIR,
            EItemSearchFilter.JACKET,
            EItemSearchFilter.PANT,
            EItemSearchFilter.SHOES,
            EItemSearchFilter.BADGE,
            EItemSearchFilter.OTHER,
            EItemSearchFilter.HANDWING,
            EItemSearchFilter.WEDDINGRING,
            EItemSearchFilter.PROPS,
            EItemSearchFilter.TATTOO
        };
    }

    /// <summary>
    /// 扩展类型，后期应修改为拓展类型
    /// 现只能一一对应
    /// </summary>
    private GoodsType GetSearchType( EItemSearchFilter filter )
    {
        // Maps each listed filter to exactly one GoodsType. A filter without a case falls back to
        // HOT and writes a log line instead of throwing.
        GoodsType type = GoodsType.OTHER;
        switch( filter )
        {
            case EItemSearchFilter.HAIR:
                {
                    type = GoodsType.HAIRSTYLE;
                    break;
                }
            case EItemSearchFilter.JACKET:
                {
                    type = GoodsType.JACKET;
                    break;
                }
            case EItemSearchFilter.PANT:
                {
                    type = GoodsType.TROUSERS;
                    break;
                }
            case EItemSearchFilter.SHOES:
                {
                    type = GoodsType.SHOES;
                    break;
                }
            case EItemSearchFilter.PROPS:
                {
                    type = GoodsType.PROPS;
                    break;
                }
            case EItemSearchFilter.BADGE:
                {
                    type = GoodsType.BADGE;
                    break;
                }
            case EItemSearchFilter.HANDWING:
                {
                    type = GoodsType.HANDWING;
                    break;
                }
            case EItemSearchFilter.WEDDINGRING:
                {
                    type = GoodsType.WEDDINGRING;
                    break;
                }
            case EItemSearchFilter.TATTOO:
                {
                    type = GoodsType.TATTOO;
                    break;
                }
            case EItemSearchFilter.OTHER:
                {
                    type = GoodsType.OTHER;
                    break;
                }
            default:
                {
                    type = GoodsType.HOT;
                    Debug.Log( "On Choose Item Filter Error!" );
                    break;
                }
        }

        return type;
    }

    /// <summary>
    /// Runs once for the lifetime of the component, not on every show. The network handlers are
    /// therefore registered only once, and the goods request is sent only while the shared goods
    /// data is still unloaded.
    /// </summary>
    private void Start()
    {
        RegisterMsg();
        //分享购物车相关
        Vector3 effScale = m_CartEffectPs.transform.localScale;
        // Multiplies the particle's local scale, component by component, by the value GetRootScale
        // returns for its object. For example, a local (1,1,1) with a root scale of 0.5 gives 0.5
        // on each axis.
        effScale = Vector3.Scale(effScale, CommonFunc.GetRootScale(m_CartEffectPs.gameObject));
        m_CartEffectPs.transform.localScale = effScale;

        RequestMallGoods();
    }

    /// <summary>
    /// Updates the cart bubble, base effect and count label every frame from MallCartData.Count.
    /// While the cart is not empty it also calls ShowNewGuideArrow_Cart, which attaches the cart
    /// arrow at most once while the guide is active.
    /// </summary>
    private void Update()
    {
        //分享购物车相关
        if(MallCartData.Count > 0)
        {
            m_BubbleEffect.SetActive(true);
            m_CartEffect.SetActive(true);
            m_lblGoodsCount.text = MallCartData.Count.ToString();

            //判断是否是在引导状态
            ShowNewGuideArrow_Cart();
        }
        else
        {
            m_BubbleEffect.SetActive(false);
            m_CartEffect.SetActive(false);
            m_lblGoodsCount.text = string.Empty;
        }

        //存档
        if( Fitting.IsValid() )
        {
            // Counts up time and checks the need-buy list only once the total reaches 0.5 seconds,
            // about 30 frames at 60 fps, and then starts again from zero.
            m_fIntervalSaveEffect += Time.deltaTime;
            if( 0.5f <= m_fIntervalSaveEffect )
            {
                m_fIntervalSaveEffect = 0;
                var isActive = false;
                List<uint> itemInfoList = Fitting.GetNeedBuyList();
                if( 0 < itemInfoList.Count )
                {
                    isActive = true;
                }
                m_SaveEffect.SetActive( isActive );
            }
        }
        else
        {
            // With no valid fitting there is nothing to save, so the effect is hidden at once,
            // without waiting for the timer.
            m_SaveEffect.SetActive( false );
        }

        
    }

    /// <summary>
    /// 注册消息
    /// </summary>
    private void RegisterMsg()
    {
        // Each handler reacts to one server reply: currency updates, goods loading, buy and
        // wish-list results, first payment, the enter-mall notice, share state, a goods hot update
        // and the guide experience card.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, OnBuyResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FinishedFirstPayment, OnGetFirstReChargeGift);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_EnterMallRes, OnEnterMallRemaind);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CanSocialShareFirst, OnCanSocialShareFirst);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_DESIRERESULT, OnDesireResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_AllGoodsInfo, OnMallGoodsChanged);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReceiveGuideExperienceCard, OnReceiveGuideExperienceCard); 
    }

    /// <summary>
    /// 创建用具
    /// </summary>
    private void CreatePrefab()
    {
        // Called on every show to create the mall switch control. The control is handed this
        // window so that it can raise MallSwitch_CloseMainMall, which SwitchToOtherMall handles.
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();
        if(m_PrefabMallSwitch != null)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
        }
    }

    /// <summary>
    /// 显示商城界面
    /// </summary>
    public override void OnShowWnd( WndData wndData )
    {
        // The switch prefab is created and ExData is stored before _InitWnd, because init reads
        // the category from ExData. The base show is called last.
        CreatePrefab();
        mExData = wndData.ExData as UIMallExData;
        _InitWnd();
        base.OnShowWnd( wndData );
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void OnRefreshWnd()
    {
        // A refresh reuses the ExData stored at show time; it stays until OnHideWnd clears it.
        // _InitWnd adds the listeners again.
        RemoveEventListener();
        _InitWnd();
        base.OnRefreshWnd();
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void _InitWnd()
    {
        //判断是否在商城新手导引状态
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall && NewGuideData.m_GuideQuestState <= 4)
        {
            m_bInGuide = true;
        }

        //条件过滤的金币类型
        mCurGoodsCoinType = GoodsCoinCategory.ALL;

        // Opens on the All tab unless the show data names another category.
        MallUICategory category = MallUICategory.All;
        if (mExData != null && mExData != null)
        {
            category = mExData.m_Category;
        }
        //从房间进入商城
        if( PreWndID == UIFlag.ui_room )
        {
            // Runs only when the player came from a room whose scene has a RoomScene component. It
            // marks the player as changing outfit and tells the server: Fairy rooms get the
            // RunningBack role state, other rooms get InEquip. ProcExitMall sends the matching
            // message on the way out.
            if( null != CSceneBehaviour.Current )
            {
                RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
                if( null != roomScene )
                {
                    RoomData.HasInEquip = true;
                    if( RoomData.RoomType == CreateRoomType.Fairy )
                    {

                        NetworkMgr.SendMsg( new GameMsg_C2S_NewChangeRoleRoomState()
                        {
                            m_nRoomType = (byte)RoomData.RoomType,
                            m_nRoleRoomState = (byte)RoleRoomState.RunningBack
                        } );
                    }
                    else
                    {
                        NetworkMgr.SendMsg( new GameMsg_C2S_InEquip()
                        {
                            m_nRoomType = (byte)RoomData.RoomType
                        } );
                    }
                }
            }
        }

        // The main player is read again on every init. Its current move type is saved into
        // m_LastPlayerMoveType before being replaced by the system default, and OnHideWnd restores
        // the saved value.
        m_playerMain = CommonLogicData.MainPlayer;

        m_LastPlayerMoveType = m_playerMain.PlayerMoveType;
        m_playerMain.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;

        m_playerMain.ChangeClothToTransform(false);
        mPlayerCurtain.Init(m_playerMain, GameLayer.Curtain);
        m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));

        //初始化商城界面
        _InitMallControl( category );

        //进入商城消息
        if( MainLogic.FirstEnterMall )
        {
            // Sent only on the first entry since MainLogic set the flag. The wait is on the
            // activity reply, and the flag is cleared afterwards whether or not the message was
            // sent.
            GameMsg_C2S_EnterMall tempMsg = new GameMsg_C2S_EnterMall();
            NetworkMgr.SendMsg( tempMsg );

            MsgWaitMgr.StartWaiting( GameMsgType.MSG_S2C_MALL_ENTERMALL_ACTIVITY );
        }
        MainLogic.FirstEnterMall = false;

        // Cleared so that the next OnHideWnd will revert the fitting unless an exit path has
        // already done so.
        m_bHasRevert = false;
        
        //分享拍照相关
        StartCoroutine("InitSharePhoto");
        // Called after the share coroutine has started. The coroutine loads the background
        // asynchronously, while this call attaches the capture control at once.
        InitPhotoCaptureControl();

        // Paired with RemoveEventListener in OnHideWnd, and in OnRefreshWnd before a refresh
        // adds them again.
        AddEventListerer();

        // Sent on every init, unlike the first-entry EnterMall message above.
        GameMsg_C2S_MALLAction_EnterMall msg = new GameMsg_C2S_MALLAction_EnterMall();
        NetworkMgr.SendMsg(msg);

        //发送任务完成消息，需要注意同名的任务目标
        Messenger<uint>.Broadcast( "QuestFunction", (uint)QuestFunction.GOTO_MALL, MessengerMode.DONT_REQUIRE_LISTENER );
    }

    /// <summary>
    /// 请求商城物品数据
    /// </summary>
    private void RequestMallGoods()
    {
        // The request is sent only while goods are not loaded. The reply is handled by
        // OnGetGoodsResult, which fills the list with the All category.
        if( !MallGoodsData.IsGoodsLoaded )
        {
            GameMsg_C2S_MallGoodsInfo msgBase = new GameMsg_C2S_MallGoodsInfo();
            msgBase.nGoodType = 0;
            NetworkMgr.SendMsg( msgBase );

            MsgWaitMgr.StartWaiting( GameMsgType.MSG_S2C_MALL_GETGOODSRESULT );
        }
    }

    /// <summary>
    /// 添加分享监听
    /// </summary>
    private void AddEventListerer()
    {
        // Each listener here has a matching removal in RemoveEventListener, and the delegate types
        // must stay the same on both sides for the removal to match.
        Messenger<ShareUIFlag,string>.AddListener("ShareSuc", OnShareHandler);
        Messenger.AddListener("NewGuide_ShowGuideArrow_MallClose", ShowNewGuideArrow_Close);
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);

        // Raised when another mall is chosen. It runs the usual exit prompt and then
        // ExitMallBySwitch.
        Messenger.AddListener("MallSwitch_CloseMainMall", SwitchToOtherMall);
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    private void RemoveEventListener()
    {
        Messenger<ShareUIFlag, string>.RemoveListener("ShareSuc", OnShareHandler);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_MallClose", ShowNewGuideArrow_Close);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);

        Messenger.RemoveListener("MallSwitch_CloseMainMall", SwitchToOtherMall);
    }

    /// <summary>
    /// 监听分享，领取物品
    /// </summary>
    private void OnShareHandler(ShareUIFlag uiFlag,string exData)
    {
        // Acts only on mall shares whose gift has not yet been collected. It parses the
        // pipe-separated cloth IDs: for example "101|x|205" gives 101 and 205, because entries
        // that fail to parse are left at 0 and skipped.
        CMallShareActivityInfo mallShareInfo = AllActivityData.m_MallShareActivitiInfo;
        if (uiFlag == ShareUIFlag.Mall)
        {
            bool haveGetGift = mallShareInfo.m_IsAlreadyGet;
            if (!haveGetGift)
            {
                ActivityMallShareData activityMallShareData = new ActivityMallShareData();
                string[] clothArray = exData.Split(m_SplitFlag);
                if (clothArray.Length>0)
                {
                    uint clothId = 0;
                    for (int i = 0; i < clothArray.Length; i++)
                    {
                        clothId = 0;
                        // TryParse sets clothId to 0 on failure, so the check below drops both bad
                        // text and a real 0.
                        uint.TryParse(clothArray[i],out clothId);
                        if (clothId!=0)
                        {
                            activityMallShareData.m_ListFittingCloth.Add(clothId);
                        }
                    }
                }
                // The share message is sent even when no cloth ID was parsed, in which case the
                // list is empty.
                NetworkMgr.SendMsg(new GameMsg_C2S_ActivitySocialShare() {m_nUIFlag = (byte) ShareUIFlag.Mall, m_SocialData = activityMallShareData});
            }
        }
    }

    /// <summary>
    /// 初始化分享摄相机
    /// </summary>
    private void InitPhotoCaptureControl()
    {
        // Detaches any earlier capture first, so repeated calls do not stack. The share camera
        // with capture callbacks is attached only when sharing is open, the share state is on and
        // share info exists. When the state is on but the info is null, nothing is attached; every
        // other case gets the plain capture.
        CMallShareActivityInfo mallShareInfo = AllActivityData.m_MallShareActivitiInfo;

        PhotoCaptureControl.DettachPhotoCapture();
        if (mallShareInfo!=null && mallShareInfo.m_IsOpenShare)
        {
            bool socialShareState = ShareData.GetShareState(ShareUIFlag.Mall);
            if (socialShareState)
            {
                CMallShareActivity mallShareData = mallShareInfo.m_MallShareInfo;
                if( mallShareData != null )
                {
                    PhotoCaptureControl.AttachPhotoCaptureCamera( m_ShareDock, m_SharePhotoCtrl.GetSharePhotoCamera(),
                        m_SharePhotoCtrl.GetRoleCamTopLeftDock(), m_SharePhotoCtrl.GetRoleCamBottomRightDock(),
                        OnStartPhotoCapture, OnEndPhotoCapture, ShareUIFlag.Mall, mallShareData.m_strActionName );
                }
            }
            else
            {
                PhotoCaptureControl.AttachPhotoCapture( m_ShareDock, true, null, null );
            }
        }
        else
        {
            PhotoCaptureControl.AttachPhotoCapture( m_ShareDock, true, null, null);
        }
    }

    /// <summary>
    /// Steps the share control's loader one MoveNext per frame. Only once it has finished does it
    /// set ReadyShow and ask for the guide experience card. It is started by name so that OnHideWnd
    /// can stop it by name.
    /// </summary>
    private IEnumerator InitSharePhoto()
    {
        IEnumerator itor = m_SharePhotoCtrl.InitSharePhoto();
        while (itor.MoveNext())
        {
            yield return null;
        }
        ReadyShow = true;
        RequestExperienceCard();
    }

    /// <summary>
    /// 当界面被隐藏时换装系统做一些处理
    /// </summary>
    public override void OnHideWnd()
    {
        // Order of teardown: hide the curtain, stop model switching, clear room and filter state,
        // revert the fitting if no exit path did so, restore the player, drop the share resources
        // and listeners, and finally clear mExData.
        mPlayerCurtain.OnHide();

        //预览中有变形的物品衣服
        StopCoroutine("ChangeRoleModel");
        // Mirrors the flag set in _InitWnd when the player entered from a room.
        RoomData.HasInEquip = false;
        ClearFilterState();

        // The revert is started on MainCoroutine rather than on this component, and it is skipped
        // when ProcExitMall or EnterItemBag has already run it in this session.
        if( !m_bHasRevert && null != m_playerMain )
        {
            MainCoroutine.mainCoroutine.StartCoroutine( ProcBefroeHideWind() );
        }

        if( null != m_playerMain )
        {
            // Writes back the move type saved during init and removes the UI camera from each
            // model that has one.
            m_playerMain.PlayerMoveType = m_LastPlayerMoveType;
            
            m_playerMain.DestroyUIRoleCamera();
        }

        if( null != m_playerOtherSex )
        {
            m_playerOtherSex.DestroyUIRoleCamera();
        }

        //分享
        StopCoroutine("InitSharePhoto");
        // Releases the share background texture and detaches capture, the counterparts of
        // InitSharePhoto and InitPhotoCaptureControl.
        m_SharePhotoCtrl.ReleaseBGTexture();
        PhotoCaptureControl.DettachPhotoCapture();

        // Balances the AddEventListerer call made during init.
        RemoveEventListener();

        HideNewGuideArrow();

        mExData = null;
        base.OnHideWnd();
    }

    /// <summary>
    /// 设置展示玩家，会同步相关的玩家部件控制，保证正常交互
    /// </summary>
    private void _SetShowPlayer( PlayerBase playerShow )
    {
        // Builds a UI role camera fitted between the top-left and bottom-right panel anchors,
        // points the drag-rotate control at the player and starts fitting on it. Callers remove
        // the other model's camera first, so that only one is shown.
        if( null != playerShow )
        {
            playerShow.CreateUIRoleCamera( m_PlayerTL.position, m_PlayerBR.position,
                                            m_MainCamera, new CameraLevel( CameraLevel.UIPlayer ) );

            m_PlayerControl.TargetPlayer = playerShow;

            Fitting.BeginFitting(playerShow);
        }
        else
        {
            Debug.LogError( "_SetShowPlayer() error: player is null." );
        }
    }

    /// <summary>
    /// 初始化商城
    /// </summary>
    private void _InitMallControl( MallUICategory category )
    {
        // 清理客户端脏空间
        ClearData();

        //清空购物车
        MallCartData.Clear();

        //刷新界面放在最后比较好
        _InitData_Badge();

        // The recharge label depends on switches and on first-recharge state, so it is set again
        // on every init.
        SetRechargeBtn();

        // The labels start from the player's stored attributes. After that only the OnRefresh*
        // handlers change them.
        SetCoinMValue( m_playerMain.RoleAttr.Pt.ToString() );
        SetCoinGValue( m_playerMain.RoleAttr.Money.ToString() );
        SetCoinMbindValue( m_playerMain.RoleAttr.PtBind.ToString() );

        // 缓存用户的性别，并调转到对应的页签
        m_sexyTypeSelf = (m_playerMain.RoleAttr.IsBoy) ? Sex_Type.Male : Sex_Type.Female;

        // Starts on the player's own gender, so the first pass shows the main player. The
        // requested category is loaded at the end of ChangeRoleModel.
        ChangeRoleByGender( m_sexyTypeSelf, category );
    }

    /// <summary>
    /// 清除一些界面有关数据
    /// </summary>
    public void ClearData()
    {
        // Forgets the selected goods. Dress, undress, buy and refresh paths call this so that the
        // grid does not keep an old selection.
        m_clickedGoods = null;
    }

    /// <summary>
    /// 重置过滤操作
    /// </summary>
    private void ClearFilterState()
    {
        // Resets both tab checkboxes and clears the stored last and current type arrays, so that
        // the next _RefreshMallGoods call is never skipped. mCurGoodsCoinType is not touched, so
        // the chosen coin filter survives.
        m_chkGoodsTypeAll.CheckedGradually = true;
        m_chkGoodsTypeCoinAll.CheckedGradually = true;

        mLastGoodsType = null;
        mLastGoodsCoinType = GoodsCoinCategory.None;

        mCurGoodsType = null;
        mLastGoodsCoinType = GoodsCoinCategory.None;
    }

    /// <summary>
    /// 初始化商品勋章
    /// </summary>
    private void _InitData_Badge()
    {
        // Resets every badge slot, including the ones ProcDress_Badge or ProcDress_Vehicle filled.
        for( ushort i = 0; i<m_arrMallBadgeGrid.Length; ++i )
        {
            m_arrMallBadgeGrid[i].InitBadgeGrid();
        }
    }

    /// <summary>
    /// 有关商城的数据接收
    /// </summary>
    #region ## 数据接收 ##

    /// <summary>
    /// 更新姜豆
    /// </summary>
    private void OnRefreshPt( GameMsgBase msg )
    {
        // Shows Pt in the m_lblMValue label. A message that does not cast to the expected type is
        // ignored, and the two handlers below follow the same rule.
        var realMsg = msg as GameMsg_S2C_RefreshPt;
        if( realMsg != null )
        {
            SetCoinMValue( realMsg.nPt.ToString() );
        }
    }

    /// <summary>
    /// 更新金币
    /// </summary>
    void OnRefreshMoney( GameMsgBase msg )
    {
        var realMsg = msg as GameMsg_S2C_RefreshMoney;
        if( realMsg != null )
        {
            SetCoinGValue( realMsg.nMoney.ToString() );
        }
    }

    /// <summary>
    /// 更新绑定姜豆
    /// </summary>
    /// <param name="msg"></param>
    private void OnRefreshPtBind( GameMsgBase msg )
    {
        var realMsg = msg as GameMsg_S2C_RefreshPtBind;
        if( realMsg != null )
        {
            SetCoinMbindValue( realMsg.nPtBind.ToString() );
        }
    }


    /// <summary>
    /// 进入商城2期后
    /// </summary>
    /// <param name="msg"></param>
    private void OnEnterMallRemaind( GameMsgBase msg )
    {
        var realMsg = msg as GameMsg_S2C_EnterMallRes;
        if( realMsg != null )
        {
            // Shows the money-clearing notice only when the server sets m_bNotify and the
            // HideForIos switch is off.
            if( realMsg.m_bNotify && !SystemManager.SysMgr.GetFunctionState( FunctionSwitch.HideForIos ) )
            {
                var clearGoods = SystemTips.GetTipsContent( "Goods_MoneyWillBeClear" );
                if( !SystemManager.SysMgr.GetFunctionState( FunctionSwitch.HideForIos ) )
                {
                    TipsBoxMgr.ShowOKTipsBox( clearGoods, null );
                }
            }
        }
    }

    /// <summary>
    /// 设置 Pt 值
    /// </summary>
    private void SetCoinMValue( string coin )
    {
        m_lblMValue.text = coin;
    }

    /// <summary>
    /// 设置金币数
    /// </summary>
    private void SetCoinGValue( string coin )
    {
        m_lblGValue.text = coin;
    }

    /// <summary>
    /// 设置云币余额
    /// </summary>
    private void SetCoinMbindValue( string coin )
    {
        m_lblMbindValue.text = coin;
    }


    #endregion


    /// <summary>
    /// 加载商城商品
    /// </summary>
    private void _LoadMallGoods( MallUICategory category )
    {
        // Does nothing until the goods are loaded. The filter state is cleared first, so the
        // category refresh always runs even if the same category was shown before.
        if( MallGoodsData.IsGoodsLoaded )
        {
            ClearFilterState();
            _RefreshMallGoodsByUICategory( category );
        }
    }

    /// <summary>
    /// 商城物品数据获取
    /// </summary>
    private void OnGetGoodsResult( GameMsgBase msg )
    {
        // 从商品逻辑中加载已经请求到的商品，否则无法刷新数据
        _LoadMallGoods( MallUICategory.All );
    }

    /// <summary>
    /// 商城物品购买操作
    /// </summary>
    private void OnBuyResult( GameMsgBase msg )
    {
        // Only a result of 0 counts as success. For buy-from type 1 the selection is cleared and
        // the grid refreshed. Every success resets the cart guide flag, so the cart arrow can
        // appear again.
        GameMsg_S2C_MallMallBuyResult tempMsg = msg as GameMsg_S2C_MallMallBuyResult;
        if(tempMsg != null)
        {
            if(tempMsg.nResult == 0)
            {
                switch(tempMsg.nBuyFromType)
                {
                    case 1:
                        {
                            ClearData();
                            m_MallGoodsGrid.RefreshList();
                            break;
                        }
                }
                //在完成订单是需要重置特效控制
                m_bShowCartGuide = false;
            }
        }
    }

    /// <summary>
    /// 展示购物车UI界面
    /// </summary>
    private void _ShowUI_MallCart(Dictionary<uint, MallGood> dicMallGoods, CartControl.CartType nCartType)
    {
        // An empty goods set opens nothing. Otherwise the guide arrow is removed and the cart
        // window is opened with these goods, the cart mode and this control.
        if(dicMallGoods.Count <= 0)
        {
            return;
        }

        HideNewGuideArrow();

        MallCartParam tempParam = new MallCartParam();
        tempParam.CartGoods = dicMallGoods;
        tempParam.CartType = nCartType;
        tempParam.UIMallCtl = this;
        UIMgr.ShowUISync( UIFlag.ui_mallcart, tempParam);
    }
    
    /// <summary>
    /// 保存当前的搭配方案
    /// </summary>
    private void OnClick_SaveImage()
    {
        // Builds the save cart from the fitting's need-buy list. IDs unknown to MallGoodsData are
        // skipped, and a repeated ID just overwrites the same key. For example, needing 11, 22 and
        // 33 where 22 is a wedding ring and the player is not married gives a cart of 11 and 33.
        Dictionary<uint, MallGood> curSaveGoods = new Dictionary<uint, MallGood>();
        List<uint> itemInfoList = Fitting.GetNeedBuyList();
        for( int i = 0, length = itemInfoList.Count; i < length; ++i )
        {
            var usItemType = itemInfoList[i];
            MallGood tempMallGood = MallGoodsData.GetMallGoods( usItemType );
            if(tempMallGood != null)
            {
                //只有不是婚戒的物品在典藏中放入购物车。
                if( tempMallGood.m_ItemInfo.IsWeddingRing()            //是婚戒
                    && (!CoupleData.m_HasCouple || (CoupleData.m_HasCouple && !CoupleData.m_MyCoupleInfo.m_HasMarried)))     //订婚了
                {
                    // A wedding ring is kept only when the player has a couple and is married.
                    // With no couple, or an unmarried couple, the ring is skipped.
                    continue;
                }

                curSaveGoods[usItemType] = tempMallGood;
            }
        }

        // When every item was filtered out, no cart window opens.
        if(curSaveGoods.Count == 0)
        {
            return;
        }

        _ShowUI_MallCart( curSaveGoods, CartControl.CartType.SaveCurrent );
    }


    /// <summary>
    /// The help panel is turned on before SetHelp and Show, and is filled with the mall's help
    /// title and text.
    /// </summary>
    private void OnClickMallHelpBtn()
    {
        m_HelpUI.gameObject.SetActive( true );
        m_HelpUI.SetHelp( MallGoodsData.m_strMallHelpTitle, MallGoodsData.m_strMallHelpContent );
        m_HelpUI.Show();
    }

    /// <summary>
    /// 离开界面前
    /// </summary>
    private IEnumerator ProcBefroeHideWind()
    {
        // Sets the flag before its first yield, so an OnHideWnd that runs during this coroutine
        // will not start a second revert. The main player is reverted and its fitting ended, then
        // the opposite-sex model's fitting is ended and the model destroyed. The loading screen
        // stays up throughout.
        m_bHasRevert = true;

        LoadingMgr.ShowLoading( true );
        IEnumerator itor = Fitting.Revert(m_playerMain, false);
        while( itor.MoveNext() ) yield return null;
        Fitting.EndFitting(m_playerMain);

        if( null != m_playerOtherSex )
        {
            Fitting.EndFitting( m_playerOtherSex );

            PlayerBase tempMale = m_playerOtherSex;
            // The field is set to null before the model is destroyed, so other code stops using
            // the model at once and the next gender switch creates a new one.
            m_playerOtherSex = null;
            itor = tempMale.DestroyPlayer();
            while( itor.MoveNext() ) yield return null;
        }
        LoadingMgr.ShowLoading( false );
    }

    /// <summary>
    /// Created anew in CreatePrefab on each show. ExitMallBySwitch exits only when it exists.
    /// </summary>
    private MallSwitchControl m_SwitchControl = null;

    private void OnClick_Return()
    {
        // Leaving through the return button may first ask for confirmation. Once the player
        // agrees, ExitMallCB reverts and closes the window.
        CloseMainMall( ExitMallCB );         // 购物车存在的情况
    }

    /// <summary>
    /// If prompts are needed, a non-empty cart asks first; otherwise an outfit with items still to
    /// buy asks. Only one yes/no box appears, and its yes button runs closeFunction. When no prompt
    /// applies, closeFunction runs at once.
    /// </summary>
    private void CloseMainMall( CallBKNoData closeFunction )
    {
        if( NeedExitTips() )
        {
            if( MallCartData.Data.Count > 0 )
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindCart" ), closeFunction, null );
                return;
            }
            else
            {
                List<uint> itemInfoList = Fitting.GetNeedBuyList();
                if( 0 < itemInfoList.Count )
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent( "Goods_ExitMall_RemindFitting" ), closeFunction, null );
                    return;
                }
            }
        }

        closeFunction();
    }

    private void SwitchToOtherMall()
    {
        CloseMainMall( ExitMallBySwitch );
    }

    /// <summary>
    /// No exit prompt is shown while the mall guide is active or while the main player has a
    /// nonzero TransformID.
    /// </summary>
    private bool NeedExitTips()
    {
        bool bNeedTips = true;
         if(InGuide)
         {
             bNeedTips = false;
         }

        if( null != m_playerMain && 0 != m_playerMain.RoleAttr.TransformID )
        {
            bNeedTips = false;
        }

        return bNeedTips;
    }

    /// <summary>
    /// Exits only when the switch control exists: the mall state is reverted first, then the switch
    /// opens the next mall.
    /// </summary>
    private void ExitMallBySwitch()
    {
        if( null != m_SwitchControl )
        {
            ProcExitMall();

            m_SwitchControl.OpenNextMall();
        }
    }

    /// <summary>
    /// Reverts, restores the room state and closes this window. OnHideWnd then finds m_bHasRevert
    /// set and skips a second revert.
    /// </summary>
    private void ExitMallCB()
    {
        ProcExitMall();

        // 关闭商城
        UIMgr.CloseUI( this );
    }

    /// <summary>
    /// Starts the revert without waiting for it. If the room has been quit, it destroys the room
    /// and switches to the lobby with the quit tips. Otherwise, for a player who came from a room,
    /// it sends the reverse of _InitWnd: a Fairy host goes to Ready, other Fairy players to Wait,
    /// and other rooms get OutEquip.
    /// </summary>
    private void ProcExitMall()
    {
        MainCoroutine.mainCoroutine.StartCoroutine( ProcBefroeHideWind() );

        // 关闭房间
        if( null != CSceneBehaviour.Current )
        {
            RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if( null != roomScene )
            {
                if( RoomData.HasQuit )
                {
                    BackToWorldData BTWData = new BackToWorldData();
                    BTWData.m_strTips = RoomData.QuitTips();
                    RoomData.DestroyRoom();
                    SceneSwitchMgr.TrySwitch( new WorldSceneSwitch( UIFlag.ui_lobby , BTWData) );
                }
                else
                {
                    if( PreWndID == UIFlag.ui_room )
                    {
                        if( RoomData.RoomType == CreateRoomType.Fairy )
                        {
                            RoleRoomState roomState = RoleRoomState.Wait;
                            GameMsg_C2S_NewChangeRoleRoomState tempMsg = new GameMsg_C2S_NewChangeRoleRoomState()
                            {
                                m_nRoomType = (byte)RoomData.RoomType,
                            };
                            if( RoomData.IsHost )
                            {
                                roomState = RoleRoomState.Ready;
                            }
                            tempMsg.m_nRoleRoomState = (byte)roomState;

                            NetworkMgr.SendMsg( tempMsg );
                        }
                        else
                        {
                            NetworkMgr.SendMsg( new GameMsg_C2S_OutEquip()
                            {
                                m_nRoomType = (byte)RoomData.RoomType
                            } );
                        }
                    }
                }
            }
        }
    }

    private void OnClick_UseFilter()
    {
        // Sends "OnClick" to the filter menu's state machine, which opens or closes the filter
        // panel.
        m_FSMSubMenu.SendEvent( "OnClick" );
    }
        
    private void OnClick_UICart()
    {
        // Opens the cart with everything in MallCartData, in default mode. An empty cart opens
        // nothing.
        _ShowUI_MallCart( MallCartData.Data, CartControl.CartType.Default );
    }

    private void OnClick_ItemBag()
    {
        // A non-empty cart asks for confirmation before leaving for the item bag.
        if (MallCartData.Data.Count > 0)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindCart"), SwitchUIToItemBag, null);
        }
        else
        {
            SwitchUIToItemBag();
        }
    }

    private void SwitchUIToItemBag()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(EnterItemBag());
    }

    /// <summary>
    /// The revert finishes before the item bag opens, with this window passed as the previous
    /// window. The loading screen covers both steps, and because m_bHasRevert is now set, OnHideWnd
    /// skips its own revert.
    /// </summary>
    private IEnumerator EnterItemBag()
    {
        LoadingMgr.ShowLoading(true);
        IEnumerator itor = ProcBefroeHideWind();
        while (itor.MoveNext()) yield return null;
        itor = UIMgr.ShowUIAsync(UIFlag.ui_itembag, UIID, null, UIID);
        while (itor.MoveNext()) yield return null;
        LoadingMgr.ShowLoading(false);
    }

    /// <summary>
    /// 搜索方法
    /// </summary>
    private void OnClick_SearchGoods()
    {
        // The handler is set again on every open, so the search panel's results always reach
        // OnSearchName and OnSearchAttribute.
        if(m_SearchUI == null)
        {
            m_SearchUI = m_PrefabSearchUI.CreateItemPrefab<SearchUI>();
        }

        if(m_SearchUI != null)
        {
            m_SearchUI.gameObject.SetActive(true);
            m_SearchUI.SetHandler(this);
        }
    }

    /// <summary>
    /// 点击充值按钮：开启首充时未首充则打开首充界面，否则请求充值。
    /// </summary>
    private void OnClick_Charge()
    {
        // The grid is reset before any branch. Recharge needs both the system flag and the
        // settings check; with first recharge enabled, a player who has not paid yet sees the
        // first-recharge window instead.
        m_MallGoodsGrid.ResetGrid();

        if(SystemManager.SysMgr.m_RechargeOpen && SystemSetting.IsOpenCharge())
        {
            if(SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                PlayerBase newPlayer = CommonLogicData.MainPlayer;

                if(newPlayer != null)
                {
                    if(newPlayer.RoleAttr.HasFirstReCharge)
                    {
                        MainLogic.RequestRecharge();
                    }
                    else
                    {
                        UIMgr.ShowUISync(UIFlag.ui_firstrecharge, null);
                    }
                }
                else
                {
                    Debug.LogError("UIMallControl OnClick_Charge, NewPlayer can not be null.");
                }
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    /// <summary>
    /// 设置充值按钮
    /// </summary>
    private void SetRechargeBtn()
    {
        // The button's parent is hidden when the recharge switch or setting is off. The
        // first-recharge text is shown only when that offer is open, the player exists and has not
        // yet paid for the first time.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            m_RechargeBtnWord.cachedTransform.parent.gameObject.SetActive(true);

            PlayerBase newPlayer = CommonLogicData.MainPlayer;

            if (SystemManager.SysMgr.m_FirstRechargeOpen && newPlayer != null && !newPlayer.RoleAttr.HasFirstReCharge)
            {
                m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_FirstRecharge");
            }
            else
            {
                m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
            }
        }
        else
        {
            m_RechargeBtnWord.cachedTransform.parent.gameObject.SetActive(false);
        }
}

    private void OnGetFirstReChargeGift(GameMsgBase msg)
    {
        // After the first payment the button text goes back to the plain recharge label.
        m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
    }

    private void OnClick_RevertImage()
    {
        // Runs the restore on MainCoroutine.
        MainCoroutine.mainCoroutine.StartCoroutine( ProcWhileRestore() );
    }

    /// <summary>
    /// 重置玩家数据
    /// </summary>
    private IEnumerator ProcWhileRestore()
    {
        // Reverts only the model now on show, not both models. It then clears the selection,
        // refreshes the grid and resets the badge slots. TryOnHotCommend uses it as its first
        // step.
        LoadingMgr.ShowLoading( true );
        IEnumerator itor = Fitting.RevertCurrentPlayer(false);
        while( itor.MoveNext() ) yield return null;

        ClearData();

        m_MallGoodsGrid.RefreshList();
        //刷新界面放在最后比较好
        _InitData_Badge();
        LoadingMgr.ShowLoading( false );
    }

    /// <summary>
    /// 勋章，按钮开关
    /// </summary>
    private void OnClick_Badge( GameObject badgeObj )
    {
        // 需要特殊处理勋章
        MallBadgeGrid mallBadgeGrid = badgeObj.GetComponent<MallBadgeGrid>();
        // Removes the badge only when the clicked object has a MallBadgeGrid holding an item.
        // ProcUndress then decides by the item's kind.
        if( null != mallBadgeGrid && mallBadgeGrid.BadgeItem != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine( ProcUndress( mallBadgeGrid.BadgeItem ) );
        }
    }

    /// <summary>
    /// 响应男女切换
    /// </summary>
    private void OnClick_ChangeRoles()
    {
        // Switches to the other gender and always reopens on the All category.
        if( MallGenderFilter.GenderFilter == Sex_Type.Male )
        {
            ChangeRoleByGender( Sex_Type.Female, MallUICategory.All );
        }
        else
        {
            ChangeRoleByGender( Sex_Type.Male, MallUICategory.All );
        }
    }

    /// <summary>
    /// 按照性别值切换角色
    /// </summary>
    private void ChangeRoleByGender( Sex_Type sexType, MallUICategory category )
    {
        // The coroutine is started by name so that it can be stopped by name. With rapid clicks,
        // only the latest switch goes on running.
        MallChangeRoleParam param = new MallChangeRoleParam( sexType, category );

        StopCoroutine( "ChangeRoleModel" );
        StartCoroutine( "ChangeRoleModel", param );
    }

    /// <summary>
    /// 切换角色模型
    /// </summary>
    private IEnumerator ChangeRoleModel( object obj )
    {
        // Any argument that is not a MallChangeRoleParam makes this do nothing.
        MallChangeRoleParam param = obj as MallChangeRoleParam;
        if( null != param )
        {
            Sex_Type sexType = param.m_SexType;
            MallUICategory category = param.m_Category;

            // 加载维度切换
            IEnumerator itor = null;
            // The filter is set before any loading, so CurrentPlayer and the goods list already
            // follow the target gender while the model is being created.
            MallGenderFilter.GenderFilter = sexType;
            // The opposite-sex model is built only the first time it is needed. Its name and sex
            // are the reverse of the player's, and it takes the main player's skin colour when a
            // main player exists.
            if( sexType != m_sexyTypeSelf && null == m_playerOtherSex )
            {
                LoadingMgr.ShowLoading( true );

                BriefAttr brief = new BriefAttr();
                if( m_sexyTypeSelf != Sex_Type.Male )
                {
                    brief.m_strRoleName = "Boy";
                    brief.m_bIsBoy = true;
                }
                else
                {
                    brief.m_strRoleName = "Girl";
                    brief.m_bIsBoy = false;
                }

                PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
                if( gtMainPlayer != null )
                {
                    brief.m_nSkinColor = gtMainPlayer.RoleAttr.SkinColor;
                }

                // 创建异性的玩家，此时应该特殊处理一下！
                m_playerOtherSex = PlayerManager.CreateLogic( brief, false, null, null );
                itor = m_playerOtherSex.CreatePhysics( false, PhysicsType.None );
                while( itor.MoveNext() ) yield return null;

                Vector3 pos = m_playerOtherSex.cachedTransform.position;
                // Moves the model far away along x, so that it is seen only through its UI role
                // camera.
                pos.x = -10000;
                m_playerOtherSex.cachedTransform.position = pos;

                // 给异性角度一个穿着的衣服，性别不要换，因为还在商城
                while( !m_playerOtherSex.BodyCreated ) yield return null;

                // The loading screen is removed only after BodyCreated becomes true.
                LoadingMgr.ShowLoading( false );
            }

            // The gender icon's sprite is chosen by the gender now on show.
            m_iconGender.spriteName = ( sexType == Sex_Type.Male ) ? "sc_nv" : "sc_nan";

            // Only one UI role camera exists at a time: the hidden model's camera is destroyed
            // before _SetShowPlayer creates one for the model on show.
            if( sexType == m_sexyTypeSelf )
            {
                if( null != m_playerOtherSex )
                {
                    m_playerOtherSex.DestroyUIRoleCamera();
                }

                _SetShowPlayer( m_playerMain );
            }
            else
            {
                m_playerMain.DestroyUIRoleCamera();

                _SetShowPlayer( m_playerOtherSex );
                // Applies each cloth type's move animation from the current fitting to the
                // opposite-sex model, so that the shown outfit animates on it as well.
                if( null != m_playerOtherSex.RoleStyle )
                {
                    foreach( var item in m_MallFitting.CurrentFittingCloths.Keys )
                        m_playerOtherSex.RoleStyle.ChangeMoveAnimation( m_MallFitting.CurrentFittingCloths[ item ], item );
                }
            }

            #region 换装流程 先卸下，再换装，再加载商品
            // 卸下
            itor = ProcUndress_Vehicle();
            while( itor.MoveNext() ) yield return null;

            // 换装
            int tempBadgePos = Fitting.GetIdleBadgePos();
            List<uint> tempBadgeList = Fitting.CurrentFittingBadges;
            uint tempCurBadge = 0;
            // Refills the idle badge slot only when its position is valid: a nonzero badge ID is
            // looked up and shown, and an ID of 0 clears the slot.
            if( Fitting.IsValidBadgePos( tempBadgePos ) )
            {
                // Indexes the fitting's badge list with the same position used for the badge grid
                // array.
                tempCurBadge = tempBadgeList[ tempBadgePos ];
                if( tempCurBadge != 0 )
                {
                    CItemInfo tempItemInfo = ItemDataMgr.GetByID( tempCurBadge );
                    m_arrMallBadgeGrid[ tempBadgePos ].SetBadgeItem( tempItemInfo );
                }
                else
                {
                    m_arrMallBadgeGrid[ tempBadgePos ].InitBadgeGrid();
                }
            }

            // 加载商品
            ClearData();
            // Loads the category only if the goods are already loaded. If not, OnGetGoodsResult
            // later loads the All category.
            _LoadMallGoods( category );

            // The curtain follows the model now on show and must finish its preparation before the
            // switch counts as done.
            mPlayerCurtain.ChangePlayer( ( sexType == m_sexyTypeSelf ? m_playerMain : m_playerOtherSex ) );
            itor = mPlayerCurtain.PrepareCurtain();
            while( itor.MoveNext() ) yield return null;

            #endregion
        }
    }

    /// <summary>
    /// 处理商品操作
    /// 由购物车按钮调用，购物车只做一件事：就是加入购物车
    /// 由装备按钮调用，装备与否与购物车无关
    /// </summary>
    public void DressGoodsUnit( MallGoodsItem goodsUnit )
    {
        // A null unit is logged and ignored. A click made while another dress is still running is
        // dropped, so a second click during a slow load has no effect.
        if( null == goodsUnit )
        {
            // 我就不信！
            Debug.LogError( "Unbelievable! The clicked goods unit is null." );
            return;
        }

        if( m_bProcDressing )
        {
            return;
        }

        MainCoroutine.mainCoroutine.StartCoroutine( ProcDress( goodsUnit.ItemInfo ) );
    }

    private void OnDownPackageCallBk()
    {
        // Confirm callback of the download prompt in ProcDress.
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// 换装单个物品
    /// </summary>
    private IEnumerator ProcDress( CItemInfo itemInfo )
    {
        // Sets the busy flag and records the clicked item, then picks the first matching kind:
        // cloth, badge, wedding ring or vehicle. An item of any other kind only refreshes the
        // grid. On the New package type, a cloth not marked m_bIsNew opens a download prompt, but
        // dressing goes on without waiting for the answer.
        if( null != itemInfo && !m_bProcDressing )
        {
            m_bProcDressing = true;

            m_clickedGoods = itemInfo;

            if( itemInfo.IsCloth() )
            {
                //如果不是大包版本此时的资源还没下载
                if( CommonValue.s_PackageType == Package_Type.New && !m_clickedGoods.m_bIsNew )
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent( "UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize } ),
                                                OnDownPackageCallBk );
                }

                IEnumerator itor = ProcDress_Cloth( itemInfo );
                while( itor.MoveNext() ) yield return null;

            }
            else if( itemInfo.IsBadge() )
            {
                IEnumerator itor = ProcDress_Badge( itemInfo );
                while( itor.MoveNext() ) yield return null;
            }
            // 婚戒
            else if( itemInfo.IsWeddingRing() )
            {
                IEnumerator itor = ProcDress_WeddingRing(itemInfo);
                while(itor.MoveNext()) yield return null;
            }
            // 座驾
            else if( itemInfo.IsVehicle())
            {
                IEnumerator itor = ProcDress_Vehicle(itemInfo);
                while( itor.MoveNext() ) yield return null;
            }

            m_MallGoodsGrid.RefreshList();

            // Cleared only after the grid refresh, so DressGoodsUnit keeps ignoring clicks until
            // the whole dress is done.
            m_bProcDressing = false;
        }
    }

    /// <summary>
    /// 换装衣服物品
    /// </summary>
    private IEnumerator ProcDress_Cloth( CItemInfo itemInfo )
    {
        if( null != itemInfo)
        {
            // All cloth rules, such as which slot is replaced, are left to Fitting.TryOnCloth.
            IEnumerator itor = Fitting.TryOnCloth(itemInfo);
            while( itor.MoveNext() ) yield return null;
        }
    }

    /// <summary>
    /// 换装勋章物品
    /// </summary>
    private IEnumerator ProcDress_Badge(CItemInfo itemInfo)
    {
        if( null != itemInfo)
        {
            // The badge goes into the slot returned by GetIdleBadgePos. The grid records that
            // position and shows the item before the fitting tries it on by type ID.
            int badgePos = Fitting.GetIdleBadgePos();
            m_arrMallBadgeGrid[badgePos].BadgePos = badgePos;
            m_arrMallBadgeGrid[badgePos].SetBadgeItem(itemInfo);

            IEnumerator itor = Fitting.TryOnBadge(itemInfo.m_nType);
            while( itor.MoveNext() ) yield return null;
        }
    }

    /// <summary>
    /// 卸下操作
    /// </summary>
    public void UndressGoodsUnit( MallGoodsItem goodsUnit )
    {
        if( null != goodsUnit )
        {
            // Runs on MainCoroutine and, unlike dressing, has no busy check.
            MainCoroutine.mainCoroutine.StartCoroutine( ProcUndress( goodsUnit.ItemInfo ) );
        }
    }

    /// <summary>
    /// 卸下操作
    /// </summary>
    private IEnumerator ProcUndress( CItemInfo itemInfo )
    {
        // The selection is cleared even when the item is null.
        m_clickedGoods = null;
        if( null != itemInfo )
        {
            IEnumerator itor = ProcUndressWithoutRefresh(itemInfo);
            while( itor.MoveNext() ) yield return null;

            m_MallGoodsGrid.RefreshList();
        }
    }

    /// <summary>
    /// 卸下操作，不刷新界面版本
    /// </summary>
    private IEnumerator ProcUndressWithoutRefresh(CItemInfo itemInfo)
    {
        if( null == itemInfo )
        {
            yield break;
        }

        // Takes the item off by kind without refreshing the grid. For cloth on the opposite-sex
        // model, it applies the fitting's current wing move animation again whenever the fitting
        // still has a wing entry.
        uint usItemType = itemInfo.m_nType;
        if( itemInfo.IsCloth() )
        {
            IEnumerator itor = Fitting.TryOffCloth(itemInfo);
            while( itor.MoveNext() ) yield return null;

            if( MallGenderFilter.GenderFilter != m_sexyTypeSelf )
            {
                if( null != m_playerOtherSex )
                {
                    if( null != m_playerOtherSex.RoleStyle )
                    {
                        if( m_MallFitting.CurrentFittingCloths.ContainsKey( ItemCloth_Type.ItemCloth_Type_Wing ) )
                        {
                            uint tempItemID = m_MallFitting.CurrentFittingCloths[ ItemCloth_Type.ItemCloth_Type_Wing ];
                            m_playerOtherSex.RoleStyle.ChangeMoveAnimation( tempItemID, ItemCloth_Type.ItemCloth_Type_Wing );
                        }
                    }
                }
            }
        }
        else if( itemInfo.IsBadge() )
        {
            IEnumerator itor = ProcUndress_Badge( usItemType );
            while( itor.MoveNext() ) yield return null;
        }
        else if(itemInfo.IsWeddingRing())
        {
            // A wedding ring only clears badge slot 0 in the grid; the fitting is not called.
            int nBadgePos = 0;
            m_arrMallBadgeGrid[nBadgePos].InitBadgeGrid();
        }
        else if(itemInfo.IsVehicle())
        {
            IEnumerator itor = ProcUndress_Vehicle();
            while( itor.MoveNext() ) yield return null;
        }
    }

    /// <summary>
    /// 卸下勋章物品
    /// </summary>
    private IEnumerator ProcUndress_Badge( uint usItemType )
    {
        // Always clears badge slot 0 and takes off the fitting badge at position 0, whatever the
        // badge's type ID.
        int nBadgePos = 0;
        m_arrMallBadgeGrid[ nBadgePos ].InitBadgeGrid();
        IEnumerator itor = Fitting.TryOffBadge( nBadgePos );
        while( itor.MoveNext() ) yield return null;
    }

    /// <summary>
    /// 点击购物车按钮触发的函数
    /// </summary>
    public void BuyMallGoods( MallGoodsItem goodsUnit )
    {
        // Adds the type ID to the cart only if it is not there yet, so clicking again on the same
        // goods keeps one entry. The selection is cleared either way.
        m_clickedGoods = null;
        if( null != goodsUnit )
        {
            uint nTypeId =  goodsUnit.ItemInfo.m_nType;
            if(!MallCartData.ContainsKey( nTypeId ) )
            {
                MallCartData.Add( nTypeId );
            }
        }
    }

    /// <summary>
    /// 将物品添加进心愿单
    /// </summary>
    public void DesireMallGoods(MallGoodsItem goodsUnit)
    {
        m_clickedGoods = null;
        if(null != goodsUnit)
        {
            // Sends the goods' type ID and waits for the reply, which OnDesireResult shows as a
            // tips box.
            NetworkMgr.SendMsg( new GameMsg_C2S_MallDesire() { nTypeID = goodsUnit.GoodsData.m_nType } );
            MsgWaitMgr.StartWaiting( GameMsgType.MSG_S2C_MALL_DESIRERESULT );
        }
    }
    #region ## 刷新列表
    /// <summary>
    /// 全部
    /// </summary>
    private void OnActivateAll()
    {
        // Each OnActivate handler ties one tab to one MallUICategory. The coupon tab maps to Gold.
        _RefreshMallGoodsByUICategory( MallUICategory.All );
    }


    /// <summary>
    /// 勋章
    /// </summary>
    private void OnActivateBadge()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Badge );
    }

    /// <summary>
    /// 婚戒
    /// </summary>
    private void OnActivateBadgeRing()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.WeddingRing );
    }

    /// <summary>
    /// 衣服
    /// </summary>
    private void OnActivateClothes()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Cloth );
    }

    private void OnActivateCoat()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Coat );
    }

    /// <summary>
    /// 优惠券
    /// </summary>
    private void OnActivateCoupon()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Gold );
    }

    /// <summary>
    /// 头发
    /// </summary>
    private void OnActivateHair()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Hair );
    }

    /// <summary>
    /// 热卖
    /// </summary>
    private void OnActivateHot()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Hot );
    }

    /// <summary>
    /// 饰物
    /// </summary>
    private void OnActivateJewel()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Decs );
    }

    /// <summary>
    /// 新品
    /// </summary>
    private void OnActivateNew()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.New );
    }

    /// <summary>
    /// 其他
    /// </summary>
    private void OnActivateOther()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Other );
    }

    /// <summary>
    /// 道具
    /// </summary>
    private void OnActivateProp()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Prop );
    }

    /// <summary>
    /// 打折
    /// </summary>
    private void OnActivateRebate()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Rebate );
    }


    /// <summary>
    /// 鞋子
    /// </summary>
    private void OnActivateShoes()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Shoes );
    }

    /// <summary>
    /// 裤子
    /// </summary>
    private void OnActivateTrouser()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Pant );
    }

    /// <summary>
    /// 翅膀
    /// </summary>
    private void OnActivateWing()
    {
        _RefreshMallGoodsByUICategory( MallUICategory.Wing );
    }

    /// <summary>
    /// 珍品屋
    /// </summary>
    private void OnActivatePrecious()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Precious);
    }

    private void OnActivateTattoo()
    {
        _RefreshMallGoodsByUICategory(MallUICategory.Tattoo);
    }

    /// <summary>
    /// 按照装扮显示分类刷新界面
    /// </summary>
    private void _RefreshMallGoodsByUICategory( MallUICategory category )
    {
        //获取对应UI分类信息
        IMallUICategoryInfo tempMallUICategoryInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(category);
        // Looks up the category's label and goods types in the factory. An unknown category is
        // logged and the list stays as it is; otherwise the list is refreshed with the current
        // coin filter.
        if(tempMallUICategoryInfo != null)
        {
            _UpdateGoodsType( tempMallUICategoryInfo.CategoryName );
            _RefreshMallGoods( tempMallUICategoryInfo.GoodsTypes, mCurGoodsCoinType );
        }else
        {
            Debug.LogError("IMallUICategoryInfo in not in factory,the type is : "+category);
        }
    }

    /// <summary>
    /// 刷新列表数据
    /// </summary>
    private void OnActivateCoinAll( )
    {
        // The coin tabs only store the choice; the list changes on the next _RefreshMallGoods, for
        // example through OnClick_MenuBK.
        mCurGoodsCoinType = GoodsCoinCategory.ALL;
    }

    /// <summary>
    /// 刷新列表数据
    /// </summary>
    private void OnActivateCoinMB( )
    {
        mCurGoodsCoinType = GoodsCoinCategory.MB;
    }

    /// <summary>
    /// 刷新列表数据
    /// </summary>
    private void OnActivateCoinGold( )
    {
        mCurGoodsCoinType = GoodsCoinCategory.GlodCoin;
    }

    /// <summary>
    /// 响应购买菜单点击
    /// </summary>
    private void _RefreshMallGoods( GoodsType[] arrGoodsType, GoodsCoinCategory coinType )
    {
        // Always closes the sub menu, but reloads only when the type array or the coin filter
        // differs from the last one. For example, clicking Hair twice with ALL coins reloads once;
        // choosing MB and then MenuBK reloads again. Each reload also resets sorting to the
        // default.
        _HideSubMenu();

        if( !EqualGoodsType( mLastGoodsType, arrGoodsType ) || !mLastGoodsCoinType.Equals( coinType )  )
        {
            mLastGoodsType = arrGoodsType;
            mLastGoodsCoinType = coinType;

            mCurGoodsType = arrGoodsType;
            mCurGoodsCoinType = coinType;

            // 设置默认的价格沉浮态
            SortStateFitler.ResetDefault();
            _RefreshBtn_SortPrice();

            m_MallGoodsGrid.RefreshGoods_ByTypeArray( arrGoodsType, coinType );
        }
    }

    /// <summary>
    /// 判断两个List是否相同
    /// </summary>
    private bool EqualGoodsType( GoodsType[] oneType, GoodsType[] otherType )
    {
        // Two nulls are equal, and a null and a non-null are not. Arrays of different length are
        // never equal; otherwise every element of the first must appear in the second, in any
        // order, so [HAIR,SHOES] equals [SHOES,HAIR].
        if( null == oneType )
        {
            return ( null == otherType );
        }

        if( null == otherType )
        {
            return false;
        }

        if( oneType.Length != otherType.Length )
        {
            return false;
        }

        List<GoodsType> list = new List<GoodsType>( otherType );
        int nLength = oneType.Length;
        for( int i = 0; i < nLength; ++i )
        {
            if( !list.Contains( oneType[ i ] ) )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 刷新商城中的物品种类说明
    /// </summary>
    private void _UpdateGoodsType( string strText )
    {
        m_lblGoodsType.text = strText;
    }
   
    /// <summary>
    /// 当点击左侧物品、男女及类型切换菜单的时候刷新商品列表
    /// 实际上，OnActivateXXX与之重复使用OnClick_MenuBK()
    /// </summary>
    private void OnClick_MenuBK()
    {
        // Asks again with the current type array and coin filter. It reloads only when the coin
        // filter has changed since the last load.
        _RefreshMallGoods( mCurGoodsType, mCurGoodsCoinType );
    }

    /// <summary>
    /// 隐藏二级列表
    /// </summary>
    private void _HideSubMenu()
    {
        //如果主界面激活  则隐藏筛选界面
        if( m_goMenuUI.activeSelf)
        {
            // Sends "in" to the sub menu's state machine to close it.
            m_FSMSubMenu.SendEvent( "in" );
        }
    }

    #endregion

    #region ## 排序

    /// <summary>
    /// 显示排序菜单
    /// </summary>
    private void OnClick_ChangeSort()
    {
        // The click blocker's collider is turned on or off together with the sort menu, so it is
        // active only while the menu is shown.
        m_isSortChangeBtnGroupShow = !m_isSortChangeBtnGroupShow;
        if(m_isSortChangeBtnGroupShow == true)
        {
            m_FSMBtnChangeSort.SendEvent("OnClick_Show");
            m_BoxColliderSort.enabled = true;
        }
        else
        {
            m_FSMBtnChangeSort.SendEvent("OnClick_Hide");
            m_BoxColliderSort.enabled = false;
        }
    }

    private void OnClick_SortPriceUp()
    {
        // Each sort button sets its state and calls SortFitler, which closes the menu and reorders
        // or reloads.
        SortStateFitler.SortState = SortType.SortType_Price_UP;
        SortFitler();
    }

    private void OnClick_SortPriceDown()
    {
        SortStateFitler.SortState = SortType.SortType_Price_Down;
        SortFitler();
    }

    private void OnClick_SortFashionUp()
    {
        SortStateFitler.SortState = SortType.SortType_Fashion_UP;
        SortFitler();
    }

    private void OnClick_SortFashionDown()
    {
        SortStateFitler.SortState = SortType.SortType_Fashion_Down;
        SortFitler();
    }

    private void OnClick_SortNormal()
    {
        SortStateFitler.SortState = SortType.SortType_Begin;
        SortFitler();
    }


    /// <summary>
    /// 设置排序
    /// </summary>
    private void SortFitler()
    {
        // Closes the menu and updates the button. The default sort reloads the full list by type.
        // Other sorts reorder only when they differ from the cached MallGoodsData.CurSortType, so
        // choosing the same sort again does nothing.
        m_isSortChangeBtnGroupShow = false;
        m_FSMBtnChangeSort.SendEvent("OnClick_Hide");

        _RefreshBtn_SortPrice();
        // 缓存价格状态，若需要，后续的优化即可直接在此基础上排序
        if( SortStateFitler.SortState == SortType.SortType_Begin )
        {
            MallGoodsData.CurSortType = SortStateFitler.SortState;
            m_MallGoodsGrid.RefreshGoods_ByTypeArray( mCurGoodsType, mCurGoodsCoinType );
        }
        else
        {
            if( MallGoodsData.CurSortType != SortStateFitler.SortState )
            {
                MallGoodsData.CurSortType = SortStateFitler.SortState;
                m_MallGoodsGrid.RefreshGoods_BySortState();
            }
        }
    }

    /// <summary>
    /// 刷新价格菜单按钮的状态
    /// </summary>
    private void _RefreshBtn_SortPrice()
    {
        // Down sorts turn the arrow 180 degrees about z, and up sorts leave it at zero. The
        // default sort hides the arrow and moves the label's x from 3 to -1. An unknown state is
        // logged, and the label text and position stay as they were.
        bool bIsDefault = false;
        Vector3 vectorUpOrDown = Vector3.zero;
        Vector3 vectorSortTypeState = new Vector3(  3.0f, 0.0f, -3.0f );
        string strSortTypeTipsContent = null;
        switch( SortStateFitler.SortState )
        {
            case SortType.SortType_Price_Down:
                {
                    vectorUpOrDown = new Vector3( 0.0f, 0.0f, -180.0f );
                    strSortTypeTipsContent = "SortTypePrice";
                    break;
                }
            case SortType.SortType_Price_UP:
                {
                    vectorUpOrDown = Vector3.zero;
                    strSortTypeTipsContent = "SortTypePrice";

                    break;
                }
            case SortType.SortType_Fashion_Down:
                {
                    vectorUpOrDown = new Vector3( 0.0f, 0.0f, -180.0f );
                    strSortTypeTipsContent = "SortTypeFashion";
                    break;
                }
            case SortType.SortType_Fashion_UP:
                {
                    vectorUpOrDown = Vector3.zero;
                    strSortTypeTipsContent = "SortTypeFashion";
                    break;
                }
            case SortType.SortType_Begin:
                {
                    bIsDefault = true;

                    strSortTypeTipsContent = "SortTypeDefault";
                    vectorSortTypeState.x = -1f;
                    break;
                }
            default:
                {
                    Debug.LogError("UIMallControl _RefreshBtn_SortPrice Error SortState : " + SortStateFitler.SortState);
                    break;
                }
        }
        //不能在设置isDefault的时候，同时设置alpha的值，只能在case里进行
        //如果为智能排序，则隐藏相应图片
        m_arrowSortPrice.gameObject.SetActive( !bIsDefault );
        m_arrowSortPrice.cachedTransform.localEulerAngles = vectorUpOrDown;
        //设置提示类型
        if(strSortTypeTipsContent!=null)
        {
            m_txtSortName.text = SystemTips.GetTipsContent( strSortTypeTipsContent );
            m_txtSortName.cachedTransform.localPosition = vectorSortTypeState;
        }
    }
    #endregion

    #region 热门推荐
    private void OnClick_HotCommend()
    {
        // Reads the recommended outfit from the fitting and tries it on as a coroutine on
        // MainCoroutine.
        CHotCommend hotCommend = Fitting.GetHotCommendData();
        MainCoroutine.mainCoroutine.StartCoroutine(TryOnHotCommend(hotCommend));
    }

    private IEnumerator TryOnHotCommend( CHotCommend hotCommend )
    {
        // Needs both the data and a valid fitting. It first restores the model on show, then
        // dresses each listed goods in order through ProcDress; IDs missing from MallGoodsData are
        // skipped.
        if( null != hotCommend && Fitting.IsValid() )
        {
            LoadingMgr.ShowLoading( true );

            IEnumerator itorRevert = ProcWhileRestore();
            while(itorRevert.MoveNext()) yield return null;

            List<uint> listGoods = hotCommend.ListGoods;
            int	goodsCount = listGoods.Count;
            for( int i = 0; i < goodsCount; i++ )
            {
                MallGood mallGood = MallGoodsData.GetMallGoods( listGoods[ i ] );
                if( null != mallGood )
                {
                    IEnumerator itor = ProcDress( mallGood.m_ItemInfo );
                    while( itor.MoveNext() ) yield return null;
                }
            }

            LoadingMgr.ShowLoading( false );
        }
    }
    #endregion

    #region SharePhoto
    /// <summary>
    /// 保存分享信息
    /// </summary>
    private void OnStartPhotoCapture()
    {
        // Joins the fitting's nonzero cloth IDs with the separator, for example Hair 101, Wing 0
        // and Shoes 205 give "101|205" in dictionary order. The IDs are added only when the main
        // player's RoleItem is not null. The result goes into ShareData.ExData and the share panel
        // is shown.
        if(m_SharePhotoCtrl!=null)
        {
            PlayerItem item = CommonLogicData.MainPlayer.RoleItem;
            List<uint> tempList = new List<uint>();
            if(item!=null)
            {
                
                foreach(KeyValuePair<ItemCloth_Type, uint> kv in m_MallFitting.CurrentFittingCloths)
                {
                    if(kv.Value!=0)
                    {
                        tempList.Add(kv.Value);
                    }
                }
                   
            }
            StringBuilder clothSb = new StringBuilder();
            for(int i=0;i<tempList.Count;i++)
            {
                clothSb.Append(tempList[i]);
                if(i+1!=tempList.Count)
                {
                    clothSb.Append(m_SplitFlag);
                }
            }
            ShareData.ExData = clothSb.ToString();
            m_SharePhotoCtrl.gameObject.SetActive(true);
        }
    }

    private void OnEndPhotoCapture()
    {
        if(m_SharePhotoCtrl!=null)
        {
            // Hides the share panel that OnStartPhotoCapture showed.
            m_SharePhotoCtrl.gameObject.SetActive(false);
        }
    }

    #endregion


    private void OnCanSocialShareFirst(GameMsgBase msg)
    {
        // The share state may have changed, so capture is attached again; InitPhotoCaptureControl
        // detaches the old capture first.
        InitPhotoCaptureControl();
    }

    private void OnDesireResult(GameMsgBase msg)
    {
        if (msg == null)
            return;

        GameMsg_S2C_MallDesireResult desireResult = msg as GameMsg_S2C_MallDesireResult;

        if (desireResult != null)
        {
            // The server's return string is used as a tips key, and the matching text is shown in
            // an OK box.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(desireResult.strReturn));
        }
    }

    /// <summary>
    /// 换装婚戒物品
    /// </summary>
    private IEnumerator ProcDress_WeddingRing(CItemInfo itemInfo)
    {
        if( null != itemInfo )
        {
            // The ring goes into the idle badge slot, whose grid loads it as a coroutine. The
            // fitting itself is not called.
            int badgePos = Fitting.GetIdleBadgePos();
            m_arrMallBadgeGrid[badgePos].BadgePos = badgePos;

            IEnumerator itor = m_arrMallBadgeGrid[badgePos].SetWeddingRingItem(itemInfo);
            while(itor.MoveNext()) yield return null;
        }
    }
    
    /// <summary>
    /// 换装坐骑物品
    /// </summary>
    private IEnumerator ProcDress_Vehicle( CItemInfo itemInfo )
    {
        if( null != itemInfo )
        {
            // The vehicle goes into the idle badge slot for display, and the fitting then tries it
            // on by type ID.
            int badgePos = Fitting.GetIdleBadgePos();
            m_arrMallBadgeGrid[ badgePos ].BadgePos = badgePos;
            m_arrMallBadgeGrid[ badgePos ].SetBadgeItem( itemInfo );

            IEnumerator itor = Fitting.TryOnVehicle( itemInfo.m_nType );
            while( itor.MoveNext() ) yield return null;
        }
    }

    /// <summary>
    /// 卸下座驾物品
    /// </summary>
    private IEnumerator ProcUndress_Vehicle()
    {
        // Always clears badge slot 0 and takes the vehicle off the fitting. ChangeRoleModel calls
        // this on every gender switch, so any vehicle is removed whenever the shown model changes.
        int nBadgePos = 0;
        m_arrMallBadgeGrid[ nBadgePos ].InitBadgeGrid();
        IEnumerator itor = Fitting.TryOffVehicle();
        while( itor.MoveNext() ) yield return null;
    }

    /// <summary>
    /// 商城物品改变了，在门票等级变化是引起的
    /// </summary>
    public void OnMallGoodsChanged( GameMsgBase msg )
    {
        // The server sends goods info in parts, and this acts only on the part whose
        // m_CurrentIndex equals m_Total. With the cart window open it refreshes at once; otherwise
        // it waits for the player to confirm an OK box.
        GameMsg_S2C_AllMallGoodsInfo stcMessage = msg as GameMsg_S2C_AllMallGoodsInfo;
        if( null != stcMessage )
        {
            if( stcMessage.m_CurrentIndex == stcMessage.m_Total )
            {
                if( UIMgr.IsUIShowing( UIFlag.ui_mallcart ) )
                {
                    ProcRefreshMallGoods();
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox( SystemTips.GetTipsContent( "Goods_HotUpdate_Mall"), ProcRefreshMallGoods );
                }
            }
        }
    }

    /// <summary>
    /// 实际执行刷新商城物品的操作
    /// </summary>
    public void ProcRefreshMallGoods()
    {
        // 刷新购物车，如果出错则直接忽略，实质上是由于到期而剔除掉商城物品
        MallGood mallGood = null;
        // Cart keys are gathered into lists first and changed afterwards, because changing
        // MallCartData.Data inside the foreach would throw. Entries no longer sold are removed,
        // and those for which IsGoodsChanged returns false are removed and added again.
        List<uint> erasItem = new List<uint>();
        List<uint> refreshItem = new List<uint>();
        foreach( KeyValuePair<uint, MallGood> kvp in MallCartData.Data )
        {
            mallGood = MallGoodsData.GetMallGoods( kvp.Key );
            if( null == mallGood )
            {
                erasItem.Add( kvp.Key );
            }
            else
            {
                // 判断数据是否相同，不相同则直接刷新
                if( !mallGood.IsGoodsChanged( kvp.Value ) )
                {
                    refreshItem.Add(kvp.Key);
                }
            }
        }
        // 剔除商城中没有的物品
        int eraseLength = erasItem.Count;
        for(int i=0; i<eraseLength; i++)
        {
            MallCartData.Remove( erasItem[ i ] );
        }

        int refreshLength = refreshItem.Count;
        for( int i = 0; i < refreshLength; i++ )
        {
            uint refreshUint = refreshItem[ i ];
            MallCartData.Remove( refreshUint );
            MallCartData.Add( refreshUint );
        }
        
        // 刷新购物车，需要刷新衣服，不能出现显示更新或者已经换装的物品不变的情况
        List<uint> fittingItemList = Fitting.GetCurFittingList();
        if( fittingItemList != null )
        {
            // Fitted items no longer sold are taken off without a grid refresh, walking the list
            // backwards. The undress coroutines are only started here, so the list refresh below
            // can run before they finish.
            for( int i = fittingItemList.Count -1; i > -1; i-- )
            {
                mallGood = MallGoodsData.GetMallGoods( fittingItemList[ i ] );
                if( null == mallGood )
                {
                    MainCoroutine.mainCoroutine.StartCoroutine( ProcUndressWithoutRefresh( ItemDataMgr.GetByID( fittingItemList[ i ] ) ) );
                }
            }
        }

        // 刷新列表
        m_clickedGoods = null;
        // The selection is cleared and the sort button and list are refreshed with the current
        // type and coin filters. This reload runs even when nothing changed.
        _RefreshBtn_SortPrice();
        m_MallGoodsGrid.RefreshGoods_ByTypeArray(mCurGoodsType, mCurGoodsCoinType);
    }

    /// <summary>
    /// 显示新手引导提示
    /// </summary>
    private void ShowNewGuideTips()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
        {
            // Shows the guide text only while the guide step is GuideMall.
            TipsBoxMgr.ShowOKTipsBox(NewGuideData.m_GuideTips);
        }
    }

    /// <summary>
    /// 显示新手引导箭头
    /// </summary>
    public void ShowNewGuideArrow(Transform dock, Transform dockTL, Transform dockBR, GuideArrowDir dir)
    {
        // In blocking guide mode the arrow is attached with the main camera and the top-left and
        // bottom-right bounds; otherwise only the dock and direction are used.
        if (NewGuideData.m_GuideBlocking)
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dock, dir, m_MainCamera, dockTL, dockBR);
        }
        else
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(dock, dir);
        }
    }

    /// <summary>
    /// 显示箭头指引关闭商城按钮
    /// </summary>
    private void ShowNewGuideArrow()
    {
        // The close arrow appears only at guide quest state 4, during the GuideMall step, and
        // after ShowNewGuideArrow_Close has set m_bGuideCloseMall.
        if (NewGuideData.m_GuideQuestState == 4 && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall && m_bGuideCloseMall)
        {
            if (NewGuideData.m_GuideBlocking)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.GuideArrowDir_Right, m_MainCamera, m_NewGuideCloseTL, m_NewGuideCloseBR);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.GuideArrowDir_Right);
            }
        }
    }

    /// <summary>
    /// 显示箭头，指引关闭商城
    /// </summary>
    private void ShowNewGuideArrow_Close()
    {      
        if ((NewGuideData.m_GuideQuestState == 4 && m_bInGuide) && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
        {
            // Only sets the flag; the arrow itself is attached by ShowNewGuideArrow.
            m_bGuideCloseMall = true;
        }
    }

    /// <summary>
    /// Update calls this on every frame while the cart is not empty. m_bShowCartGuide limits the
    /// arrow to one attach until a successful purchase clears the flag.
    /// </summary>
    private void ShowNewGuideArrow_Cart()
    {
        //箭头是否只针对第一次点击显示
        if (m_bInGuide && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall && !m_bShowCartGuide)
        {
            if (NewGuideData.m_GuideBlocking)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCartDock, GuideArrowDir.GuideArrowDir_Right, m_MainCamera, m_NewGuideCartTL, m_NewGuideCartBR);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCartDock, GuideArrowDir.GuideArrowDir_Right);
            }
            m_bShowCartGuide = true; 
        }
    }

    /// <summary>
    /// 隐藏新手引导箭头
    /// </summary>
    private void HideNewGuideArrow()
    {
        if (m_bInGuide && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
        {
            // Detaches the arrow only while the mall guide is active.
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    private void RequestExperienceCard()
    {
        // Counts the guide as finished unless a main player exists and the step is GuideMall. In
        // that case the player's ExpericeCard guide state decides whether the card is requested.
        bool bHasFinishGuide = true;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
            bHasFinishGuide = mainPlayer.RoleAttr.HasFinishGuide(GuideType.ExpericeCard);

        if (!bHasFinishGuide)
        {
            GameMsg_C2S_ReceiveGuideExperienceCard msg = new GameMsg_C2S_ReceiveGuideExperienceCard();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting( GameMsgType.MSG_S2C_ReceiveGuideExperienceCard);
        }
    }

    /// <summary>
    /// 领取商城试穿卡
    /// </summary>
    private void OnReceiveGuideExperienceCard(GameMsgBase msg)
    {
        // Result 0 shows the guide tips. Any other result sets the close-arrow flag and shows the
        // close arrow directly.
        GameMsg_S2C_ReceiveGuideExperienceCard receviceMessage = msg as GameMsg_S2C_ReceiveGuideExperienceCard;
        if (null != receviceMessage)
        {
            if (receviceMessage.m_Res == 0)
            {
                ShowNewGuideTips();
            }
            else
            {
                //If switch off guide function, attached the arrow to ui directly.
                ShowNewGuideArrow_Close();
                ShowNewGuideArrow();
            }
        }
    }

    private void OnClickLibrary()
    {
        // Sends the "tujian_mall" analytics event, then opens the handbook with this window as the
        // previous one.
        GlobalFunc.SendUmengEventName("tujian_mall");
        UIMgr.ShowUISync(UIFlag.ui_handbook, UIID, null);
    }

}
