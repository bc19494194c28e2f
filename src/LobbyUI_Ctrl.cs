/*
 * Drives the lobby window, where the player browses, searches, creates, joins and queues for two
 * kinds of rooms, normal and lantern, while the player model, chat, media and guide arrows are
 * shown around them. Showing the window builds child prefabs, hides every sub-panel, subscribes to
 * guide and star-show events and sends an enter-lobby message; hiding reverses this and sends
 * exit-lobby. Room lists run in a loop: a room-list unit calls RequestSearch, a coroutine waits
 * for the filter gates and sends a list request for the current room type, and the server reply,
 * routed through handlers registered in Start, goes back to the stored unit while this class sets
 * the page label. Filter handlers change the shared fields (room type, song mode, zone,
 * waiting-only) and then rebuild the list through ReloadPage. LobbyToMatch runs the hand-off from
 * lobby to match as a chain of nested iterators.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using System.Collections;
using PrideLor.Client.Logic.StarShow;
using Messengers = PrideLor.Client.Common.Messengers;

/// <summary>
/// Window registered under UIFlag.ui_lobby; the instance that last ran Awake is exposed through
/// lobbycontrol until OnDestroy clears it.
/// </summary>
public class LobbyUI_Ctrl : UIMenuWnd
{
    /// <summary>
    /// Paged room list; ReinitList(m_PageCount) rebuilds it, and ShowList reuses it once HasInit is
    /// set.
    /// </summary>
    [SerializeField]
    private LobbyUI_DRoomList m_RoomList;
    /// <summary>
    /// Sub-panels are hidden by _InitWnd and activated on demand by the button handlers or by
    /// server replies such as the password request.
    /// </summary>
    [SerializeField]
    private LobbyUI_DCreateRoom m_CreateRoomUI;
    [SerializeField]
    private LobbyUI_DRoomPwd m_RoomPwdUI;
    [SerializeField]
    private LobbyUI_DMatchApply m_MatchApplyUI;
    [SerializeField]
    private LobbyUI_DMatchWait m_MatchWaitUI;
    [SerializeField]
    private LobbyUI_DFindRoom m_FindRoomUI;

    /// <summary>
    /// Room-type tabs; the checked state of the normal tab also decides whether new-player guide
    /// arrows are shown or hidden (see NeedShowGuide).
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_CheckNormalRoom;
    [SerializeField]
    private UICheckboxExtern m_CheckLanternRoom;

    /// <summary>
    /// The world positions of these two corners, together with m_MainCamera, bound the area where
    /// CreateUIRoleCamera renders the main player.
    /// </summary>
    [SerializeField]
    private Transform m_RoleTL;
    [SerializeField]
    private Transform m_RoleBR;
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private UILabel m_PageLabel;
    [SerializeField]
    private UILabel m_ModeLabel;
    [SerializeField]
    private Transform m_MediaPlayerDock;
    /// <summary>
    /// Anchors for the new-player guide arrow: the create button, with optional bounds for the
    /// blocking variant, the friend button and the close button.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideCreateDock;
    [SerializeField]
    private Transform m_NewGuideCreateTL;
    [SerializeField]
    private Transform m_NewGuideCreateBR;
    [SerializeField]
    private Transform m_NewGuideFriendDock;
    [SerializeField]
    private Transform m_NewGuideClose;

    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;

    [SerializeField]
    private Transform m_MsgBoxDock;

    [SerializeField]
    private UILabel m_lblCurrentLine;
    [SerializeField]
    private LanternLobbyGuide m_LanternLobbyGuide;
    [SerializeField]
    private GameObject m_GoGuideEffect;
    [SerializeField]
    private CreatePrefab m_PersonBoardControl;
    [SerializeField]
    private CreatePrefab m_PrefabHSCtrl;
    [SerializeField]
    private GameObject m_GoStarShow;
    [SerializeField]
    private GameObject m_GoStarShowTips;

    /// <summary>
    /// Set by ShowPlayer and cleared by HidePlayer; while it is non-null, a role camera created
    /// here still exists.
    /// </summary>
    private PlayerBase m_MainPlayer;
    /// <summary>
    /// The single room-list unit waiting for a list reply; replies that arrive while it is null are
    /// dropped.
    /// </summary>
    private LobbyUI_DRoomUnit m_RequestRoomUnit;
    /// <summary>
    /// Sent as m_bAudience when entering either kind of room.
    /// </summary>
    private bool m_BSpectator;
    /// <summary>
    /// When true, list requests send m_bAll = false, asking only for rooms in the waiting state.
    /// </summary>
    private bool m_BInWaiting;
    private int m_PageCount = 2;
    /// <summary>
    /// Gates polled every frame by RequestServerRoom; they start true, and the filter handlers only
    /// ever set them to true.
    /// </summary>
    private bool m_BModeReady = true;
    private bool m_BStateReady = true;
    /// <summary>
    /// Stays false until the first list request is sent; until then ReloadPage does nothing and the
    /// tab handlers show or build the list instead of reloading it.
    /// </summary>
    private bool m_BSearchReady;
    /// <summary>
    /// Sent as a byte in normal-room list requests; OnAllRoomChecked sets None together with the
    /// all-modes label.
    /// </summary>
    private SongMode m_CurSongMode;
    /// <summary>
    /// Chooses which message family search, enter and create use, and whether the lantern guide
    /// suppresses new-player arrows.
    /// </summary>
    private LobbyRoomType m_LobbyRoomType;
    /// <summary>
    /// Set by OnSeachRoomByZoneID and sent in lantern-room list requests.
    /// </summary>
    private byte m_nLanternZoneID;

    /// <summary>
    /// Created in CreatePrefab; ShowScreenChatWindow checks it for null before calling Init.
    /// </summary>
    ChatUI_HSCtrl chatUI_HSCtrl;

    private static LobbyUI_Ctrl s_LobbyControl = null;
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_lobby;
        }
    }
    public static LobbyUI_Ctrl lobbycontrol
    {
        get
        {
            return s_LobbyControl;
        }
    }
    public bool IsSpectator
    {
        get
        {
            return m_BSpectator;
        }
    }

    public LobbyRoomType CurLobbyType
    {
        get
        {
            return m_LobbyRoomType;
        }
    }

    /// <summary>
    /// Publishes the static instance first, then sets the visibility of the star-show entry once
    /// for this instance.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        s_LobbyControl = this;
        InitStarShow();
    }

    /// <summary>
    /// Clears the static reference, so lobbycontrol returns null after the window is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        s_LobbyControl = null;
    }

    /// <summary>
    /// Called from OnShowWnd before _InitWnd, so chatUI_HSCtrl already exists when
    /// ShowScreenChatWindow runs.
    /// </summary>
    private void CreatePrefab()
    {
		PersonalBoard_MainControl boardMainControl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
		 // The personal board is told which window owns it only if its prefab was created.
		 if (boardMainControl != null)
		 {
			boardMainControl.SetBelongUI(this);
		 }
         
		chatUI_HSCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
    }
    /// <summary>
    /// Order matters: prefabs, then window state, then the base show.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        CreatePrefab();
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    private void _InitWnd()
    {
        // If the lantern guide has not started yet, it moves to its first step.
        if (LanternData.CurLanternGuideStep == LanternGuideStep.none)
        {
            LanternData.GotoNextGuide();
        }
        // Both guide events call the same arrow refresh; OnHideWnd and OnRefreshWnd remove them,
        // so repeated inits do not stack listeners.
        Messengers.Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messengers.Messenger.AddListener("NewGuide_ShowGuideArrow_LobbyCreate", ShowNewGuideArrow);
        // A newly shown lobby starts with only the room list visible; every dialog panel is
        // closed.
        m_CreateRoomUI.gameObject.SetActive(false);
        m_RoomPwdUI.gameObject.SetActive(false);
        m_MatchApplyUI.gameObject.SetActive(false);
        m_MatchWaitUI.gameObject.SetActive(false);
        m_FindRoomUI.gameObject.SetActive(false);
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            m_lblCurrentLine.text = player.RoleAttr.CurLineName;
        }
        else
        {
            Debug.LogError("LobbyUI_Ctrl _InitWnd, PlayerBase can not be null.");
        }
        // If the normal tab is already checked, its handler is called directly; otherwise the tab
        // is checked immediately, so the lobby opens on the normal tab either way.
        if (m_CheckNormalRoom.isChecked)
        {
            OnCheckNormalRoom(true);
        }
        else
        {
            m_CheckNormalRoom.CheckedInstantly = true;
        }
        ShowNewGuideArrow();
        ShowPlayer();
        ShowScreenChatWindow();
        MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
        // The enter-lobby message goes out only after the UI and the player view are set up.
        EnterLobby();
        if (m_GoGuideEffect != null)
        {
            // The guide effect stays visible while the lantern guide is before step8.
            m_GoGuideEffect.SetActive(LanternData.CurLanternGuideStep < LanternGuideStep.step8);
        }
        // Paired with UnRegistOnChangeTips in OnHideWnd and OnRefreshWnd.
        StarShowData.RegistOnChangeTips(ShowStarShowTips);
    }

    /// <summary>
    /// Undoes _InitWnd: the player view, media and message-box docks, the lobby membership on the
    /// server, the guide arrow and both kinds of subscription.
    /// </summary>
    public override void OnHideWnd()
    {
        HidePlayer();
        MediaPlayerMgr.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        ExitLobby();
        HideNewGuideArrow();
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
        Messengers.Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messengers.Messenger.RemoveListener("NewGuide_ShowGuideArrow_LobbyCreate", ShowNewGuideArrow);
        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        // _InitWnd adds these again.
        Messengers.Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messengers.Messenger.RemoveListener("NewGuide_ShowGuideArrow_LobbyCreate", ShowNewGuideArrow);
        // The star-show callback is removed as well, because _InitWnd registers it again.
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
        _InitWnd();
        base.OnRefreshWnd();
    }

    /// <summary>
    /// Registers the eight server replies handled below once for this component, unlike the
    /// Messenger listeners, which are added on every show.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoomListRes, OnSearchResponse);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterRoomFail, OnEnterRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RoomRequirePwd, OnRoomRequirePwd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternRoomListRes, OnLanternSearchResponse);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateLanternRoomFail, OnCreateLanternRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternRoomFail, OnEnterLanternRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternRoomRequirePwd, OnLanternRoomRequirePwd);
    }

    /// <summary>
    /// The reply is ignored when no unit is waiting, for example after ReloadPage or DestorySearch
    /// cleared it.
    /// </summary>
    void OnSearchResponse(GameMsgBase msg)
    {
        if (m_RequestRoomUnit != null)
        {
            GameMsg_S2C_GetRoomListRes response = (msg as GameMsg_S2C_GetRoomListRes);
            if (response != null)
            {
                // Normal rooms are filled through a coroutine, while the lantern handler calls
                // InitLanternRooms directly.
                StartCoroutine(m_RequestRoomUnit.InitRooms(response.m_nCurPage, response.m_nTotalCount, response.m_RoomInfoList));
                int count = response.m_nTotalCount;
                // The page count is the total divided by six, rounded up, with a minimum of 1: 13
                // rooms gives 2 + 1 = 3 pages, 12 gives 2, and 0 gives 0, which is then raised to
                // 1.
                int page = count % 6 == 0 ? count / 6 : count / 6 + 1;
                if (page == 0)
                {
                    page++;
                }
                // m_nCurPage is zero-based, so the label receives it plus one, followed by the
                // page count.
                m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", string.Empty, (response.m_nCurPage + 1).ToString(), page.ToString());
            }
        }
    }

    void OnCreateRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateRoomFail response = (msg as GameMsg_S2C_CreateRoomFail);
        if (response != null)
        {
            // The server's error string is used as the key for the tip text.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(response.m_strError), null);
        }
    }

    void OnEnterRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterRoomFail response = (msg as GameMsg_S2C_EnterRoomFail);
        if (response != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(response.m_strError), null);
        }
    }

    /// <summary>
    /// Opens the password panel for the given room tagged NormalRoom; the lantern handler below
    /// opens the same panel tagged LanternRoom.
    /// </summary>
    void OnRoomRequirePwd(GameMsgBase msg)
    {
        GameMsg_S2C_RoomRequriePwd response = (msg as GameMsg_S2C_RoomRequriePwd);
        if (response != null)
        {
            m_RoomPwdUI.gameObject.SetActive(true);
            m_RoomPwdUI.Prepare(response.m_nRoomID, LobbyRoomType.NormalRoom);
        }
    }

    /// <summary>
    /// Same paging arithmetic as OnSearchResponse, applied to the lantern room list.
    /// </summary>
    void OnLanternSearchResponse(GameMsgBase msg)
    {
        if (m_RequestRoomUnit != null)
        {
            GameMsg_S2C_GetLanternRoomListRes response = (msg as GameMsg_S2C_GetLanternRoomListRes);
            if (response != null)
            {
                m_RequestRoomUnit.InitLanternRooms(response.m_nCurPage, response.m_nTotalCount, response.m_RoomInfoList);
                int count = response.m_nTotalCount;
                int page = count % 6 == 0 ? count / 6 : count / 6 + 1;
                if (page == 0)
                {
                    page ++;
                }
                m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", string.Empty, (response.m_nCurPage + 1).ToString(), page.ToString());
            }
        }
    }

    void OnCreateLanternRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateLanternRoomFail response = (msg as GameMsg_S2C_CreateLanternRoomFail);
        if (response != null)
        {
            // The key is built from the error type, so error type 3 looks up
            // "CreateLanternRoomFail_3".
            string strTip = SystemTips.GetTipsContent("CreateLanternRoomFail_" + response.m_nErrorType);
            TipsBoxMgr.ShowOKTipsBox(strTip, null);
        }
    }

    void OnEnterLanternRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterLanternRoomFail response = (msg as GameMsg_S2C_EnterLanternRoomFail);
        if (response != null)
        {
            // Same key scheme: error type 2 looks up "EnterLanternRoomFail_2".
            string strTip = SystemTips.GetTipsContent("EnterLanternRoomFail_" + response.m_nErrorType);
            TipsBoxMgr.ShowOKTipsBox(strTip, null);
        }
    }

    void OnLanternRoomRequirePwd(GameMsgBase msg)
    {
        GameMsg_S2C_LanternRoomRequriePwd response = (msg as GameMsg_S2C_LanternRoomRequriePwd);
        if (response != null)
        {
            m_RoomPwdUI.gameObject.SetActive(true);
            m_RoomPwdUI.Prepare(response.m_nRoomID, LobbyRoomType.LanternRoom);
        }
    }

    /// <summary>
    /// Caches the player so HidePlayer destroys the role camera on the same object; with no main
    /// player, nothing is rendered.
    /// </summary>
    private void ShowPlayer()
    {
        m_MainPlayer = CommonLogicData.MainPlayer;
        if(null != m_MainPlayer)
        {
			m_MainPlayer.CreateUIRoleCamera(m_RoleTL.position, m_RoleBR.position,m_MainCamera);
            m_ScrutinizeControl.TargetPlayer = m_MainPlayer;
        }
    }

    /// <summary>
    /// The null check and reset make repeat calls harmless; both LobbyToMatch and OnHideWnd call
    /// this.
    /// </summary>
    private void HidePlayer()
    {
        if(null != m_MainPlayer)
        {
            m_MainPlayer.DestroyUIRoleCamera();
            m_MainPlayer = null;
        }
    }

    private void EnterLobby()
    {
        GameMsg_C2S_EnterLobby msg = new GameMsg_C2S_EnterLobby();
        NetworkMgr.SendMsg(msg);
    }

    private void ExitLobby()
    {
        GameMsg_C2S_ExitLobby msg = new GameMsg_C2S_ExitLobby();
        NetworkMgr.SendMsg(msg);
    }

    void OnBackBtnClick()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Refreshes the page that is currently shown, without clearing the filters.
    /// </summary>
    void OnRefreshClick()
    {
        if (m_RoomList != null)
        {
            m_RoomList.RefreshCurrent();
        }
    }

    /// <summary>
    /// Acts only when the tab becomes checked; unchecking is left to the other tab's handler.
    /// </summary>
    void OnCheckNormalRoom(bool ischeck)
    {
        if (ischeck)
        {
            m_LobbyRoomType = LobbyRoomType.NormalRoom;
            // Leaving the lantern tab stops the lantern guide; the lantern handler resumes it.
            m_LanternLobbyGuide.OnGuideStop();
            Messengers.Messenger.Broadcast("NewGuide_ShowGuideArrow");
            // Before any search, the list is shown again or built; after one, ReloadPage rebuilds
            // it so the new request uses the new room type.
            if (!m_BSearchReady)
            {
                if (m_RoomList.HasInit)
                {
                    m_RoomList.ShowList();
                }
                else
                {
                    m_RoomList.ReinitList(m_PageCount);
                }
            }
            else
            {
                ReloadPage();
            }
            ShowNewGuideArrow();
        }
    }

    /// <summary>
    /// Mirror of OnCheckNormalRoom for lantern rooms.
    /// </summary>
    void OnCheckLanternRoom(bool ischeck)
    {
        if (ischeck)
        {
            m_LobbyRoomType = LobbyRoomType.LanternRoom;
            m_LanternLobbyGuide.OnGuideContinue();
            Messengers.Messenger.Broadcast("NewGuide_ShowGuideArrow");
            if (!m_BSearchReady)
            {
                if (m_RoomList.HasInit)
                {
                    m_RoomList.ShowList();
                }
                else
                {
                    m_RoomList.ReinitList(m_PageCount);
                }
            }
            else
            {
                ReloadPage();
            }
			ShowNewGuideArrow();
        }
    }

    void OnSpectatorChecked(bool ischeck)
    {
        m_BSpectator = ischeck ? true : false;
    }

    /// <summary>
    /// Raises the state gate and rebuilds the list so the waiting-only filter takes effect.
    /// </summary>
    void OnInWaitingChecked(bool ischeck)
    {
        m_BStateReady = true;
        m_BInWaiting = ischeck ? true : false;
        ReloadPage();
    }

    /// <summary>
    /// When no create-room step of the new-player guide is active, the lantern guide's confirm step
    /// is shown instead.
    /// </summary>
    void OnCreateBtnClick()
    {
        m_CreateRoomUI.gameObject.SetActive(true);
        m_CreateRoomUI.PrepareCreate(m_LobbyRoomType);
		if(!ShowGuideCreateRoom())
		{
			m_LanternLobbyGuide.ShowConfirmGuide();
		}
    }

    void OnClickFriendRecommendBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_friendrecommend, null);
    }

    void OnFindRoomBtnClick()
    {
        m_FindRoomUI.gameObject.SetActive(true);
        m_FindRoomUI.PrepareCreate(m_LobbyRoomType);
    }

    void OnMatchBtnClick()
    {
        m_MatchApplyUI.gameObject.SetActive(true);
        m_MatchApplyUI.PrepareMatchApply(m_LobbyRoomType);
    }

    void OnClickStarShow()
    {
        StarShowData.SendHeadlineMsg();
    }

    /// <summary>
    /// Sends the mode as a byte, opens the wait panel labelled with the mode name chosen in the
    /// apply panel, and records the ApplyAutoRoom event.
    /// </summary>
    public void RequestApplyMatch(SongMode mode)
    {
        GameMsg_C2S_ApplyMatch msg = new GameMsg_C2S_ApplyMatch();
        msg.m_nMode = (byte)mode;
        msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
        NetworkMgr.SendMsg(msg);
        m_MatchWaitUI.gameObject.SetActive(true);
        m_MatchWaitUI.SetChoosedInfo(m_MatchApplyUI.ModeName, LobbyRoomType.NormalRoom);
        GlobalFunc.SendUmengEventName("ApplyAutoRoom");
    }
    
    /// <summary>
    /// Lantern counterpart of RequestApplyMatch: it sends the zone and labels the wait panel with
    /// the zone name.
    /// </summary>
    public void RequestApplyLanternMatch(byte zoneID)
    {
        GameMsg_C2S_ApplyLanternMatch msg = new GameMsg_C2S_ApplyLanternMatch();
        msg.m_nZoneID = zoneID;
        msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
        NetworkMgr.SendMsg(msg);
        m_MatchWaitUI.gameObject.SetActive(true);
        m_MatchWaitUI.SetChoosedInfo(m_MatchApplyUI.ZoneName, LobbyRoomType.LanternRoom);
        GlobalFunc.SendUmengEventName("ApplyAutoRoom");
    }

    /// <summary>
    /// Only the two known room types send a cancel message; any other value sends nothing.
    /// </summary>
    public void RequestCancelMatch(LobbyRoomType roomType)
    {
        if (roomType == LobbyRoomType.NormalRoom)
        {
            GameMsg_C2S_CancelMatch msg = new GameMsg_C2S_CancelMatch();
            NetworkMgr.SendMsg(msg);
        }
        else if (roomType == LobbyRoomType.LanternRoom)
        {
            GameMsg_C2S_CancelLanternMatch msg = new GameMsg_C2S_CancelLanternMatch();
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// Every mode handler below follows the same pattern: open the mode gate, store the filter,
    /// rebuild the list and relabel it. None means no mode filter.
    /// </summary>
    public void OnAllRoomChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.None;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_AllMode");
    }

    public void OnTaikoModeChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.Taiko;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_TaikoMode");
    }

    public void OnTraditionModeChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.Tradition;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_TraditionMode");
    }

    public void OnOsuMideChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.Osu;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_OsuMode");
    }

    public void OnRhythmModeChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.Rhythm;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_RhythmMode");
    }

    public void OnHeartBeatModeChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.HeartBeat;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_HeartBeatMode");
    }

    public void OnAuditionModeChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.Audition;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_AuditionMode");
    }


    public void OnRainbowModeChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.Rainbow;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_RainbowMode");
    }

    public void OnSuperOusModeChecked()
    {
        m_BModeReady = true;
        m_CurSongMode = SongMode.SuperOsu;
        ReloadPage();
        m_ModeLabel.text = SystemTips.GetTipsContent("All_SuperOsuMode");
    }

    /// <summary>
    /// Lantern filter: the zone is stored for the next request, and the label shows the name passed
    /// in, not a tip key.
    /// </summary>
    public void OnSeachRoomByZoneID(byte zoneID, string zoneName)
    {
        m_nLanternZoneID = zoneID;
        m_ModeLabel.text = zoneName;
        ReloadPage();
    }

    public void OnFindRoomById(uint roomId)
    {
        RequestTryEnterRoom(roomId);
    }

    /// <summary>
    /// The current tab picks the message family; both send the room ID, the spectator flag and the
    /// phone OS.
    /// </summary>
    public void RequestTryEnterRoom(uint roomId)
    {
        if (m_LobbyRoomType == LobbyRoomType.NormalRoom)
        {
            GameMsg_C2S_TryEnterRoom msg = new GameMsg_C2S_TryEnterRoom();
            msg.m_nRoomID = roomId;
            msg.m_bAudience = m_BSpectator;
            msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            NetworkMgr.SendMsg(msg);
        }
        else if (m_LobbyRoomType == LobbyRoomType.LanternRoom)
        {
            GameMsg_C2S_TryEnterLanternRoom msg = new GameMsg_C2S_TryEnterLanternRoom();
            msg.m_nRoomID = roomId;
            msg.m_bAudience = m_BSpectator;
            msg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// Clears the stored unit only if it is the caller, so a unit being torn down cannot cancel a
    /// newer unit's pending reply.
    /// </summary>
    public void DestorySearch(LobbyUI_DRoomUnit roomUnit)
    {
        if (m_RequestRoomUnit == roomUnit)
        {
            m_RequestRoomUnit = null;
        }
    }

    /// <summary>
    /// Only one unit is tracked, and a later call replaces it; whichever unit is stored when the
    /// reply arrives receives it.
    /// </summary>
    public void RequestSearch(LobbyUI_DRoomUnit roomUnit)
    {
        m_RequestRoomUnit = roomUnit;
        StartCoroutine(RequestServerRoom(roomUnit.RoomPage));
    }

    /// <summary>
    /// Polls once per frame until both gates are open, then sends one list request for the current
    /// room type.
    /// </summary>
    IEnumerator RequestServerRoom(int nPage)
    {
        while (!m_BModeReady || !m_BStateReady)
            yield return null;
        
        // Set before sending, which from now on enables ReloadPage and the reload path of the tab
        // handlers.
        m_BSearchReady = true;

        if (m_LobbyRoomType == LobbyRoomType.NormalRoom)
        {
            GameMsg_C2S_GetRoomList msg = new GameMsg_C2S_GetRoomList();
            // Sends m_bAll = true unless the waiting-only filter is on.
            msg.m_bAll = !m_BInWaiting;
            msg.m_nMode = (byte)m_CurSongMode;
            // The page is narrowed to a byte for normal rooms and to a ushort for lantern rooms.
            msg.m_nPage = (byte)nPage;
            NetworkMgr.SendMsg(msg);
        }
        else if (m_LobbyRoomType == LobbyRoomType.LanternRoom)
        {
            GameMsg_C2S_GetLanternRoomList msg = new GameMsg_C2S_GetLanternRoomList();
            msg.m_bAll = !m_BInWaiting;
            msg.m_nZoneID = m_nLanternZoneID;
            msg.m_nPage = (ushort)nPage;
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// Does nothing before the first search; clearing the stored unit drops any reply to the
    /// earlier request until a unit calls RequestSearch again.
    /// </summary>
    private void ReloadPage()
    {
        if (m_RoomList != null && m_BSearchReady)
        {
            m_RequestRoomUnit = null;
            m_RoomList.ReinitList(m_PageCount);
        }
    }

    /// <summary>
    /// Each step is an iterator advanced by MoveNext inside this coroutine, one frame per step;
    /// values the inner iterators yield are discarded, so only a single frame passes per MoveNext.
    /// </summary>
    public IEnumerator LobbyToMatch(byte[] stageInfo)
    {
        RoomData.HasInMatch = true;
        IEnumerator itor = LoadingStageMgr.Instance.ShowLoadingStage();
        while (itor.MoveNext())
        {
            yield return null;
        }
        MediaPlayerMgr.StopMusic();
		// The role camera is released before every UI is destroyed.
		HidePlayer();
        itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Downloads are stopped after the room players are created and before the match is loaded.
        WWWDownLoader.StopAll();
        itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }
        LoadingStageMgr.Instance.OnDestroyUI();
    }

    void ClickWorldBtn()
    {
        UIMgr.CloseUI(this);
    }

    void ClickMallBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_mall, null, UIID);
    }

    /// <summary>
    /// With HasInit false, the next tab switch before a search calls ReinitList instead of
    /// ShowList.
    /// </summary>
    public void ResetRoomList()
    {
        m_RoomList.HasInit = false;
    }

    private void ShowScreenChatWindow()
    {
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.Init();
        }
    }

    #region NewGuide

    /// <summary>
    /// Arrow logic runs only while the guide quest is not completed and NeedShowGuide(true) holds,
    /// which requires the normal tab to be checked.
    /// </summary>
    private void ShowNewGuideArrow()
    {
		// While the lantern guide runs on the lantern tab, any new-player arrow is removed.
		if(SkipNewGuide())
		{
			DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
			return;
		}
    	if (NewGuideData.m_GuideQuestState < QuestSubState.COMPLETED)
        {
            if (NeedShowGuide(true))
            {
                // At the add-friend step, when the quest UI is closed and the dialog has not been
                // shown yet, the quest dialog is shown if the player is at level 14 or below and
                // this is not the first world entry; either way no arrow is attached.
                if (NeedShowDialog() && !UIMgr.IsUIShowing(UIFlag.ui_quest) && !NewGuideData.m_HasShowDialog)
                {
                    PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
                    bool showDialog = player != null && player.RoleAttr.Level <= 14 && !MainLogic.FirstEnterWorld;
                    if (showDialog)
                    {
                        NewGuideData.ShowQuestStartDialog();
                    }
                    return;
                }
                if (ShowGuideCreateRoom())
                {
                    // A blocking guide passes the camera and the create-button bounds along with
                    // the dock.
                    if (NewGuideData.m_GuideBlocking)
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCreateDock, GuideArrowDir.Right, m_MainCamera, m_NewGuideCreateTL, m_NewGuideCreateBR);
                    }
                    else
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCreateDock, GuideArrowDir.Right);
                    }
                }
                else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideFriendDock, GuideArrowDir.Right);
                }
                else if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMagicArray)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideClose, GuideArrowDir.Down);
                }
            }
            else
            {
                HideNewGuideArrow();
            }
        }
    }

	/// <summary>
	/// At present only the lantern guide causes the new-player arrow to be skipped.
	/// </summary>
	private bool SkipNewGuide()
	{
		return IsLanternGuide();
	}

	private bool IsLanternGuide()
	{
		return (m_LobbyRoomType == LobbyRoomType.LanternRoom && LanternData.IsLanternGuiding());
	}

    /// <summary>
    /// Removes the arrow only when a guided step is active and the normal tab is unchecked, because
    /// NeedShowGuide(false) requires isChecked to be false.
    /// </summary>
    private void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < QuestSubState.COMPLETED)
        {
            if (NeedShowGuide(false))
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }

    /// <summary>
    /// The step condition must hold and the normal tab state must equal show. At step GuideDance
    /// with the tab checked, show = true gives true and show = false gives false.
    /// </summary>
    private bool NeedShowGuide(bool show)
    {
        return (ShowGuideCreateRoom()
				|| NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend
                || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMagicArray)
			   && m_CheckNormalRoom.isChecked == show;
    }

    /// <summary>
    /// The create-room arrow applies to the GuideDance and GuideTradition steps.
    /// </summary>
    private bool ShowGuideCreateRoom()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance
                || NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition;
    }

    /// <summary>
    /// Only the add-friend step opens the quest-start dialog.
    /// </summary>
    private bool NeedShowDialog()
    {
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// The star-show entry is shown only when its function switch is on; the tips badge then starts
    /// from StarShowData.HasTips.
    /// </summary>
    private void InitStarShow()
    {
        if (m_GoStarShow != null)
        {
            if (PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarShow))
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

    /// <summary>
    /// Also registered as the StarShowData change callback in _InitWnd.
    /// </summary>
    private void ShowStarShowTips(bool isShowTips)
    {
        if (m_GoStarShowTips != null)
        {
            m_GoStarShowTips.SetActive(isShowTips);
        }
    }
}
