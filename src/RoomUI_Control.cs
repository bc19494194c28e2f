/*
 * Drives the in-room screen for normal, Fairy and Lantern rooms. It mirrors RoomData into the
 * widgets and into the 3D RoomScene, turns player clicks into requests sent through NetworkMgr,
 * and reacts to the server replies it registers with NetObserver in Awake. A request method only
 * sends a message. The matching success or failure handler then reads RoomData again and redraws,
 * or shows the error key from the reply as a tips box. OnShowWnd builds the child prefabs and runs
 * _InitWnd, OnRefreshWnd reruns _InitWnd after removing its listeners, and OnHideWnd releases the
 * docks, progress bars and listeners. RoomData.RoomType decides which widgets, message variants
 * and checks apply throughout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.SystemSetting;

public class RoomUI_Control : UIMenuWnd
{
    [SerializeField]
    private RoomUI_RoomInfomation m_RoomInfo;
    [SerializeField]
    private RoomUI_StageInfomation m_StageInfo;
    [SerializeField]
    private RoomUI_StartAreaControl m_StartArea;
    [SerializeField]
    private RoomUI_RoomInfomationSet m_RoomInfoSet;
    [SerializeField]
    private RoomUI_Invite m_Invite;
    [SerializeField]
    private RoomUI_PlayerAction m_ActUI;
    [SerializeField]
    private RoomUI_TeamSelect m_TeamSelectUI;
    [SerializeField]
    private Camera m_MainCamera;
    /// <summary>
    /// OnStartPhotoCallback turns these UI cameras off while a photo is taken, and
    /// OnEndPhotoCallback turns them back on, so every entry must be non-null.
    /// </summary>
    [SerializeField]
    private Camera[] m_UICameras;
    [SerializeField]
    private Transform m_MediaPlayerDock;
    [SerializeField]
    private Transform m_NewGuideStartDock;
    /// <summary>
    /// Each TL/BR pair is passed to AttachGuideArrow together with m_MainCamera and its dock, but
    /// only while NewGuideData.m_GuideBlocking is set. Otherwise the dock alone is passed.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideStartTL;
    [SerializeField]
    private Transform m_NewGuideStartBR;
    [SerializeField]
    private Transform m_NewGuideMusicDock;
    [SerializeField]
    private Transform m_NewGuideMusicTL;
    [SerializeField]
    private Transform m_NewGuideMusicBR;
    [SerializeField]
    private Transform m_NewGuideMallDock;
    [SerializeField]
    private Transform m_NewGuideMallTL;
    [SerializeField]
    private Transform m_NewGuideMallBR;
    /// <summary>
    /// Dock for the upward arrow that the host sees during the GuideMagicArray guide step.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideClose;
    /// <summary>
    /// In non-Fairy rooms the message box and the photo panel are attached to these two docks.
    /// Their positions also seed the menu FSM's down and up vectors in SetMenuFSMVar.
    /// </summary>
    [SerializeField]
    private Transform m_MsgBoxDock;
    [SerializeField]
    private Transform m_PhotoCaptureDock;
    [SerializeField]
    private AudioClip m_audioVIPEnterRoom;

    /// <summary>
    /// The fly and vehicle controls come in pairs. _InitWnd picks the Fairy pair in Fairy rooms and
    /// the plain pair otherwise, and skips whichever one is null.
    /// </summary>
    [SerializeField]
    private Glob_FlyStateControl m_FlyStateCtrl;
    [SerializeField]
    private Glob_FlyStateControl m_FairyFlyStateCtrl;
    [SerializeField]
    private Vehicle_StateControl m_VehicleControl;
    [SerializeField]
    private Vehicle_StateControl m_FairyVehicleControl;

    /// <summary>
    /// Template that OnPrepareRoom clones once per occupied seat. The clones, not this object, are
    /// tracked in m_PlayerDownLoadProgressMap.
    /// </summary>
    [SerializeField]
    private UI_ProgressBar m_preDownLoadProgress;
    /// <summary>
    /// Maps a role ID to the download bar floating over that player. OnPrepareRoom fills it,
    /// OnPlayerDownLoadProgress updates it, and DestoryAllPlayerDownLoadProgressBar empties it.
    /// Dictionary.Add throws on a repeated key, so the map has to be empty before a new prepare
    /// fills it.
    /// </summary>
    private Dictionary<UInt32, UI_ProgressBar> m_PlayerDownLoadProgressMap = new Dictionary<UInt32, UI_ProgressBar>();

    // 点击菜单按钮之后运行FSM
    // FSM 的变量需要Menu脚本来设置
    [SerializeField]
    private PlayMakerFSM m_MenuFSM;
    /// <summary>
    /// The m_FSMVar* strings are names of variables in m_MenuFSM, looked up by SetMenuFSMVar and
    /// EnableRoomBtn. When a lookup gives null, the code treats the name as misconfigured and only
    /// logs an error.
    /// </summary>
    [SerializeField]
    private string m_FSMVarCarema;
    [SerializeField]
    private string m_FSMVarCaremaDown;
    [SerializeField]
    private string m_FSMVarCaremaUp;
    /// <summary>
    /// Height added to the scene camera's local position to build the FSM's camera-up vector. For
    /// example, 2 turns (0, 1, -10) into (0, 3, -10).
    /// </summary>
    [SerializeField]
    private float m_CarameUpOffsetY;
    [SerializeField]
    private string m_FSMVarMsgBox;
    [SerializeField]
    private string m_FSMVarMsgBoxDown;
    [SerializeField]
    private string m_FSMVarMsgBoxUp;
    [SerializeField]
    private string m_FSMVarShare;
    [SerializeField]
    private string m_FSMVarShareDown;
    [SerializeField]
    private string m_FSMVarShareUp;
    /// <summary>
    /// Offset toward the raised menu position. SetMenuFSMVar divides it by each dock's local scale
    /// before adding it to that dock's local position.
    /// </summary>
    [SerializeField]
    private Vector3 m_MenuOffsetUp = Vector3.zero;
    /// <summary>
    /// Bool variable in the menu FSM that EnableRoomBtn writes, so the FSM follows the enabled
    /// state of the room buttons.
    /// </summary>
    [SerializeField]
    private string m_FSMVarEnableMenu;
    [SerializeField]
    private UIImageButton m_BtnRoomMenu;
    [SerializeField]
    private UIImageButton m_BtnMusicChange;
    [SerializeField]
    private UIImageButton m_BtnWatch;
    [SerializeField]
    private UIImageButton m_BtnJoin;
    [SerializeField]
    private UIImageButton m_BtnInvite;
    [SerializeField]
    private UIImageButton m_BtnStart;
    [SerializeField]
    private UIImageButton m_BtnReady;
    /// <summary>
    /// Badge on the room menu button. RefreshMenuNew shows it when there are new message box items
    /// or star show tips.
    /// </summary>
    [SerializeField]
    private UISprite m_SprMenuNew;
    [SerializeField]
    private RoomGuide m_RoomGuide;
    /// <summary>
    /// In Fairy rooms Awake activates every object in m_GoFairyShows and deactivates every object
    /// in m_GoFairyHides; in other rooms it does the reverse.
    /// </summary>
    [SerializeField]
    private GameObject[] m_GoFairyShows;
    [SerializeField]
    private GameObject[] m_GoFairyHides;
    [SerializeField]
    private FairyRoomInfo m_FairyRoomInfo;
    [SerializeField]
    private Transform m_FairyMsgBoxDock;
    [SerializeField]
    private Transform m_FairyPhotoCaptureDock;
    [SerializeField]
    private DanceGroupFairyGuide m_FairyGuide;
    /// <summary>
    /// At most one of these two switch buttons is visible, and only for the host; see SetSwitchBtn.
    /// </summary>
    [SerializeField]
    private GameObject m_BtnSwitch;
    [SerializeField]
    private GameObject m_BtnSwitchToLantern;
    [SerializeField]
    private LanternRoom_WndControl m_LanternRoom;

    /// <summary>
    /// CreatePrefab instantiates from these three holders. The vit control is made only in Lantern
    /// rooms, so m_LanternVit stays null in other rooms.
    /// </summary>
    [SerializeField]
    private CreatePrefab m_PersonBoardControl;

    [SerializeField]
    private CreatePrefab m_PrefabHSCtrl;
    [SerializeField]
    private CreatePrefab m_PrefabVit;
    [SerializeField]
    private GameObject m_GoStarShow;
    [SerializeField]
    private GameObject m_GoStarShowTips;

    /// <summary>
    /// Set by EnableRoomBtn. OnClickSetBtn refuses to open song choice while it is false, which is
    /// the state OnPrepareRoom leaves behind.
    /// </summary>
    bool m_isEnableRoomBtn = false;
    /// <summary>
    /// True while the message box reports unread items. RefreshMenuNew combines it with
    /// StarShowData.HasTips to drive the menu badge.
    /// </summary>
    bool m_HasMsgBox = false;
    ChatUI_HSCtrl chatUI_HSCtrl;
    LanternVitControl m_LanternVit;
    PersonalBoard_MainControl m_PersonBoardCtrl;

    AudioSource m_audioSourceRoom;

    /// <summary>
    /// Set by any drag over a player hotspot and cleared at the end of every click, so a drag that
    /// ends in a click is not taken as a seat selection.
    /// </summary>
    private bool mOnDragPlayer = false;

    /// <summary>
    /// The live room screen. Awake stores it and OnDestroy resets it to null, so roomcontrol
    /// returns null when no room screen exists.
    /// </summary>
    private static RoomUI_Control s_RoomControl = null;

    // FSM 的变量是否已经初始化过
    private bool m_InitMenuFSMVar = false;
    /// <summary>
    /// Identifies this window to UIMgr. ClickMallBtn and OnClickStarShow pass it on as the calling
    /// window.
    /// </summary>
    public override UIFlag UIID
    {
        get { return UIFlag.ui_room; }
    }

    // 禁止点击房间的按钮
    private void EnableRoomBtn(bool isEnable)
    {
        // The flag is stored first so that OnClickSetBtn sees the same state the buttons show. The
        // music-change button also needs the local player to be host, so a non-host keeps it
        // disabled even when isEnable is true.
        m_isEnableRoomBtn = isEnable;
        m_BtnRoomMenu.isEnabled = isEnable;
        m_BtnWatch.isEnabled = isEnable;
        m_BtnJoin.isEnabled = isEnable;
        m_BtnStart.isEnabled = isEnable;
        m_BtnReady.isEnabled = isEnable;
        m_BtnInvite.isEnabled = isEnable;
        m_BtnMusicChange.isEnabled = isEnable && RoomData.IsHost;
        // Pushes the same flag into the menu FSM. If the variable is not found, only an error is
        // logged; the buttons above are already updated.
        FsmBool fsm = m_MenuFSM.FsmVariables.GetFsmBool(m_FSMVarEnableMenu);
        if (fsm != null)
        {
            fsm.Value = isEnable;
        }
        else
        {
            Debug.LogError("RoomUI_Control EnableRoomBtn , Bool " + m_FSMVarEnableMenu + "   can not be null");
        }
    }
    // 房间界面控制
    public static RoomUI_Control roomcontrol
    {
        get
        {
            return s_RoomControl;
        }
    }

    protected override void Awake()
    {
        // From here until OnDestroy, roomcontrol returns this instance.
        base.Awake();

        s_RoomControl = this;

        // The room type is read once per instance here. The fairy show and hide objects are not
        // updated again in this method's lifetime.
        bool isFairy = RoomData.RoomType == CreateRoomType.Fairy;

        for (int i = 0; i < m_GoFairyShows.Length; i++)
        {
            m_GoFairyShows[i].SetActive(isFairy);
        }
        for (int i = 0; i < m_GoFairyHides.Length; i++)
        {
            m_GoFairyHides[i].SetActive(!isFairy);
        }

        // AudioSource added to this object and used only by PlayVIPSound for one-shot enter
        // sounds.
        m_audioSourceRoom = gameObject.AddComponent<AudioSource>();

        // Each server reply type is bound to one handler. Most handlers cast the message with "as"
        // and do nothing when it is of another type. Several handlers never read the message and
        // only redraw from RoomData.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitRoomFail, OnQuitRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartRoomFail, OnStartRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterPlayer, OnPlayerEnterRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitPlayer, OnPlayerQuitRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomInfoSuc, OnChangeRoomInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomInfoFail, OnChangeRoomInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeStageInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoFail, OnChangeStageInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, OnChangePlayerTypeSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomTypeFail, OnChangePlayerTypeFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, OnChangePlayerStateSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateFail, OnChangePlayerStateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, OnChangeRoomPosStateSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomPosStateFail, OnChangeRoomPosStateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInviteeListSuc, OnGetInviteListSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInviteeListFail, OnGetInviteListFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvitePlayerSuc, OnInvitePlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvitePlayerFail, OnInvitePlayerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PromoteRoomHostSuc, OnSetHostSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PromoteRoomHostFail, OnSetHostFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc, OnSwitchRoomTeamModeSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchRoomTeamModeFail, OnSwitchRoomTeamModeFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_JoinRoomTeamSuc, OnJoinRoomTeamSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_JoinRoomTeamFail, OnJoinRoomTeamFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo, OnUpdateRoleRoomTeamInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo, OnUpdateWholeRoomTeamInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickPlayerFail, OnKickPlayerFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomColor, OnChangeRoomColor);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PrepareRoom, OnPrepareRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PlayerDownloading, OnPlayerDownLoadProgress);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify, OnFairyCurScoreNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandStateNotify, OnFairlyLandStateNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO, OnFairyLevelInfo);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToOtherRoomResult, OnSwitchToOtherRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToNormalRoomResult, OnSwitchToLanternRoom);

        // Every non-null click target exposed by the RoomScene gets OnPlayerClick and
        // OnDragPlayer. OnDestroy removes the same pair from whatever targets GetRoomScene returns
        // at that time.
        RoomScene roomScene = GetRoomScene();
        if (roomScene != null)
        {
            GameObject[] PlayerLis = roomScene.GetEventListeners();
            if (PlayerLis != null)
            {
                for (int i = 0; i < PlayerLis.Length; i++)
                {
                    if (PlayerLis[i] != null)
                    {
                        UIEventListener.Get(PlayerLis[i]).onClick += OnPlayerClick;
                        UIEventListener.Get(PlayerLis[i]).onDrag += OnDragPlayer;
                    }
                }
            }
        }
        // Whether the star show entry is visible depends on a function switch and is decided once
        // per instance. The tip listener, by contrast, is re-registered by _InitWnd on each show.
        InitStarShow();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        s_RoomControl = null;
        RoomScene roomScene = GetRoomScene();
        if (roomScene != null)
        {
            GameObject[] PlayerLis = roomScene.GetEventListeners();
            if (PlayerLis != null)
            {
                for (int i = 0; i < PlayerLis.Length; i++)
                {
                    if (PlayerLis[i] != null)
                    {
                        UIEventListener.Get(PlayerLis[i]).onClick -= OnPlayerClick;
                        UIEventListener.Get(PlayerLis[i]).onDrag -= OnDragPlayer;
                    }
                }
            }
        }
    }
    void CreatePrefab()
    {
        // Runs on every show before _InitWnd, which initialises chatUI_HSCtrl. m_PersonBoardCtrl
        // is also used by the photo callbacks. The board is told which window owns it only when
        // its creation returned a control.
        m_PersonBoardCtrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
        if (m_PersonBoardCtrl != null)
        {
            m_PersonBoardCtrl.SetBelongUI(this);
        }
        chatUI_HSCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
      
        if (RoomData.RoomType==CreateRoomType.Lantern)
        {
            m_LanternVit = m_PrefabVit.CreateItemPrefab<LanternVitControl>();
        }
    }
    public override void OnShowWnd(WndData wndData)
    {
        // Order matters here. The child prefabs exist before _InitWnd initialises the chat window,
        // and base.OnShowWnd runs only after the room state has been drawn.
        CreatePrefab();
        _InitWnd();

        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        // _InitWnd adds these again.
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_MusicChoose", ShowNewGuideArrow);
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
        _InitWnd();

        base.OnRefreshWnd();
    }

    void _InitWnd()
    {
        // Listeners are added on each show and each refresh; OnHideWnd removes them, and
        // OnRefreshWnd before adding them again.
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
		Messenger.AddListener("NewGuide_ShowGuideArrow_MusicChoose", ShowNewGuideArrow);
        // This is paired with UnRegistOnChangeTips in OnHideWnd and OnRefreshWnd.
        StarShowData.RegistOnChangeTips(ShowStarShowTips);

        // The room settings, invitation and per-player action panels start hidden on each init.
        // They open only in response to later clicks or server replies.
        m_RoomInfoSet.gameObject.SetActive(false);
        m_Invite.gameObject.SetActive(false);
        m_ActUI.gameObject.SetActive(false);

        // chatUI_HSCtrl comes from CreatePrefab, and ShowScreenChatWindow skips Init when that
        // creation returned null.
        ShowScreenChatWindow();

        // 没有房间ID，证明是创建房间
        if (RoomData.RoomID > 0)
        {
            // Lantern rooms draw their own panel and only need the seat states here. Other rooms
            // fill the info widgets through ShowRoom, which also calls SetRoomPosState.
            if (RoomData.RoomType == CreateRoomType.Lantern)
            {
                m_LanternRoom.ShowLanternRoom(true);
                SetRoomPosState();
            }
            else
            {
                m_LanternRoom.ShowLanternRoom(false);
                ShowRoom();
            }
        }
        // Runs for both created and joined rooms, drawing the four dancer seats from whatever
        // RoomData holds at this point.
        InitPlayerState();
        MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);

        // Fairy rooms attach the message box and the photo panel to their own docks, using those
        // docks' scales. Both paths hand the same start and end callbacks to PhotoCaptureControl.
        bool isFairy = RoomData.RoomType == CreateRoomType.Fairy;

        if (isFairy)
        {
            ShowFairyGuide();
            MsgBoxUI_BoxCtrl.AttachMsgBox(m_FairyMsgBoxDock, m_FairyMsgBoxDock.localScale);
            PhotoCaptureControl.AttachPhotoCapture(m_FairyPhotoCaptureDock, m_FairyPhotoCaptureDock.localScale,
                false, OnStartPhotoCallback, OnEndPhotoCallback);
        }
        else
        {
            MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock, m_MsgBoxDock.localScale);
            PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, m_PhotoCaptureDock.localScale,
                false, OnStartPhotoCallback, OnEndPhotoCallback);
        }

        // The zone-entry message is sent on every show and every refresh, after the docks are
        // attached.
        EnterZone();

        // Picks the fly and vehicle control pair for this room type. The vehicle control is
        // activated and checked only while the Vehicle function switch is on; otherwise it is
        // hidden, even if it was visible before.
        Vehicle_StateControl vehicleCtrl = null;
        Glob_FlyStateControl flyCtrl = null;
        if (isFairy)
        {
            vehicleCtrl = m_FairyVehicleControl;
            flyCtrl = m_FairyFlyStateCtrl;
        }
        else
        {
            vehicleCtrl = m_VehicleControl;
            flyCtrl = m_FlyStateCtrl;
        }
        if (flyCtrl != null)
        {
            flyCtrl.AttachFlyState();
        }
        if (vehicleCtrl != null)
        {
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
            {
                vehicleCtrl.gameObject.SetActive(true);
                vehicleCtrl.CheckVehicleState();
            }
            else
            {
                vehicleCtrl.gameObject.SetActive(false);
            }
        }

        // Resets the drag flag so that a drag left unfinished before a refresh cannot swallow the
        // next click.
        mOnDragPlayer = false;

        // The FSM variables are filled on the first init only, so the camera and dock positions
        // captured then are not refreshed on later shows. This runs after AttachMsgBox and
        // AttachPhotoCapture above, whose panels SetMenuFSMVar reads.
        if (m_InitMenuFSMVar == false)
        {
            SetMenuFSMVar();
            m_InitMenuFSMVar = true;
        }
        // The room guide is skipped in Fairy rooms, which use the fairy guide shown earlier in
        // this method.
        if (m_RoomGuide != null && NeedShowGuide() && !isFairy)
        {
            m_RoomGuide.StartGuide();
        }

       
        // 换装盒活动入口
        SetSwitchBtn();
        // If a menu tween is cut off without EndTweenMenu, mInTweenMenu stays true, so each init
        // clears it.
        mInTweenMenu = false;

        // Lantern rooms rerun the resource package check on every init. CheckCanStart also refuses
        // to start while this check returns true.
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            m_LanternRoom.CheckPackageRes();
        }
    }
    void OnStartPhotoCallback()
    {
        // Hides the scrolling chat, every UI camera and the personal board's camera while
        // PhotoCaptureControl takes its picture. OnEndPhotoCallback restores the same three things
        // in the same way.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        for (int i = 0, imax = m_UICameras.Length; i < imax; ++i)
        {
            m_UICameras[i].enabled = false;
        }
        m_PersonBoardCtrl.SetCamera(false);
    }
    void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        for (int i = 0, imax = m_UICameras.Length; i < imax; ++i)
        {
            m_UICameras[i].enabled = true;
        }
        m_PersonBoardCtrl.SetCamera(true);
    }

    void ShowFairyGuide()
    {
        m_FairyGuide.ShowGuide();
    }

    public override void OnHideWnd()
    {
        // Undoes _InitWnd. It releases the background for the current room colour, destroys the
        // download bars, detaches the media, message box, photo and bubble docks, hides the
        // new-player arrow, and removes the three listeners so that the next show adds them only
        // once.
        m_LanternRoom.ClearLanternRoom();
        m_RoomInfo.ReleaseBackground(RoomData.RoomColor);
        DestoryAllPlayerDownLoadProgressBar();
        MediaPlayerMgr.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        PhotoCaptureControl.DettachPhotoCapture();
        PrideLor.Client.Logic.Prefab.DynamicPrefabMgr.Instance.BubbleTips.Detach();
        HideNewGuideArrow();
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_MusicChoose", ShowNewGuideArrow);
        base.OnHideWnd();
    }

    public void OnNoticeMsgBox(int nCount)
    {
        // Any positive count lights the badge. Zero or a negative count clears the message part,
        // but pending star show tips alone still keep the badge lit.
        m_HasMsgBox = nCount > 0;
        RefreshMenuNew();
    }

    void RefreshMenuNew()
    {
        if (m_SprMenuNew != null)
        {
            m_SprMenuNew.gameObject.SetActive(m_HasMsgBox || StarShowData.HasTips);
        }
    }

    #region 菜单 FSM 相关的方法
    void SetMenuFSMVar()
    {
        // Gives the menu FSM the scene camera plus two positions to move it between: its current
        // local position as "down" and the same point raised by m_CarameUpOffsetY as "up". Without
        // a scene camera none of the three camera variables is set, and only an error is logged.
        Camera cam = CommonLogicData.CurrentSceneCamera;
        if (cam != null)
        {
            FsmGameObject fsmCam = m_MenuFSM.FsmVariables.GetFsmGameObject(m_FSMVarCarema);
            if (fsmCam != null)
            {
                fsmCam.Value = cam.gameObject;
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.goCamera can not be null");
            }
            FsmVector3 fsmCamDown = m_MenuFSM.FsmVariables.GetFsmVector3(m_FSMVarCaremaDown);
            if (fsmCamDown != null)
            {
                fsmCamDown.Value = cam.transform.localPosition;
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.posCameraDown can not be null");
            }
            FsmVector3 fsmCamUp = m_MenuFSM.FsmVariables.GetFsmVector3(m_FSMVarCaremaUp);
            if (fsmCamUp != null)
            {
                fsmCamUp.Value = cam.transform.localPosition + m_CarameUpOffsetY * Vector3.up;
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.posCameraUp can not be null");
            }
        }
        else
        {
            Debug.LogError("RoomUI_Control.SetMenuFSMVar.cam can not be null");
        }
        // The message box panel gets the same kind of setup. Its "down" value is the dock's
        // current world position, and its "up" value is computed below.
        Transform transMsgBox = MsgBoxUI_BoxCtrl.BoxPanelParent;
        if (transMsgBox != null)
        {
            FsmGameObject fsmMsgBox = m_MenuFSM.FsmVariables.GetFsmGameObject(m_FSMVarMsgBox);
            if (fsmMsgBox != null)
            {
                fsmMsgBox.Value = transMsgBox.gameObject;
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.goMsgBox can not be null");
            }

            // 记录初始位置，关闭时要 收回盒子
            FsmVector3 fsmMsgBoxDown = m_MenuFSM.FsmVariables.GetFsmVector3(m_FSMVarMsgBoxDown);
            if (fsmMsgBoxDown != null)
            {
                fsmMsgBoxDown.Value = m_MsgBoxDock.position;
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.posMsgBoxDown can not be null");
            }

            // 记录目标位置，打开时要 伸出盒子
            FsmVector3 fsmMsgBoxUp = m_MenuFSM.FsmVariables.GetFsmVector3(m_FSMVarMsgBoxUp);
            if (fsmMsgBoxUp != null)
            {
                // The offset is divided by the dock's scale before use. For example, offset (0,
                // 100, 0) with dock scale (0.5, 0.5, 1) gives (0, 200, 0). That is added to the
                // dock's local position, and the parent's TransformPoint then moves the sum into
                // world space.
                Vector3 tmpOffset = m_MenuOffsetUp;
                tmpOffset.x = tmpOffset.x / m_MsgBoxDock.localScale.x;
                tmpOffset.y = tmpOffset.y / m_MsgBoxDock.localScale.y;
                tmpOffset.z = tmpOffset.z / m_MsgBoxDock.localScale.z;
                fsmMsgBoxUp.Value = m_MsgBoxDock.parent.TransformPoint(m_MsgBoxDock.localPosition + tmpOffset);
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.posMsgBoxUp can not be null");
            }
        }
        else
        {
            Debug.LogError("RoomUI_Control.SetMenuFSMVar.transMsgBox can not be null");
        }

        // The photo capture panel is treated the same way using m_PhotoCaptureDock: its world
        // position becomes "down", and the scaled m_MenuOffsetUp gives "up".
        Transform transShare = PhotoCaptureControl.PhotoCapturePanel;
        if (transShare != null)
        {
            // 设置相应的Share About变量Value
            FsmGameObject fsmMsgBox = m_MenuFSM.FsmVariables.GetFsmGameObject(m_FSMVarShare);
            if (fsmMsgBox != null)
            {
                fsmMsgBox.Value = transShare.gameObject;
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.goShare can not be null");
            }

            // 记录初始位置，关闭时要 收回盒子
            FsmVector3 fsmMsgBoxDown = m_MenuFSM.FsmVariables.GetFsmVector3(m_FSMVarShareDown);
            if (fsmMsgBoxDown != null)
            {
                fsmMsgBoxDown.Value = m_PhotoCaptureDock.position;
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.posShareDown can not be null");
            }

            // 记录目标位置，打开时要 伸出盒子
            FsmVector3 fsmObj = m_MenuFSM.FsmVariables.GetFsmVector3(m_FSMVarShareUp);
            if (fsmObj != null)
            {
                Vector3 tmpOffset = m_MenuOffsetUp;
                tmpOffset.x = tmpOffset.x / m_PhotoCaptureDock.localScale.x;
                tmpOffset.y = tmpOffset.y / m_PhotoCaptureDock.localScale.y;
                tmpOffset.z = tmpOffset.z / m_PhotoCaptureDock.localScale.z;
                fsmObj.Value = m_PhotoCaptureDock.parent.TransformPoint(m_PhotoCaptureDock.localPosition + tmpOffset);
            }
            else
            {
                Debug.LogError("RoomUI_Control.SetMenuFSMVar.posShareUp can not be null");
            }
        }
        else
        {
            Debug.LogError("RoomUI_Control.SetMenuFSMVar.transShare can not be null");
        }

    }
    #endregion

    private RoomScene GetRoomScene()
    {
        // Returns null when no scene behaviour is current or when it carries no RoomScene. Both
        // callers in this class check for null.
        RoomScene roomScene = null;
        if (CommonLogicData.CurrentSceneBehaviour != null)
        {
            roomScene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<RoomScene>();
        }
        return roomScene;
    }
    
    private void EnterZone()
    {
        // A new message is built on each call, and the location value is fixed in this method.
        GameMsg_C2S_EnterZone msg = new GameMsg_C2S_EnterZone();
        msg.m_nLocation = 2;
        NetworkMgr.SendMsg(msg);
    }

    private void ShowRoom()
    {
        // Fairy rooms show only the fairy info widget, while other rooms get ID, name, colour,
        // lock and host rights. A finished fairy event shows default stage info instead of the
        // chosen song. The last argument to UpdateStageInfo is false for Fairy rooms and true
        // otherwise.
        bool isFairy = RoomData.RoomType == CreateRoomType.Fairy;
        if (isFairy)
        {
            m_FairyRoomInfo.SetRoomInfo(RoomData.RoomID);
        }
        else
        {
            m_RoomInfo.UpdateRoomInfo(RoomData.RoomID, RoomData.RoomName);
            m_RoomInfo.ChangeRoomColor(RoomData.RoomColor);
            m_RoomInfo.UpdateRoomLock(RoomData.HasPwd);
            m_RoomInfo.SetAuthority(RoomData.IsHost);
        }

        if (isFairy && DanceGroupFairyData.m_FairyState == FairyState.End)
        {
            m_StageInfo.ShowDefaultInfo();
        }
        else
        {
            m_StageInfo.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel,!isFairy);
        }
        m_StageInfo.SetAuthority(RoomData.IsHost);

        // The start area depends on host rights and on the local role's type and state. It is
        // redrawn here and again whenever any of those three changes.
        m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);

        SetRoomPosState();
        
        EnableRoomBtn(true);

        UpdateTeamUI();

        // Because the mode passed here is SongMode.None, the Tradition step can never count the
        // guide song as chosen during this first draw. That step therefore points at the music
        // dock.
        ShowNewGuideArrow(SongMode.None);

        OnNoticeMsgBox(MsgBoxData.NewCountAll);
    }

    private void SetRoomPosState()
    {
        // Redraws the chosen scene and the open or closed state of four dancer seats and four
        // audience seats from RoomData, then refreshes the badge. The same four-per-row count is
        // used in InitPlayerState and OnPrepareRoom.
        if (CSceneBehaviour.Current != null)
        {
            RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                roomScene.ChangeScene(RoomData.ChoosedScene, true);
                for (int i = 0; i < 4; i++)
                {
                    roomScene.ChangePosState(RoleRoomType.Dancer, i, RoomData.GetRoomPosState(RoleRoomType.Dancer, i));
                }

                for (int i = 0; i < 4; i++)
                {
                    roomScene.ChangePosState(RoleRoomType.Audience, i, RoomData.GetRoomPosState(RoleRoomType.Audience, i));
                }
            }
        }
        OnNoticeMsgBox(MsgBoxData.NewCountAll);
    }

    private void ShowScreenChatWindow()
    {

        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.Init();
        }
    }

    private void UpdateRoomHostInfo()
    {
        // Re-applies every host-dependent widget: room info (not in Fairy rooms), stage info,
        // start area, player states, team UI and the switch buttons. It runs both after a promote
        // success and after a quit that names the local seat as the new host, so RoomData has to
        // hold the new host already.
        if (RoomData.RoomType != CreateRoomType.Fairy)
        {
            m_RoomInfo.SetAuthority(RoomData.IsHost);
        }
        m_StageInfo.SetAuthority(RoomData.IsHost);
        m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
        UpdatePlayerState();
        UpdateTeamUI();
        SetSwitchBtn();
        // 转换成房主时提示信息
        if (RoomData.Me.IsHost)
        {
            // Only the player who became host gets the tip and a fresh guide arrow; other players
            // just see the redraw.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"));
            ShowNewGuideArrow(SongMode.None);
        }
    }

    // 初始化玩家状态
    private void InitPlayerState()
    {
        // Only the dancer row is drawn here. An occupied seat shows the player's state and host
        // mark, and an empty seat is forced to Offline with no host mark. The last argument is
        // true for occupied seats and false for empty ones.
        if (CSceneBehaviour.Current != null)
        {
            RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                // 舞者
                for (int i = 0; i < 4; i++)
                {
                    RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                    if (player != null)
                    {
                        roomScene.ChangePlayerState(i, player.RoleState, player.IsHost, true);
                    }
                    else
                    {
                        roomScene.ChangePlayerState(i, RoleRoomState.Offline, false, false);
                    }
                }
            }
        }
    }

    // 刷新场景中玩家状态
    private void UpdatePlayerState()
    {
        // RoomData performs the redraw itself. The join, quit, state and host handlers in this
        // class all reach it through this call.
        RoomData.UpdatePlayerState();
    }

    // 请求对方列表
    public void RequestGetInviteList()
    {
        // 发送协议
        GameMsg_C2S_GetInviteeList msg = new GameMsg_C2S_GetInviteeList();
        // MsgWaitMgr waits for either reply type. OnGetInviteListSuc or OnGetInviteListFail then
        // handles the result.
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetInviteeListSuc, GameMsgType.MSG_S2C_GetInviteeListFail });
    }

    // 请求成为观众
    public void RequestBeAudience()
    {
        // Only the target role type is sent, with no seat position. The reply read by
        // OnChangePlayerTypeSuc names both the source seat and the destination seat.
        GameMsg_C2S_ChangeRoleRoomType msg = new GameMsg_C2S_ChangeRoleRoomType();
        msg.m_nRoleRoomType = (byte)RoleRoomType.Audience;
        NetworkMgr.SendMsg(msg);
    }

    // 请求成为舞者
    public void RequestBeDancer()
    {
        GameMsg_C2S_ChangeRoleRoomType msg = new GameMsg_C2S_ChangeRoleRoomType();
        msg.m_nRoleRoomType = (byte)RoleRoomType.Dancer;
        NetworkMgr.SendMsg(msg);
    }

    void FinishFairyGuide(FairyGuideStep step)
    {
        // Advances the fairy guide only when it is waiting on the given step, so a call at any
        // other step does nothing. OnPrepareRoom passes StartRoom, and OnClickBackBtn passes
        // QuitRoom.
        if (DanceGroupFairyData.m_CurGuideStep == step)
        {
            m_FairyGuide.GoToNextGuide();
        }
    }

    // 房主请求开始
    public void RequestStartRoom()
    {
        // Every room uses one message type, but m_nRoomType differs per branch: 7 in Fairy rooms,
        // 3 in Lantern rooms and 1 otherwise. A Fairy room sends only when the event has started
        // and challenges remain. With none left, it calls BuyChallengeTimes and passes
        // QueryWhetherNeedCharge as the callback.
        GameMsg_C2S_StartRoom msg = new GameMsg_C2S_StartRoom();
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            if (DanceGroupFairyData.m_FairyState == FairyState.Start)
            {
                if (DanceGroupFairyData.GetLeftChallege() > 0)
                {
                    // 开始
                    msg.m_nRoomType = 7;
                    NetworkMgr.SendMsg(msg);
                }
                else
                {
                    DanceGroupFairyData.BuyChallengeTimes(QueryWhetherNeedCharge);
                }
            }
            else
            {
                // If the guide was waiting for the start click, the guide is detached and reset
                // rather than advanced, because the event has not started.
                if (DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.StartRoom)
                {
                    DynamicPrefabMgr.Instance.FunctionGuide.Detach();
                    DanceGroupFairyData.ResetGuide();
                }
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_NotStart"));
            }
        }
        else if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            // Nothing is sent when CheckCanStart refuses, because it has already shown the reason
            // to the player.
            bool can = CheckCanStart();
            if (can)
            {
                msg.m_nRoomType = 3;
                NetworkMgr.SendMsg(msg);
            }
        }
        else
        {
            msg.m_nRoomType = 1;
            NetworkMgr.SendMsg(msg);
        }
    }

    // 玩家请求变更 准备/取消准备 状态
    public void RequestChangeState(bool ready)
    {
        // ready maps to state 3 and not-ready to state 1, and the room type byte is the RoomData
        // enum value cast directly. Fairy rooms use the "New" message with the same challenge
        // checks as RequestStartRoom. Lantern rooms run CheckCanStart only when getting ready, so
        // cancelling is never blocked.
        byte roomType = (byte)RoomData.RoomType;
        byte state = ready == true ? (byte)3 : (byte)1;

        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            if (DanceGroupFairyData.m_FairyState == FairyState.Start)
            {
                if (DanceGroupFairyData.GetLeftChallege() > 0)
                {
                    // 发送协议
                    GameMsg_C2S_NewChangeRoleRoomState tmpMsg = new GameMsg_C2S_NewChangeRoleRoomState();
                    tmpMsg.m_nRoomType = roomType;
                    tmpMsg.m_nRoleRoomState = state;
                    NetworkMgr.SendMsg(tmpMsg);
                }
                else
                {
                    DanceGroupFairyData.BuyChallengeTimes(QueryWhetherNeedCharge);
                }
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_NotStart"));
            }
        }
        else
        {
            bool can = true;
            if (RoomData.RoomType == CreateRoomType.Lantern && ready)
            {
                can = CheckCanStart();
            }
            if (can)
            {
                // 发送协议
                GameMsg_C2S_ChangeRoleRoomState msg = new GameMsg_C2S_ChangeRoleRoomState();
                msg.m_RoomType = roomType;
                msg.m_nRoleRoomState = state;
                NetworkMgr.SendMsg(msg);
            }
        }
    }

    bool CheckCanStart()
    {
        // Checks run in order and stop at the first failure: a pending resource package first. For
        // ten-time rounds it then checks the ten-time chances, the crystal balance and the stage
        // progress; otherwise it checks the plain crystal balance. Each failure shows its own tip,
        // and the yes/no tips lead to buying ten-time chances or crystals.
        bool bCan = true;
        if (m_LanternRoom.CheckPackageRes())
        {
            bCan = false;
        }
        else if (RoomData.IsTenTimes)
        {
            // A ten-time round costs ten single rounds, so CrystalNeed 5 gives a cost of 50. The
            // chances tip appears only when both the free and the paid ten-time counters are zero
            // or less.
            ushort cost = (ushort)(RoomData.CrystalNeed * 10);
            if (LanternData.m_nFreeTenTimeCount <= 0 && LanternData.m_nTenTimeCount <= 0)
            {
                bCan = false;
                string strContent = SystemTips.GetTipsContent("LanternTenTimeNoChance");
                TipsBoxMgr.ShowYesNoTipsBox(strContent, DoBuyTenTimes);
            }
            else if (LanternData.m_CurCrystalCount < cost)
            {
                bCan = false;
                string strContent = SystemTips.GetTipsContent("LanternTenTimeNoVit");
                TipsBoxMgr.ShowYesNoTipsBox(strContent, DoButCrystal);
            }
            else if(LanternData.m_MyBestStage < RoomData.CurStageID)
            {
                // Stage progress is compared directly: with a best stage of 8, stage 9 cannot be
                // started as a ten-time round, while stage 8 and below can.
                bCan = false;
                string strContent = SystemTips.GetTipsContent("LanternTenTimeStageInvalid");
                TipsBoxMgr.ShowOKTipsBox(strContent);
            }
        }
        else if (LanternData.m_CurCrystalCount < RoomData.CrystalNeed)
        {
            // Single rounds need at least CrystalNeed crystals. For example, holding 3 with 5
            // needed brings up the crystal purchase prompt.
            bCan = false;
            string strContent = SystemTips.GetTipsContent("LanternNoVit");
            TipsBoxMgr.ShowYesNoTipsBox(strContent, DoButCrystal);
        }
        return bCan;
    }
    void DoBuyTenTimes()
    {
        m_LanternRoom.ShowTenTimeTrade();
    }
    void DoButCrystal()
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade);
    }
    // 房主请求邀请玩家
    // 格式 数组，因为 网络对象返回的格式所致
    public void RequestInvite(object[] arr)
    {
        // arr[0] must be a List<UInt32> and arr[1] a boxed byte; unboxing an int there would throw
        // InvalidCastException. Every ID is copied into the message's list in order, and an empty
        // list still sends a message.
        System.Collections.Generic.List<UInt32> inviteIdList = (List<UInt32>)arr[0];
        byte inviteType = (byte)arr[1];
        GameMsg_C2S_InvitePlayer msg = new GameMsg_C2S_InvitePlayer();
        msg.mInviteType = inviteType;
        for(int i=0;i<inviteIdList.Count;i++)
        {
            msg.mInviteList.Add(inviteIdList[i]);
        }
        NetworkMgr.SendMsg(msg);
    }

    // 请求查看个人信息
    public void RequestShowCard(UInt32 roleID)
    {
        MainLogic.RequestViewInfocard(roleID);
    }

    // 请求添加好友
    public void RequestAddFriend(UInt32 roleID, string roleName, byte roleSex, bool bIsVIP, ushort nVIPLevel)
    {
        // Wraps the clicked player's details in a FriendInfo for MainLogic. Other FriendInfo
        // fields are not set here.
        FriendInfo info = new FriendInfo();
        info.m_nRoleID = roleID;
        info.m_strRoleName = roleName;
        info.m_nSex = roleSex;
        info.m_bIsVIP = bIsVIP;
        info.m_nVIPLevel = nVIPLevel;
        MainLogic.RequestAddFriend(info);
    }

    // 请求添加黑名单
    public void RequestAddBlack(UInt32 roleID, string roleName)
    {
        FriendInfo info = new FriendInfo();
        info.m_nRoleID = roleID;
        info.m_strRoleName = roleName;
        MainLogic.RequestForbidFriend(info);
    }

    // 请求聊天
    public void RequestChat(UInt32 roleID, string roleName)
    {
        // 跳转至聊天界面
        ChatWndParam wndParam = new ChatWndParam();
        // Opens the private chat window addressed to the clicked player by ID and name.
        wndParam.m_RoleId = roleID;
        wndParam.m_Name = roleName;
        wndParam.m_Channel = ChatChannel.Private;

        UIMgr.ShowUISync(UIFlag.ui_chat, wndParam);
    }

    // 房主请求踢人
    public void RequestKickPlayer(RoleRoomType roleRoomType, int roleRoomPos, UInt32 roleID)
    {
        // Fairy rooms use the "New" message, which also carries the role ID. The other message
        // identifies the target only by seat type and position. Only the failure reply is handled
        // in this class, by OnKickPlayerFail.
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            GameMsg_C2S_NewKickPlayer msg = new GameMsg_C2S_NewKickPlayer();
            msg.m_nRoleRoomType = (byte)roleRoomType;
            msg.m_nRoleRoomPos = (byte)roleRoomPos;
            msg.m_nRoleID = roleID;
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            GameMsg_C2S_KickPlayer msg = new GameMsg_C2S_KickPlayer();
            msg.m_nRoleRoomType = (byte)roleRoomType;
            msg.m_nRoleRoomPos = (byte)roleRoomPos;
            NetworkMgr.SendMsg(msg);
        }
        
    }

    // 房主请求转让房主
    public void RequestSetHost(byte roleType, byte rolePos)
    {
        // Both variants name the new host by seat type and position, and both wait for the promote
        // success or failure reply. OnSetHostSuc then redraws through UpdateRoomHostInfo.
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            GameMsg_C2S_NewPromoteRoomHost msg = new GameMsg_C2S_NewPromoteRoomHost();
            msg.m_nNewHostRoleRoomType = roleType;
            msg.m_nNewHostRoleRoomPos = rolePos;

            NetworkMgr.SendMsg(msg);
        }
        else
        {
            GameMsg_C2S_PromoteRoomHost msg = new GameMsg_C2S_PromoteRoomHost();
            msg.m_nNewHostType = roleType;
            msg.m_nNewHostPos = rolePos;

            NetworkMgr.SendMsg(msg);
        }
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_PromoteRoomHostSuc, GameMsgType.MSG_S2C_PromoteRoomHostFail });
    }

    // 添加到组织
    public void RequestAddToDanceGroup(UInt32 inviteeId)
    {
        MainLogic.RequestAddToDanceGroup(inviteeId);
    }

    private void OnDragPlayer(GameObject go, Vector2 delata)
    {
        // Any drag delta, even zero, marks the gesture as a drag. OnPlayerClick checks the flag
        // and then clears it.
        mOnDragPlayer = true;
    }

    private void OnPlayerClick(GameObject obj)
    {
        // A click on another player's seat opens the action menu above that player. Any other
        // click either closes an open action menu or, for the host, toggles an empty seat between
        // open and closed. Clicks on objects without Room_PlayerPosition, or right after a drag,
        // do nothing except clear the drag flag.
        Room_PlayerPosition roomPlayer = obj.GetComponent<Room_PlayerPosition>();
        if (!mOnDragPlayer && roomPlayer != null) // 判断是否是人物的位置
        {
            RoomPlayer player = RoomData.GetPlayerInfoByPos(roomPlayer.PlayerType, roomPlayer.PlayerPos);

            // 如果 RoomPlayer 不为空代表这个位置存在玩家
            if (player != null && player != RoomData.Me)
            {
                // 主界面相机，将3D坐标转为世界坐标
                Camera currentSceneCamera = CommonLogicData.CurrentSceneCamera;
                // The seat is projected from the scene camera onto the screen and back through the
                // UI camera, with z zeroed. The head offset is then added in local space. If
                // either camera is null, only the offset is added to the menu's previous position.
                if (currentSceneCamera != null && m_MainCamera != null)
                {
                    Vector3 screenPos = currentSceneCamera.WorldToScreenPoint(roomPlayer.transform.position);
                    Vector3 mainCamToeWpos = m_MainCamera.ScreenToWorldPoint(screenPos);
                    mainCamToeWpos.z = 0;
                    m_ActUI.transform.position = mainCamToeWpos;
                }

                m_ActUI.transform.localPosition += roomPlayer.HeadOffset;
                m_ActUI.gameObject.SetActive(true);
                m_ActUI.ClickPlayer(player, RoomData.IsHost);
            }
            else
            {
                // 关闭子菜单
                if (m_ActUI.gameObject.activeSelf)
                {
                    DisablePlayerSubMenu();
                }
                // 切换类型
                else if (RoomData.IsHost)
                {
                    // In this branch player is either null or the local player, so the test passes
                    // only for an empty seat. A host clicking their own seat does nothing.
                    if (player == null || player != RoomData.Me)
                    {
                        byte posType = (byte)roomPlayer.PlayerType;
                        byte pos = (byte)roomPlayer.PlayerPos;
                        // The seat's current state is sent as is: Close sends 0, Open sends 1, and
                        // any other state also sends 0. OnChangeRoomPosStateSuc later applies the
                        // state carried in the reply.
                        byte state = 0;
                        RoomPosState curRoomPosState = RoomData.GetRoomPosState(roomPlayer.PlayerType, roomPlayer.PlayerPos);
                        if (curRoomPosState == RoomPosState.Close)
                        {
                            state = 0;
                        }
                        else if (curRoomPosState == RoomPosState.Open)
                        {
                            state = 1;
                        }
                        if (RoomData.RoomType == CreateRoomType.Fairy)
                        {
                            GameMsg_C2S_NewChangeRoomPosState msg = new GameMsg_C2S_NewChangeRoomPosState();
                            msg.m_nRoleRoomType = posType;
                            msg.m_nRoleRoomPos = pos;
                            msg.m_nRoomPosState = state;
                            NetworkMgr.SendMsg(msg);
                        }
                        else
                        {
                            GameMsg_C2S_ChangeRoomPosState msg = new GameMsg_C2S_ChangeRoomPosState();
                            msg.m_nRoleRoomType = posType;
                            msg.m_nRoleRoomPos = pos;
                            msg.m_nRoomPosState = state;
                            NetworkMgr.SendMsg(msg);
                        }
                    }
                }
            }
        }
        // Cleared on every path, including clicks that were ignored.
        mOnDragPlayer = false;
    }

    // 点击空白处
    private void OnClickBlock()
    {
        // 关闭子菜单
        DisablePlayerSubMenu();
    }

    public void DisablePlayerSubMenu()
    {
        // The action menu runs DisableAct before its object is deactivated.
        m_ActUI.DisableAct();
        m_ActUI.gameObject.SetActive(false);
    }

    // 退出房间时失败
    private void OnQuitRoomFail(GameMsgBase msg)
    {
        // Failure replies carry a tips key in m_strError, and SystemTips turns that key into the
        // shown text. Every handler below that reads m_strError follows the same pattern.
        GameMsg_S2C_QuitRoomFail msgBack = msg as GameMsg_S2C_QuitRoomFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }

    // 开始活动失败
    private void OnStartRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_StartRoomFail msgBack = msg as GameMsg_S2C_StartRoomFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }

    // 玩家进入房间
    private void OnPlayerEnterRoom(GameMsgBase msg)
    {
        // Redraws player states first, then updates only the joined seat: its open state, its
        // light curtain in the player's team colour, and the VIP sound and effect. The room
        // settings panel is closed on every join.
        GameMsg_S2C_EnterPlayer msgBack = msg as GameMsg_S2C_EnterPlayer;
        if (msgBack != null)
        {
            UpdatePlayerState();

            if (CSceneBehaviour.Current != null)
            {
                RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
                if (roomScene != null)
                {
                    roomScene.ChangePosState((RoleRoomType)msgBack.m_PlayerInfo.m_nRoleType, msgBack.m_PlayerInfo.m_nRolePos, RoomData.GetRoomPosState((RoleRoomType)msgBack.m_PlayerInfo.m_nRoleType, msgBack.m_PlayerInfo.m_nRolePos));
                    roomScene.SetLightCurtainState(msgBack.m_PlayerInfo.m_nRolePos, (RoomTeamColor)msgBack.m_PlayerInfo.m_nRoleTeamColor);
                    PlayVIPSound(msgBack.m_PlayerInfo.m_bIsVIP, msgBack.m_PlayerInfo.m_nVIPLevel);
                    // The VIP effect plays only when the player's scene object is found by role
                    // ID.
                    PlayerBase playerObj = RoomData.GetRoomPlayerByID(msgBack.m_PlayerInfo.m_nRoleID);
                    if (playerObj != null)
                    {
                        playerObj.LoadVIPEnterRoomEffect();
                    }
                }
            }
            m_RoomInfoSet.gameObject.SetActive(false);
        }
    }

    // 玩家退出房间
    private void OnPlayerQuitRoom(GameMsgBase msg)
    {
        GameMsg_S2C_QuitPlayer msgBack = msg as GameMsg_S2C_QuitPlayer;
        if (msgBack != null)
        {
            // The reply names the host's seat after the quit. When that is the local seat, the
            // full host redraw runs, which already includes the player-state redraw; otherwise
            // only player states are redrawn. The vacated seat's state is then reloaded and its
            // light curtain cleared.
            if (msgBack.m_nHostRoomType == (byte)RoomData.Me.RoleType && msgBack.m_nHostRoomPos == RoomData.Me.RolePos)
            {
                UpdateRoomHostInfo();
            }
            else
            {
                UpdatePlayerState();
            }

            if (CSceneBehaviour.Current != null)
            {
                RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
                if (roomScene != null)
                {
                    roomScene.ChangePosState((RoleRoomType)msgBack.m_nRoleRoomType, msgBack.m_nRoleRoomPos, RoomData.GetRoomPosState((RoleRoomType)msgBack.m_nRoleRoomType, msgBack.m_nRoleRoomPos));
                    roomScene.SetLightCurtainState(msgBack.m_nRoleRoomPos, RoomTeamColor.NULL);
                }
            }
        }
    }

    // 改变当前房间信息成功
    private void OnChangeRoomInfoSuc(GameMsgBase msg)
    {
        // The new name and lock come from RoomData, not from the message. Fairy rooms have no such
        // widget and skip the update; the colour handler below follows the same rule.
        if (RoomData.RoomType != CreateRoomType.Fairy)
        {
            m_RoomInfo.UpdateRoomInfo(RoomData.RoomID, RoomData.RoomName);
            m_RoomInfo.UpdateRoomLock(RoomData.HasPwd);
        }
    }

    // 房间改变界面颜色
    private void OnChangeRoomColor(GameMsgBase msg)
    {
        if (RoomData.RoomType != CreateRoomType.Fairy)
        {
            m_RoomInfo.ChangeRoomColor(RoomData.RoomColor);
        }
    }

    // 改变当前房间信息失败
    private void OnChangeRoomInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomInfoFail msgBack = msg as GameMsg_S2C_ChangeRoomInfoFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }

    // 改变当前舞曲消息成功
    private void OnChangeStageInfoSuc(GameMsgBase msg)
    {
        // After a song change the scene may change too. The team UI appears or hides depending on
        // HeartBeat mode, and the guide arrow is re-evaluated with the new song mode.
        m_StageInfo.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel,RoomData.RoomType != CreateRoomType.Fairy);
        if (CSceneBehaviour.Current != null)
        {
            RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                roomScene.ChangeScene(RoomData.ChoosedScene);
            }
        }
        UpdateTeamUI();
        ShowNewGuideArrow(RoomData.ChoosedSongMode);
    }

    // 改变当前舞曲消息失败
    private void OnChangeStageInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMusicInfoFail msgBack = msg as GameMsg_S2C_ChangeMusicInfoFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }

    // 切换玩家类型成功
    private void OnChangePlayerTypeSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomTypeSuc msgBack = msg as GameMsg_S2C_ChangeRoleRoomTypeSuc;
        if (msgBack != null)
        {
            // The start area is redrawn only when the destination seat is the local player's
            // current seat, meaning the local player is the one who moved. Both the source seat
            // and the destination seat reload their states.
            if (msgBack.m_nDesRoleRoomType == (byte)RoomData.Me.RoleType && msgBack.m_nDesRoleRoomPos == RoomData.Me.RolePos)
            {
                m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
            }

            if (CSceneBehaviour.Current != null)
            {
                RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
                if (roomScene != null)
                {
                    roomScene.ChangePosState((RoleRoomType)msgBack.m_nSrcRoleRoomType, msgBack.m_nSrcRoleRoomPos, RoomData.GetRoomPosState((RoleRoomType)msgBack.m_nSrcRoleRoomType, msgBack.m_nSrcRoleRoomPos));
                    roomScene.ChangePosState((RoleRoomType)msgBack.m_nDesRoleRoomType, msgBack.m_nDesRoleRoomPos, RoomData.GetRoomPosState((RoleRoomType)msgBack.m_nDesRoleRoomType, msgBack.m_nDesRoleRoomPos));

                    // When a dancer leaves, the curtain at the old position is cleared. A move
                    // from the audience row lights the curtain at the destination position in the
                    // player's team colour.
                    if (msgBack.m_nSrcRoleRoomType == (int)RoleRoomType.Dancer)
                    {
                        roomScene.SetLightCurtainState(msgBack.m_nSrcRoleRoomPos, RoomTeamColor.NULL);
                    }
                    else if (msgBack.m_nSrcRoleRoomType == (int)RoleRoomType.Audience)
                    {
                        roomScene.SetLightCurtainState(msgBack.m_nDesRoleRoomPos, (RoomTeamColor)msgBack.m_nRoleTeamColor);
                    }
                }
            }
            UpdateTeamUI();
        }
    }

    // 切换玩家类型失败
    private void OnChangePlayerTypeFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomTypeFail msgBack = msg as GameMsg_S2C_ChangeRoleRoomTypeFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }

    // 切换玩家状态成功
    private void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        // The reply body is not read. The start area and scene states come from RoomData, so ready
        // and cancel replies redraw the same way.
        m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
        UpdatePlayerState();
    }

    // 切换玩家状态失败
    private void OnChangePlayerStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomStateFail msgBack = msg as GameMsg_S2C_ChangeRoleRoomStateFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }

    // 切换房间位置状态成功
    private void OnChangeRoomPosStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomPosStateSuc msgBack = msg as GameMsg_S2C_ChangeRoomPosStateSuc;
        if (msgBack != null)
        {
            if (CSceneBehaviour.Current != null)
            {
                RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
                if (roomScene != null)
                {
                    // Applies the state from the reply itself rather than from RoomData, passing
                    // the extra true flag that the other ChangePosState calls in this class omit.
                    roomScene.ChangePosState((RoleRoomType)msgBack.m_nRoleRoomType, msgBack.m_nRoleRoomPos, (RoomPosState)msgBack.m_nRoomPosState, true);
                }
            }
        }
    }

    // 切换房间位置状态失败
    private void OnChangeRoomPosStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomPosStateFail msgBack = msg as GameMsg_S2C_ChangeRoomPosStateFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }

    // 请求对方列表成功
    private void OnGetInviteListSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetInviteeListSuc msgBack = msg as GameMsg_S2C_GetInviteeListSuc;
        if (msgBack != null)
        {
            // Both lists are filled before the panel is activated and initialised, so InitInvite
            // sees the random list from the server and the local friend list.
            m_Invite.ResetInviteRandomList(msgBack.m_InviteeInfoList);
            m_Invite.ResetInviteFriendList(FriendData.m_FriendList, InviteeType.Room);

            // 显示出邀请界面
            m_Invite.gameObject.SetActive(true);
            // 初始化邀请界面
            m_Invite.InitInvite();
        }
    }

    // 请求对方列表失败
    private void OnGetInviteListFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetInviteeListFail msgBack = msg as GameMsg_S2C_GetInviteeListFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }

    // 邀请玩家 成功
    private void OnInvitePlayerSuc(GameMsgBase msg)
    {
        // Success closes the invite panel, while OnInvitePlayerFail keeps it open after showing
        // the tip.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteSuc"));
        m_Invite.gameObject.SetActive(false);
    }

    // 邀请玩家 失败
    private void OnInvitePlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_InvitePlayerFail msgBack = msg as GameMsg_S2C_InvitePlayerFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
            m_Invite.gameObject.SetActive(true);
        }
    }

    // 设置成功
    private void OnSetHostSuc(GameMsgBase msg)
    {
        UpdateRoomHostInfo();
    }

    // 设置房主失败
    private void OnSetHostFail(GameMsgBase msg)
    {
        GameMsg_S2C_PromoteRoomOwnerFail msgBack = msg as GameMsg_S2C_PromoteRoomOwnerFail;
        if (msgBack != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgBack.m_strError));
        }
    }
    // 切换队伍组队模式(自由模式/队伍模式)成功
    private void OnSwitchRoomTeamModeSuc(GameMsgBase msg)
    {
        UpdateTeamUI();
    }

    //切换队伍组队模式(自由模式/队伍模式)失败
    private void OnSwitchRoomTeamModeFail(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchRoomTeamModeFail msgBack = msg as GameMsg_S2C_SwitchRoomTeamModeFail;
        if (msgBack != null)
        {
            // The tip key is built from the enum name. An error value named X gives
            // "Room_SwitchTeamMode_X", and a value with no enum name gives its number instead. The
            // team UI is redrawn so that the selector shows RoomData's mode again.
            string strError = "Room_SwitchTeamMode_" + ((ESwitchDanceRoomTeamModeRes)(msgBack.m_ErrorType)).ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(strError));

            UpdateTeamUI();
        }
    }

    //加入或切换队伍成功
    private void OnJoinRoomTeamSuc(GameMsgBase msg)
    {
        // Refreshes only the current-team mark from RoomData; UpdateTeamUI would also redraw the
        // mode.
        m_TeamSelectUI.SetCurretnTeam(RoomData.Me.RoleType, RoomData.Me.TeamColor, RoomData.Me.IsHost);
    }

    //加入或切换队伍失败
    private void OnJoinRoomTeamFail(GameMsgBase msg)
    {
        GameMsg_S2C_JoinRoomTeamFail msgBack = msg as GameMsg_S2C_JoinRoomTeamFail;
        if (msgBack != null)
        {
            string strError = "Room_JoinTeam_" + ((EJoinDanceRoomTeamRes)(msgBack.m_ErrorType)).ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(strError));

            UpdateTeamUI();
        }
    }

    //更新玩家队伍信息
    private void OnUpdateRoleRoomTeamInfo(GameMsgBase msg)
    {
        // Per-role and whole-room team updates both redraw the full team UI from RoomData.
        UpdateTeamUI();
    }

    //更新整个队伍的组队信息
    private void OnUpdateWholeRoomTeamInfo(GameMsgBase msg)
    {
        UpdateTeamUI();
    }

    //踢人失败
    private void OnKickPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_KickPlayerFail msgBack = msg as GameMsg_S2C_KickPlayerFail;
        if (msgBack != null)
        {
            string strError = SystemTips.GetTipsContent(msgBack.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strError);
        }
    }

    private void OnPrepareRoom(GameMsgBase msg)
    {
        // Runs when a round is being prepared. It completes the fairy start guide step, locks the
        // room buttons, the lantern buttons and stage authority, and attaches a download bar over
        // each occupied seat. The buttons stay locked until something calls EnableRoomBtn(true)
        // again, such as ShowRoom.
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            FinishFairyGuide(FairyGuideStep.StartRoom);
        }
        EnableRoomBtn(false);
        m_StageInfo.SetAuthority(false);

        m_LanternRoom.ForbidRoomBtn();
        
        if (CSceneBehaviour.Current != null)
        {
            RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                for (int i=0; i< 4; i++)
                {
                    // A bar is added only when both the seat info and the scene player exist.
                    // Dancer seats 0 to 3 map to scene positions 0 to 3.
                    bool bAddProgressBar = false;

                    PlayerBase SceneRoomPlayer = RoomData.GetRoomPlayerByPos(i);
                    RoomPlayer InfoRoomPlayer = RoomData.GetPlayerInfoByPos((RoleRoomType)RoleRoomType.Dancer, i);
                    if (InfoRoomPlayer != null && SceneRoomPlayer != null)
                    {
                        bAddProgressBar = true;
                    }

                    if (bAddProgressBar)
                    {
                        GameObject DownLoadProgressObj = (GameObject)GameObject.Instantiate(m_preDownLoadProgress.gameObject);
                        if (DownLoadProgressObj != null)
                        {
                            // The bar is parented under the player's name area, scaled to 0.01 and
                            // raised to a local y of 0.16, so it moves with the player's title. It
                            // starts from InitProgressBar(0.3f) and is keyed by role ID.
                            DownLoadProgressObj.transform.parent = SceneRoomPlayer.RoleTitle.RoleNameAreaObject.transform;
                            DownLoadProgressObj.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                            DownLoadProgressObj.transform.localEulerAngles = Vector3.zero;
                            DownLoadProgressObj.transform.localPosition = new Vector3(0f, 0.16f, 0f);
                            UI_ProgressBar Progress = DownLoadProgressObj.GetComponent<UI_ProgressBar>();
                            if (Progress != null)
                            {
                                Progress.InitProgressBar(0.3f);
                                m_PlayerDownLoadProgressMap.Add(InfoRoomPlayer.RoleID, Progress);
                            }
                        }
                    }
                }

                for (int i = 0; i < 4; i++)
                {
                    bool bAddProgressBar = false;

                    // i + 4 turns audience seat 0 into scene position 4 and audience seat 3 into
                    // scene position 7.
                    PlayerBase SceneRoomPlayer = RoomData.GetRoomPlayerByPos(i+4);
                    RoomPlayer InfoRoomPlayer = RoomData.GetPlayerInfoByPos((RoleRoomType)RoleRoomType.Audience, i);
                    if (InfoRoomPlayer != null && SceneRoomPlayer != null)
                    {
                        bAddProgressBar = true;
                    }

                    if (bAddProgressBar)
                    {
                        GameObject DownLoadProgressObj = (GameObject)GameObject.Instantiate(m_preDownLoadProgress.gameObject);
                        if (DownLoadProgressObj != null)
                        {
                            DownLoadProgressObj.transform.parent = SceneRoomPlayer.RoleTitle.RoleNameAreaObject.transform;
                            DownLoadProgressObj.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                            DownLoadProgressObj.transform.localEulerAngles = Vector3.zero;
                            DownLoadProgressObj.transform.localPosition = new Vector3(0f, 0.16f, 0f);
                            UI_ProgressBar Progress = DownLoadProgressObj.GetComponent<UI_ProgressBar>();
                            if (Progress != null)
                            {
                                Progress.InitProgressBar(0.3f);
                                m_PlayerDownLoadProgressMap.Add(InfoRoomPlayer.RoleID, Progress);
                            }
                        }
                    }
                }
            }   
        }
    }

    private void OnPlayerDownLoadProgress(GameMsgBase msg)
    {
        GameMsg_S2C_PlayerDownloading msgBack = msg as GameMsg_S2C_PlayerDownloading;
        if (msgBack != null)
        {
           // Progress for a role with no bar, such as a player who joined after the prepare, is
           // ignored. The raw m_nProgress value is handed to SetTargetPercent unchanged.
           if( m_PlayerDownLoadProgressMap.ContainsKey(msgBack.m_nRoleID))
           {
               m_PlayerDownLoadProgressMap[msgBack.m_nRoleID].SetTargetPercent(msgBack.m_nProgress);
           }
        }
    }
    private void OnFairyCurScoreNotify(GameMsgBase Msg)
    {
        m_FairyRoomInfo.RefreshLevelAndScore();
    }
    private void OnFairlyLandStateNotify(GameMsgBase Msg)
    {
        // State notices are acted on only in Fairy rooms. When the event has ended, the stage
        // shows default info. Otherwise the current level is requested, and OnFairyLevelInfo
        // redraws the stage when the reply arrives.
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            m_FairyRoomInfo.RefreshLevelAndScore();
            if (DanceGroupFairyData.m_FairyState == FairyState.End)
            {
                m_StageInfo.ShowDefaultInfo();
            }
            else
            {
                GameMsg_C2S_FairyLevelInfo Msg2Send = new GameMsg_C2S_FairyLevelInfo();
                Msg2Send.m_nLevel = DanceGroupFairyData.m_nCurLevelId;
                NetworkMgr.SendMsg(Msg2Send);
            }
        }
    }
    private void OnFairyLevelInfo(GameMsgBase Msg)
    {
        // Stage info is drawn with false as the last argument, as ShowRoom does for Fairy rooms.
        m_FairyRoomInfo.RefreshLevelAndScore();
        m_StageInfo.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel,false);
    }

    public void DestoryAllPlayerDownLoadProgressBar()
    {
        // Destroys each bar object that is still alive, then empties the map so the next
        // OnPrepareRoom can add the same role IDs again.
        foreach (KeyValuePair<UInt32, UI_ProgressBar> var in m_PlayerDownLoadProgressMap)
        {
            if (var.Value != null)
            {
                DestroyObject(var.Value.gameObject);
            }
        }
        m_PlayerDownLoadProgressMap.Clear();
    }
    // 队伍UI界面的更新
    void UpdateTeamUI()
    {
        // In HeartBeat mode the selector is hidden, and for the host it is first sent
        // "OnSelectFree" through SendMessage, which does nothing if no component handles it. In
        // every other mode the selector shows the dance mode and the local team from RoomData.
        if (RoomData.ChoosedSongMode != SongMode.HeartBeat)
        {
            m_TeamSelectUI.gameObject.SetActive(true);
            m_TeamSelectUI.SetTeamMode(RoomData.Me.RoleType, RoomData.DanceMode, RoomData.Me.IsHost);
            m_TeamSelectUI.SetCurretnTeam(RoomData.Me.RoleType, RoomData.Me.TeamColor, RoomData.Me.IsHost);
        }
        else
        {
            if (RoomData.IsHost)
            {
                m_TeamSelectUI.SendMessage("OnSelectFree", SendMessageOptions.DontRequireReceiver);
            }
            m_TeamSelectUI.gameObject.SetActive(false);
        }
    }

    private void OnClickSetBtn()
    {
        // The first click clears the music guide setting and its bubble tip for any player. The
        // song choice window then opens only for the host, and only while the room buttons are
        // enabled.
        if (PlayerSetting.MusicGuide)
        {
            PlayerSetting.MusicGuide = false;
            PrideLor.Client.Logic.Prefab.DynamicPrefabMgr.Instance.BubbleTips.Detach();
        }

        if (RoomData.IsHost && m_isEnableRoomBtn)
        {
            UIMgr.ShowUISync(UIFlag.ui_musicchoose);
        }
    }

    private void OnClickBackBtn()
    {
        // A non-host who is Ready leaves at once; everyone else, including any host, must confirm
        // first. In Fairy rooms the QuitRoom guide step is completed before either path.
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            FinishFairyGuide(FairyGuideStep.QuitRoom);
        }
        if (RoomData.Me.RoleState == RoleRoomState.Ready && !RoomData.Me.IsHost)
        {
            DoLeaveRoom();
        }
        else
        {
            string strContent = SystemTips.GetTipsContent("Room_LeaveRoom");
            TipsBoxMgr.ShowYesNoTipsBox(strContent, DoLeaveRoom);
        }
    }

    void DoLeaveRoom()
    {
        // Each room type has its own quit message. Fairy rooms send m_nQuitTo 3 while the event is
        // running and 1 otherwise; Lantern rooms and normal rooms send 0.
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            GameMsg_C2S_NewQuitRoom msg = new GameMsg_C2S_NewQuitRoom();
            if (DanceGroupFairyData.m_FairyState == FairyState.Start)
            {
                msg.m_nQuitTo = 3;
            }
            else
            {

                msg.m_nQuitTo = 1;
            }

            NetworkMgr.SendMsg(msg);
        }
        else if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            GameMsg_C2S_QuitLanternRoom msg = new GameMsg_C2S_QuitLanternRoom();
            msg.m_nQuitTo = 0;
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            GameMsg_C2S_QuitRoom msg = new GameMsg_C2S_QuitRoom();
            msg.m_nQuitTo = 0;
            NetworkMgr.SendMsg(msg);
        }
    }

    // 请求世界
    void ClickWorldBtn()
    {
        // Sends quit-to value 1 using the Lantern or the normal quit message; Fairy rooms use the
        // normal one here. ClickLobbyBtn below does the same with 0.
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            GameMsg_C2S_QuitLanternRoom msg = new GameMsg_C2S_QuitLanternRoom();
            msg.m_nQuitTo = 1;
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            GameMsg_C2S_QuitRoom msg = new GameMsg_C2S_QuitRoom();
            msg.m_nQuitTo = 1;
            NetworkMgr.SendMsg(msg);
        }
    }

    // 请求主城
    void ClickLobbyBtn()
    {
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            GameMsg_C2S_QuitLanternRoom msg = new GameMsg_C2S_QuitLanternRoom();
            msg.m_nQuitTo = 0;
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            GameMsg_C2S_QuitRoom msg = new GameMsg_C2S_QuitRoom();
            msg.m_nQuitTo = 0;
            NetworkMgr.SendMsg(msg);
        }
    }

    // 进入商城
    void ClickMallBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_mall, UIID, null, UIID);
    }

    /// <summary>
    /// 播放VIP音效
    /// </summary>
    public void PlayVIPSound(bool bIsVIP, ushort nVIPLevel)
    {
        // Plays only for a VIP whose level has privilege info with the enter-room sound flag set.
        // PlayOneShot lets the sounds of players joining close together overlap.
        if (bIsVIP == true)
        {
            CVIPPrivilegeInfo vipinfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
            if (vipinfo != null && vipinfo.m_bEnterRoomSoundEffe == true)
            {
                m_audioSourceRoom.PlayOneShot(m_audioVIPEnterRoom);
            }
        }
    }

    // 请求切换房间组队模式或房间队伍
    public void RequestSwitchRoomTeamMode(RoomDanceMode mode, RoomTeamColor teamType)
    {
        // Only the host sends. The mode and team colour are sent as bytes whether or not the mode
        // differs from RoomData.DanceMode. OnSwitchRoomTeamModeSuc and OnSwitchRoomTeamModeFail
        // handle the replies.
        if (RoomData.Me.IsHost)
        {
            RoomDanceMode curmode = RoomData.DanceMode;
            if (curmode != mode)
            {
                // 发送协议
                GameMsg_C2S_SwitchRoomTeamMode roomModeReq = new GameMsg_C2S_SwitchRoomTeamMode();
                roomModeReq.m_TeamMode = (byte)mode;
                roomModeReq.m_TeamType = (byte)teamType;
                NetworkMgr.SendMsg(roomModeReq);
            }
            else
            {
                GameMsg_C2S_SwitchRoomTeamMode roomModeReq = new GameMsg_C2S_SwitchRoomTeamMode();
                roomModeReq.m_TeamMode = (byte)mode;
                roomModeReq.m_TeamType = (byte)teamType;
                NetworkMgr.SendMsg(roomModeReq);
            }
        }
    }

    // 房间箭头指示的显示
    // ShowNewGuideArrow() 不传参调用为 外部主动请求打开箭头指示
    void ShowNewGuideArrow()
    {
        // The Messenger callback form. During the Fairy or Lantern room guides it removes the
        // arrow; otherwise it re-evaluates using the currently chosen song mode.
        if (SkipNewGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
        else
        {
            ShowNewGuideArrow(RoomData.ChoosedSongMode);
        }
    }

    void ShowNewGuideArrow(SongMode mode)
    {
        // Decides where the new-player arrow points, and nothing changes once the guide quest is
        // submitted. For the host, the Dance step points at start after the guide song is chosen
        // and at song choice before that. The Tradition step works the same way but also needs
        // mode Tradition, and the MagicArray step points up at the close dock. The Mall step
        // applies to every player.
        if (SkipNewGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
        else
        {
            if (NewGuideData.m_GuideQuestState < (int)NewGuideQuestState.Submitted)
            {
                Transform arrowTransform = null;
                if (RoomData.IsHost)
                {
                    if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance)
                    {
                        // Example: with m_GuideQuestParam 1001 and ChoosedSongID 1001 the arrow
                        // goes to the start dock, and any other song sends it to the music dock.
                        // Blocking guides pass the camera and the TL/BR bounds, while non-blocking
                        // ones attach plainly.
                        bool bHasChoosed = false;
                        if (RoomData.ChoosedSongID == NewGuideData.m_GuideQuestParam)
                        {
                            bHasChoosed = true;
                        }
                        if (bHasChoosed)
                        {
                            if (NewGuideData.m_GuideBlocking)
                            {
                                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideStartDock, GuideArrowDir.Down, m_MainCamera, m_NewGuideStartTL, m_NewGuideStartBR);
                            }
                            else
                            {
                                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideStartDock, GuideArrowDir.Down);
                            }
                        }
                        else
                        {
                            if (NewGuideData.m_GuideBlocking)
                            {
                                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideMusicDock, GuideArrowDir.Down, m_MainCamera, m_NewGuideMusicTL, m_NewGuideMusicBR);
                            }
                            else
                            {
                                // The non-blocking music arrow is stored here and attached at the
                                // end of the method.
                                arrowTransform = m_NewGuideMusicDock;
                            }
                        }
                    }
                    else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition)
                    {
                        bool bHasChoosedGuideSong = false;
                        if (RoomData.ChoosedSongID == NewGuideData.m_GuideQuestParam && mode == SongMode.Tradition)
                        {
                            bHasChoosedGuideSong = true;
                        }
                        if (bHasChoosedGuideSong)
                        {
                            arrowTransform = m_NewGuideStartDock;
                        }
                        else
                        {
                            arrowTransform = m_NewGuideMusicDock;
                        }
                    }
                    else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMagicArray)
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideClose, GuideArrowDir.Up);
                    }
                }

                if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
                {
                    // Before the Mall dialog has been shown, a main player at level 14 or lower
                    // who is not entering the world for the first time gets the start dialog. The
                    // method then returns without attaching any arrow. Once the dialog has been
                    // shown, the arrow points up at the mall dock.
                    if(!NewGuideData.m_HasShowDialog)
                    {
                        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                        if (mainPlayer != null)
                        {
                            bool bIsNewPlayer = mainPlayer.RoleAttr.Level <= 14 && !MainLogic.FirstEnterWorld;
                            if (bIsNewPlayer)
                            {
                                // 打开对话界面
                                NewGuideData.ShowQuestStartDialog();
                            }
                        }
                        else
                        {
                            Debug.LogError("RoomUI_Control ShowNewGuideArrow, NewPlayer can not be null.");
                        }
                        return;
                    }
                    else
                    {
                        if (NewGuideData.m_GuideBlocking)
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideMallDock, GuideArrowDir.Up, m_MainCamera, m_NewGuideMallTL, m_NewGuideMallBR);
                        }
                        else
                        {
                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideMallDock, GuideArrowDir.Up);
                        }
                    }
                }

                // Attaches the arrow stored by the Dance or Tradition branch. It is null when a
                // branch has already attached its own arrow or when no step applied.
                if (arrowTransform != null)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowTransform, GuideArrowDir.Down);
                }
            }
        }
    }

    bool SkipNewGuide()
    {
        // True while the room-specific Fairy or Lantern guide runs, and the general new-player
        // arrow stays hidden during that time.
        return IsFairyGuide() || IsLanternGuide();
    }

    bool IsFairyGuide()
    {
        return RoomData.RoomType == CreateRoomType.Fairy && DanceGroupFairyData.IsFairyRoomGuide();
    }

    bool IsLanternGuide()
    {
        return RoomData.RoomType == CreateRoomType.Lantern && LanternData.IsLanternRoomGuide();
    }

    void HideNewGuideArrow()
    {
        // Removes the arrow only for the Dance, Tradition and Mall steps, and only before the
        // guide quest is submitted.
        if (NewGuideData.m_GuideQuestState < (int)NewGuideQuestState.Submitted)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance ||
                NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition ||
                NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }

    bool NeedShowGuide()
    {
        // Starts as true and can only turn false. A finished room guide clears it, and a submitted
        // guide quest clears it. While the quest is pending, only the AddFriend,
        // ViewGuideTradition and GoodBye steps keep it true. With step NeedNot and no main player
        // it stays true.
        bool need = true;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            need &= !mainPlayer.RoleAttr.HasFinishGuide(GuideType.RoomGuide);
        }

        if (NewGuideData.m_CurrentGuideStep != NewGuideStep.NeedNot)
        {
            if (NewGuideData.m_GuideQuestState >= (int)NewGuideQuestState.Submitted)
            {
                need = false;
            }
            else
            {
                need &= (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend ||
                    NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition ||
                    NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGoodBye);
            }
        }

        return need;
    }

    void OnClickBtnSwitch()
    {
        // Does nothing unless the room has a positive cloth effect transform ID. With a New
        // package type the player is first asked to download the full package. Otherwise a
        // confirmed switch sends SwitchToOtherRoom with type 3, and OnSwitchToOtherRoom reports
        // any failure.
        if (RoomData.ClothEffectTransformID > 0)
        {
            if (CommonValue.s_PackageType == Package_Type.New)
            {
                ShowDownWholeTips();
            }
            else
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Room_SwitchMode"), OnSwitchMode);  
            }
        }
    }

    void OnClickSwitchToLantern()
    {
        // A confirmed switch sends type 4 through DoSwitchToLantern, and failures come back
        // through OnSwitchToLanternRoom.
        string strContent = SystemTips.GetTipsContent("NormalSwitchToLanternRoom");
        TipsBoxMgr.ShowYesNoTipsBox(strContent, DoSwitchToLantern);
    }

    void ShowDownWholeTips()
    {
        // The download tip uses the package size in its text and hands
        // PAutoUpdateLogic.DownloadPackage over as the yes action.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize), PAutoUpdateLogic.DownloadPackage);
    }

    void OnSwitchMode()
    {
        GameMsg_C2S_SwitchToOtherRoom msg = new GameMsg_C2S_SwitchToOtherRoom();
        msg.m_nOtherRoomType = 3;
        NetworkMgr.SendMsg(msg);
    }
    void DoSwitchToLantern()
    {
        GameMsg_C2S_SwitchToOtherRoom msg = new GameMsg_C2S_SwitchToOtherRoom();
        msg.m_nOtherRoomType = 4;
        NetworkMgr.SendMsg(msg);
    }

    void SetSwitchBtn()
    {
        // For the host exactly one of the two buttons is visible: the switch button when the
        // transform ID is non-zero, and the lantern button when it is zero. A non-host sees
        // neither. UpdateRoomHostInfo reruns this when host rights change.
        bool bActive = RoomData.ClothEffectTransformID != 0;
        bActive &= RoomData.IsHost;
        m_BtnSwitch.SetActive(bActive);
        bool bActive2 = RoomData.ClothEffectTransformID == 0;
        bActive2 &= RoomData.IsHost;
        m_BtnSwitchToLantern.SetActive(bActive2);
    }

    void OnSwitchToOtherRoom(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToOtherRoomResult msgBack = msg as GameMsg_S2C_SwitchToOtherRoomResult;
        if (msgBack != null)
        {
            // Error code 0 shows nothing. Any other code selects the tip key with that number
            // appended, so code 2 gives "Room_SwitchToAmusementError_2"; the lantern switch reply
            // below follows the same rule.
            if (msgBack.m_ErrorCode != 0)
            {
                string strContent = SystemTips.GetTipsContent("Room_SwitchToAmusementError_" + msgBack.m_ErrorCode.ToString());
                TipsBoxMgr.ShowOKTipsBox(strContent);
            }
        }
    }

    void OnSwitchToLanternRoom(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToNormalRoomResult msgBack = msg as GameMsg_S2C_SwitchToNormalRoomResult;
        if (msgBack != null)
        {
            if(msgBack.m_nErrorCode != 0)
            {
                string strContent = SystemTips.GetTipsContent("SwitchToLanternRoomFail_" + msgBack.m_nErrorCode.ToString());
                TipsBoxMgr.ShowOKTipsBox(strContent);
            }
        }
    }

    void QueryWhetherNeedCharge()
    {
        // Passed to BuyChallengeTimes as its callback. The yes answer goes to AskForCharge, which
        // opens recharge only when both the Recharge function switch and the system setting allow
        // it, and otherwise shows that recharge is closed.
        string strContent = SystemTips.GetTipsContent("Goods_AskForCharge");
        string strTipsBoxTitle = SystemTips.GetTipsContent("All_Recharge");
        TipsBoxMgr.ShowYesNoTipsBox(strContent, strTipsBoxTitle, AskForCharge);
    }

    void AskForCharge()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    /// <summary>
    /// True between StartTweenMenu and EndTweenMenu; _InitWnd clears it on each show.
    /// </summary>
    bool mInTweenMenu = false;
    void StartTweenMenu()
    {
        // Starting the menu tween also hides the lantern room's outer UI.
        mInTweenMenu = true;
        m_LanternRoom.HideOutUI();
    }

    void EndTweenMenu()
    {
        mInTweenMenu = false;
    }

    private void OnBoardToShow()
    {
        // The lantern vit control is hidden while the personal board shows and shown again when
        // the board hides. Outside Lantern rooms m_LanternVit is null, and both handlers do
        // nothing.
        if (m_LanternVit != null)
        {
            m_LanternVit.gameObject.SetActive(false);
        }
    }

    private void OnBoardToHide()
    {
        if (m_LanternVit != null)
        {
            m_LanternVit.gameObject.SetActive(true);
        }
    }
    void OnClickStarShow()
    {
        StarShowData.ShowBreifStarShow(UIID);
    }
    void InitStarShow()
    {
        // With the StarShow switch on, the entry is shown and the current tip state is applied at
        // once, which also refreshes the menu badge. With the switch off, the entry stays hidden.
        if (m_GoStarShow != null)
        {
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarShow))
            {
                m_GoStarShow.gameObject.SetActive(true);
                ShowStarShowTips(StarShowData.HasTips);
            }
            else
            {
                m_GoStarShow.gameObject.SetActive(false);
            }
        }
    }

    void ShowStarShowTips(bool isShowTips)
    {
        // Called from InitStarShow and through the StarShowData callback registered in _InitWnd.
        // The badge is refreshed even when the tip object is null.
        if (m_GoStarShowTips != null)
        {
            m_GoStarShowTips.SetActive(isShowTips);
        }
        RefreshMenuNew();
    }
}
