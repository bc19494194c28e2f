/*
 * Drives the live-room window in a Unity scene, keeping its labels, buttons, stage slots and
 * per-player download bars in step with RoomData. Awake resets the first four scene positions and
 * subscribes to click and drag events on the room scene's listener objects. Start registers the
 * server-message handlers, and OnShowWnd docks photo capture and the media player before drawing
 * the room. Button handlers send client requests, and the server replies come back to handlers
 * that either redraw from RoomData (ShowRoom, _ResetWnd) or show a tips box keyed by the server's
 * error string. The instance state shared across these paths is m_SelfRoomType, mOnDragPlayer and
 * the role-ID-to-progress-bar map.
 */
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;

public class LiveRoomUI_Ctrl : UIWnd
{
	#region sinagtone
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it holds the current window instance only while
	/// one exists and is null otherwise.
	/// </summary>
	public static LiveRoomUI_Ctrl roomcontrol = null;
    [SerializeField] private LiveRoomStatusBtn_Ctrl m_StatusBtnCtrl;                // 房间状态按钮控制
    [SerializeField] private LiveRoomUI_SetPlayer m_SetPlayerInfo;                  // 带房间设定玩家信息
    [SerializeField] private LiveRoomUI_OptionList m_OptionList;                    // 玩家子选项按钮控制
    [SerializeField] private LiveRoomVoteUI_Ctrl m_VoteCtrl;                        // 投票界面控制
    [SerializeField] private LiveRoomUI_GuestList m_GuestList;                      // 房客列表
    [SerializeField] private LiveRoomUI_SearchCtrl m_SearchCtrl;                    // 房间搜索
    [SerializeField] private UILabel mLabelTitle;
    [SerializeField] private Camera[] mUICameras;
    [SerializeField] private Transform m_CaptureDock;
    [SerializeField] private Transform m_MediaPlayerDock;
    [SerializeField] private Camera m_MainCamera;
    [SerializeField] private ChatUI_HSCtrl m_chatUI_HSCtrl;
    /// <summary>
    /// Enabled in Start; OnClickBlocking sends it the "OnClick" event.
    /// </summary>
    [SerializeField] private PlayMakerFSM m_FSM;
    [SerializeField] private UILabel m_LabelAudienceCount;                          // 围观该房间的人数
    [SerializeField] private AudioClip m_audioVIPEnterRoom;                         // VIP入场提示音
    /// <summary>
    /// Only cloned in OnPrepareRoom. The clones, not this object, go into
    /// m_PlayerDownLoadProgressMap.
    /// </summary>
    [SerializeField] private UI_ProgressBar m_preDownLoadProgress;


    /// <summary>
    /// Empties the four stage slots only when the current scene has stand positions and a
    /// RoomScene. Those slots then start blank until ShowRoom or UpdatePlayerState fills them from
    /// RoomData.
    /// </summary>
    protected override void Awake()
    {       
        base.Awake();
        roomcontrol = this;
        RoomScene roomScene = GetRoomScene();
        if (CSceneBehaviour.Current != null &&
            CSceneBehaviour.Current.StandPlayerPosition.Length > 0 &&
            roomScene != null)
        {
            // Slots 0-3 are the dancer positions. Empty/false/false is the same call
            // UpdatePlayerState makes for a vacant dancer slot.
            for (int i = 0; i < 4; i++)
            {
                roomScene.ClosePos(i);
                roomScene.ChangePlayerState(i, RoleRoomState.Empty, false, false);
            }
        }
        if (roomScene != null)
        {
            GameObject[] playerListeners = roomScene.GetEventListeners();
            if (playerListeners != null)
            {
                for (int i = 0; i < playerListeners.Length; i++)
                {
                    if (playerListeners[i] != null)
                    {
                        // These handlers are added with += on the listeners of the scene object,
                        // and OnDestroy removes them again.
                        UIEventListener.Get(playerListeners[i]).onClick += OnPlayerClick;
                        UIEventListener.Get(playerListeners[i]).onDrag += OnDragPlayer;
                    }
                }
            }

        }
    }
    /// <summary>
    /// Mirrors Awake. It clears the static handle and unsubscribes the same two handlers from
    /// whatever listeners GetEventListeners returns at this point.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        roomcontrol = null;
        RoomScene roomScene = GetRoomScene();
        if (roomScene != null)
        {
            GameObject[] playerListeners = roomScene.GetEventListeners();
            if (playerListeners != null)
            {
                for (int i = 0; i < playerListeners.Length; i++)
                {
                    if (playerListeners[i] != null)
                    {
                        UIEventListener.Get(playerListeners[i]).onClick -= OnPlayerClick;
                        UIEventListener.Get(playerListeners[i]).onDrag -= OnDragPlayer;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Runs after Awake. The AudioSource created here is the one PlayVIPSound plays through.
    /// OpenVoteSuc, LiveRoomEnterAudience and QuitLiveRoomSuc share OnUpdateInfo, which redraws the
    /// window and guest list from RoomData.
    /// </summary>
    private void Start()
    {
        m_FSM.enabled = true;

        m_audioSourceRoom = gameObject.AddComponent<AudioSource>();
        // HideAndDontSave keeps the added AudioSource out of the hierarchy view and out of scene
        // saving.
        m_audioSourceRoom.hideFlags = HideFlags.HideAndDontSave;
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LiveRoomEnterPlayer, OnPlayerEnterLiveRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LiveRoomEnterAudience, OnUpdateInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLiveRoomSuc, OnUpdateInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, OnChangePlayerStateSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnChangeStageInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoFail, OnChangeStageInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLiveRoomFail, OnQuitLiveRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickPlayerFail, OnKickPlayerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartRoomFail, OnStartRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CloseLiveRoomSuc, OnCloseLiveRoomSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CloseLiveRoomFail, OnCloseLiveRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SetDefaultClothStateRes, OnSetDefaultClothState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateLiveRoomDancerSuc, OnUpdateLiveRoomDancerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateLiveRoomDancerFail, OnUpdateLiveRoomDancerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SetDancerToAudienceFail, OnSetDancerToAudienceFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenVoteSuc, OnUpdateInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenVoteFail, OnUpdateVoteStateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_VoteSuc, OnVoteSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_VoteFail, OnVoteFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoleInfo, OnGetOtherPlayerInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PrepareRoom, OnPrepareRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PlayerDownloading, OnPlayerDownLoadProgress);           
    }

    /// <summary>
    /// Hides the settings, option, vote and search sub-panels, then redraws. mOnDragPlayer is reset
    /// so a drag left from an earlier showing cannot swallow the first player click.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false,
            new PhotoCaptureControl.StartPhotoCallback(OnStartPhotoCallback),
            new PhotoCaptureControl.FinishPhotoCallback(OnEndPhotoCallback));
        MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);

        m_SetPlayerInfo.gameObject.SetActive(false);
        m_OptionList.gameObject.SetActive(false);
        m_VoteCtrl.gameObject.SetActive(false);
        m_SearchCtrl.gameObject.SetActive(false);

        ShowRoom();
        ShowScreenChatWindow();

        mOnDragPlayer = false;
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Progress-bar clones are parented under player name areas in the scene, not under this
    /// window, so they are destroyed explicitly before the docks are detached.
    /// </summary>
    public override void OnHideWnd()
    {
        DestoryAllPlayerDownLoadProgressBar();
        PhotoCaptureControl.DettachPhotoCapture();
        MediaPlayerMgr.DettachMedia();
        base.OnHideWnd();
    }

    /// <summary>
    /// 显示房间
    /// </summary>
    void ShowRoom()
    {
        // Performs the same redraw as _ResetWnd. It also switches the scene to
        // RoomData.ChoosedScene and records m_SelfRoomType as the baseline
        // OnUpdateLiveRoomDancerSuc compares against.
        mLabelTitle.text = RoomData.RoomName;
        m_LabelAudienceCount.text = RoomData.AudienceCount().ToString();

        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        m_StatusBtnCtrl.SetDefaultClothState(RoomData.UseDefaultCloth);
        // With no RoomData.Me the buttons are laid out as for an audience member. Operators
        // additionally get the main-operator, vote and room-status state.
        if (RoomData.Me != null)
        {
            m_StatusBtnCtrl.SetBtnStatus(RoomData.Me.RoleType, RoomData.RoomStatus);
            if (RoomData.Me.RoleType == RoleRoomType.Operator)
            {
                m_StatusBtnCtrl.UpdateOperatorState(RoomData.IsMainOperator(RoomData.Me.RoleID), RoomData.HasMainOperator(), RoomData.OpenVote, RoomData.RoomStatus);
            }
        }
        else
        {
            m_StatusBtnCtrl.SetBtnStatus(RoleRoomType.Audience, RoomData.RoomStatus);
        }
        UpdateDancerState();
        UpdatePlayerState();

        if (CSceneBehaviour.Current != null)
        {
            RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                roomScene.ChangeScene(RoomData.ChoosedScene);                
            }
        }
        m_SelfRoomType = RoomData.SelfRoomType;
    }

    /// <summary>
    /// 只有LiveRoom场景可用
    /// </summary>
    RoomScene GetRoomScene()
    {
        // Returns null when there is no current scene behaviour or it has no RoomScene, so every
        // caller checks the result. Other methods in this class look the RoomScene up through
        // CSceneBehaviour.Current instead.
        RoomScene roomScene = null;
        if (CommonLogicData.CurrentSceneBehaviour != null)
        {
            roomScene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<RoomScene>();
        }

        return roomScene;
    }

    /// <summary>
    /// While a photo is taken, the chat scroll animation and all UI cameras are switched off.
    /// OnEndPhotoCallback turns them back on.
    /// </summary>
    void OnStartPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        SetUICamera(false);
    }
    void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        SetUICamera(true);
    }
    /// <summary>
    /// Disables both the Camera and its UICamera component, so the UI neither renders nor takes
    /// input. Null entries are logged and skipped, and the remaining cameras are still toggled.
    /// </summary>
    void SetUICamera(bool isVisible)
    {
        int uiCamCount = mUICameras.Length;
        for (int i = 0; i < uiCamCount; i++)
        {
            Camera cam = mUICameras[i];
            if (cam != null)
            {
                cam.enabled = isVisible;
                cam.gameObject.GetComponent<UICamera>().enabled = isVisible;
            }
            else
            {
                Debug.LogError("LiveRoomUI_Ctrl SetUICamera failed.Camera can not be null.");
            }
        }
    }

    /// <summary>
    /// Redraws from RoomData like ShowRoom, but leaves the scene and m_SelfRoomType alone. Handlers
    /// can therefore still detect a role-type change after calling it.
    /// </summary>
    void _ResetWnd()
    {
        mLabelTitle.text = RoomData.RoomName;
        m_LabelAudienceCount.text = RoomData.AudienceCount().ToString();

        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel);
        m_StatusBtnCtrl.SetDefaultClothState(RoomData.UseDefaultCloth);
        if (RoomData.Me != null)
        {
            m_StatusBtnCtrl.SetBtnStatus(RoomData.Me.RoleType, RoomData.RoomStatus);
            if (RoomData.Me.RoleType == RoleRoomType.Operator)
            {
                m_StatusBtnCtrl.UpdateOperatorState(RoomData.IsMainOperator(RoomData.Me.RoleID), RoomData.HasMainOperator(), RoomData.OpenVote, RoomData.RoomStatus);
            }
        }
        else
        {
            m_StatusBtnCtrl.SetBtnStatus(RoleRoomType.Audience, RoomData.RoomStatus);
        }
        UpdateDancerState();
        UpdatePlayerState();
    }
    /// <summary>
    /// 道具面板
    /// </summary>
    void OnClickItemBagBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_itembag, UIID, UIID);
    }

    void OnClickMallBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_mall, UIID, UIID);
    }

    void OnClickSetBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_musicchoose, null);        
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    void OnClickBackBtn()
    {
        // Only the Yes button sends the quit request. Declining does nothing.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Room_LeaveRoom"), OnBackYesCallback, null);
    }

    void OnBackYesCallback()
    {
        // A failure comes back through OnQuitLiveRoomFail, and success (QuitLiveRoomSuc) goes
        // through OnUpdateInfo.
        NetworkMgr.SendMsg(new GameMsg_C2S_QuitLiveRoom
        {
            m_nQuitTo = 2
        });        
    }

    void OnClickCloseRoom()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LiveRoom_CloseRoom"), OnCloseRoomCallBack, null);
    }

    void OnCloseRoomCallBack()
    {

        // The reply arrives as CloseLiveRoomSuc (a countdown tip and redraw) or CloseLiveRoomFail
        // (an error tip).
        GameMsg_C2S_CloseLiveRoom req = new GameMsg_C2S_CloseLiveRoom();
        NetworkMgr.SendMsg(req);
    }
    
    /// <summary>
    /// Acts as a toggle: Ready requests Wait, and any other state requests Ready. RoomData.Me must
    /// be set, since it is read without a check.
    /// </summary>
    void OnClickReadyBtn()
    {
        if (RoleRoomState.Ready == RoomData.Me.RoleState)
        {
            RequestChangeState(false);
        }
        else
        {
            RequestChangeState(true);
        }
    }

    /// <summary>
    /// Forwards the click to the FSM as its "OnClick" event, then lets the option list hide itself.
    /// </summary>
    void OnClickBlocking()
    {
        m_FSM.Fsm.Event("OnClick");
        m_OptionList.OnHideObject();
    }

    /// <summary>
    /// The server answers with ChangeRoleRoomStateSuc, handled by OnChangePlayerStateSuc, which
    /// repaints the slots and the dancer button.
    /// </summary>
    void RequestChangeState(bool ready)
    {

        NetworkMgr.SendMsg(new GameMsg_C2S_ChangeRoleRoomState
        {
            m_RoomType = (byte)RoomData.RoomType,
            m_nRoleRoomState = ready ? (byte)RoleRoomState.Ready : (byte)RoleRoomState.Wait
        });
    }

    void OnClickSetPlayerBtn()
    {
        m_SetPlayerInfo.gameObject.SetActive(true);
    }

    void OnClickGuestBtn()
    {
        InitGuestList();
    }

    void InitGuestList()
    {
        m_GuestList.InitGuestList();
    }

    void OnClickStartBtn()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_StartRoom
        {
            m_nRoomType = (byte)RoomData.RoomType
        });
    }
    void OnClickViewScoreBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_liveroomscore, null);
    }

    /// <summary>
    /// Clicks on the local player's own entry are ignored. Any other guest opens the option menu
    /// anchored at the clicked item's transform.
    /// </summary>
    public void OnClickGuestItem(LiveRoomUI_GuestItem item)
    {
        //观众名单的点击
        if (item != null && !CommonLogicData.IsMainPlayer(item.m_GuestInfo.RoleID))
        {
            // 打开选项子菜单
            m_OptionList.ShowOptionList(item.transform, item.m_GuestInfo,
                 RoomData.Me, RoomData.SelfRoomType);
        }
    }

    void OnClickSearch()
    {
        m_SearchCtrl.gameObject.SetActive(true);
    }

    void OnClickOpenVoteBtn()
    {
        SendVoteMsg(false);
    }

    void OnClickCloseVoteBtn()
    {
        SendVoteMsg(true);
    }

    /// <summary>
    /// The flag goes into the message unchanged. Success returns as OpenVoteSuc, which redraws
    /// through OnUpdateInfo; failure shows the server's error tip.
    /// </summary>
    void SendVoteMsg(bool openVote)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_OpenVote
        {
            m_OpenVote = openVote
        });
    }

    /// <summary>
    /// Plays the sound only for a VIP whose level has privilege info with the enter-room sound flag
    /// set. PlayOneShot lets several arrivals overlap instead of cutting each other off.
    /// </summary>
    public void PlayVIPSound(bool bIsVIP, ushort nVIPLevel)
    {
        if (bIsVIP)
        {
            CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
            if (info != null && info.m_bEnterRoomSoundEffe)
            {
                m_audioSourceRoom.PlayOneShot(m_audioVIPEnterRoom);
            }
        }

    }

    /// <summary>
    /// Added in Start, so PlayVIPSound must not run before Start.
    /// </summary>
    AudioSource m_audioSourceRoom;

    #endregion

    #region message process

    /// <summary>
    /// Plays the VIP sound, then loads the entry effect only if the player's scene object is
    /// already known to RoomData. It finishes with a full window redraw.
    /// </summary>
    void OnPlayerEnterLiveRoom(GameMsgBase msg)
    {
        GameMsg_S2C_LiveRoomEnterPlayer Msg = msg as GameMsg_S2C_LiveRoomEnterPlayer;
        PlayVIPSound(Msg.m_PlayerInfo.m_bIsVIP, Msg.m_PlayerInfo.m_nVIPLevel);
        PlayerBase player = RoomData.GetRoomPlayerByID(Msg.m_PlayerInfo.m_nRoleID);
        if (player != null)
        {
            player.LoadVIPEnterRoomEffect();
        }
        _ResetWnd();
    }

    /// <summary>
    /// Reads the new song and scene from RoomData rather than from the message, so RoomData must
    /// already hold the change when this runs.
    /// </summary>
    void OnChangeStageInfoSuc(GameMsgBase msg)
    {
        m_StatusBtnCtrl.UpdateStageInfo(RoomData.ChoosedSongName, RoomData.ChoosedSongMode, RoomData.ChoosedSongLevel); 
        if (CSceneBehaviour.Current != null)
        {
            RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                roomScene.ChangeScene(RoomData.ChoosedScene);
            }
        }
    }

    /// <summary>
    /// The failure handlers here and below share one pattern: the server's m_strError is a tips key
    /// resolved through SystemTips and shown in an OK box.
    /// </summary>
    void OnChangeStageInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMusicInfoFail fail = msg as GameMsg_S2C_ChangeMusicInfoFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    void OnQuitLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_QuitLiveRoomFail fail = msg as GameMsg_S2C_QuitLiveRoomFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    void OnKickPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_KickPlayerFail fail = msg as GameMsg_S2C_KickPlayerFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    void OnStartRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_StartRoomFail fail = msg as GameMsg_S2C_StartRoomFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    /// <summary>
    /// The first format argument, the room name, is left empty. The second is the countdown
    /// formatted by GetCdTime.
    /// </summary>
    void OnCloseLiveRoomSuc(GameMsgBase msg)
    {
        GameMsg_S2C_CloseLiveRoomSuc closeRoomMsg = msg as GameMsg_S2C_CloseLiveRoomSuc;

        string closeTips = SystemTips.GetTipsContent("LiveRoom_CloseTips",
            new string[]
            { 
                string.Empty,   //房间名字不显示
                GetCdTime(closeRoomMsg.m_nCountDownTime)
            });
        TipsBoxMgr.ShowOKTipsBox(closeTips, null);
        _ResetWnd();
    }

    /// <summary>
    /// Returns an empty string when times is 0 or negative. Otherwise days are folded into the hour
    /// field. For example, if GameTime reports Day 1, Hour 2, Minute 3, Second 4, the result is
    /// "26:03:04". D2 pads to at least two digits, so 5 becomes "05" and 100 stays "100".
    /// </summary>
    string GetCdTime(float times)
    {
        string str = string.Empty;
        if (times > 0)
        {
            GameTime time = new GameTime(times);
            str = (time.Hour + time.Day * 24).ToString("D2") + ":" + time.Minute.ToString("D2") + ":" + time.Second.ToString("D2");
        }
        return str;
    }
    void OnCloseLiveRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_CloseLiveRoomFail fail = msg as GameMsg_S2C_CloseLiveRoomFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }


    /// <summary>
    /// Baseline role type taken in ShowRoom. When a dancer update changes it, the tip key is built
    /// from the enum name, e.g. "LiveRoom_ChangeTypeDancer".
    /// </summary>
    RoleRoomType m_SelfRoomType;
    /// <summary>
    /// Even when an error is shown, the checkbox is still set from m_bUseDefaultCloth in the reply,
    /// so it reflects the value the server sent.
    /// </summary>
    void OnSetDefaultClothState(GameMsgBase msg)
    {
        GameMsg_S2C_SetDefaultClothStateRes msgRes = msg as GameMsg_S2C_SetDefaultClothStateRes;
        if (msgRes.m_strError != string.Empty)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgRes.m_strError), null);
        }
        m_StatusBtnCtrl.SetDefaultClothState(msgRes.m_bUseDefaultCloth);
    }

    /// <summary>
    /// Redraws first, so RoomData.SelfRoomType is compared with the stored baseline. The tip
    /// appears only when the role type actually changed, and the baseline moves to the new value.
    /// </summary>
    void OnUpdateLiveRoomDancerSuc(GameMsgBase msg)
    {
        _ResetWnd();
        InitGuestList();
        if (RoomData.SelfRoomType != m_SelfRoomType)
        {
            m_SelfRoomType = RoomData.SelfRoomType;
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_ChangeType" + m_SelfRoomType.ToString()), null);
        }        
    }

    void OnUpdateLiveRoomDancerFail(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateLiveRoomDancerFail fail = msg as GameMsg_S2C_UpdateLiveRoomDancerFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    void OnSetDancerToAudienceFail(GameMsgBase msg)
    {
        GameMsg_S2C_SetDancerToAudienceFail fail = msg as GameMsg_S2C_SetDancerToAudienceFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    void OnUpdateVoteStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_OpenVoteFail fail = msg as GameMsg_S2C_OpenVoteFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    /// <summary>
    /// Shared by several server messages: repaints the window and rebuilds the guest list from
    /// RoomData.
    /// </summary>
    void OnUpdateInfo(GameMsgBase msg)
    {        
        _ResetWnd();
        InitGuestList();
    }

    /// <summary>
    /// Repaints only the stage slots and the dancer's ready button; labels and other buttons are
    /// left as they are.
    /// </summary>
    void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        UpdatePlayerState();
        UpdateDancerState();
    }

    void OnVoteSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_VoteSuc"), null);
    }

    void OnVoteFail(GameMsgBase msg)
    {
        GameMsg_S2C_VoteFail fail = msg as GameMsg_S2C_VoteFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_strError), null);
    }

    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }

    /// <summary>
    /// Maps a role ID to its download bar. OnPrepareRoom fills it, OnPlayerDownLoadProgress updates
    /// it, and DestoryAllPlayerDownLoadProgressBar empties it. Dictionary.Add throws on a repeated
    /// key, so the map must be cleared before OnPrepareRoom runs again for the same players.
    /// </summary>
    Dictionary<uint, UI_ProgressBar> m_PlayerDownLoadProgressMap = new Dictionary<uint, UI_ProgressBar>();

    /// <summary>
    /// Deactivates the status buttons, then gives each occupied slot a bar. This covers four dancer
    /// slots at scene positions 0-3 and four audience slots at positions 4-7. A bar is made only
    /// when both the scene player object and its RoomData entry exist.
    /// </summary>
    void OnPrepareRoom(GameMsgBase msg)
    {
        m_StatusBtnCtrl.BtnActiveStatus(m_SelfRoomType, false);
        RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
        if (roomScene != null)
        {
            for (int i = 0; i < 4; i++)
            {
                bool isCreateBar = false;

                // 0 - 3 舞者，4 -7 观众
                PlayerBase playerBase = RoomData.GetRoomPlayerByPos(i);
                // Dancer slot i sits at the same scene position i.
                RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (roomPlayer != null && playerBase != null)
                {
                    isCreateBar = true;
                }
                else
                {
                    Debug.Log("RoomUI_Control OnPrepareRoom,PlayerBase == null is " + (playerBase == null) + " , RoomPlayer == null is " + (roomPlayer == null));
                }

                if (isCreateBar)
                {
                    GameObject ProgressBarClone = (GameObject)Instantiate(m_preDownLoadProgress.gameObject);

                    if (ProgressBarClone != null)
                    {
                        // Assigning transform.parent keeps the world transform, so scale, rotation
                        // and position are set afterwards to place the bar relative to the
                        // player's name area. The bar then follows that player's title.
                        ProgressBarClone.transform.parent = playerBase.RoleTitle.RoleNameAreaObject.transform;

                        ProgressBarClone.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

                        ProgressBarClone.transform.localEulerAngles = Vector3.zero;

                        ProgressBarClone.transform.localPosition = new Vector3(0f, 0.16f, 0f);

                        UI_ProgressBar progressBar = ProgressBarClone.GetComponent<UI_ProgressBar>();

                        if (progressBar != null)
                        {
                            progressBar.InitProgressBar(0.3f);
                            m_PlayerDownLoadProgressMap.Add(roomPlayer.RoleID, progressBar);
                        }
                    }
                }
            }
            for (int i = 0; i < 4; i++)
            {
                bool isCreateBar = false;

                // 0 - 3 舞者，4 -7 观众
                PlayerBase playerBase = RoomData.GetRoomPlayerByPos(i + 4);
                RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Audience, i);
                if (roomPlayer != null && playerBase != null)
                {
                    isCreateBar = true;
                }
                if (isCreateBar)
                {
                    GameObject ProgressBarClone = (GameObject)Instantiate(m_preDownLoadProgress.gameObject);

                    if (ProgressBarClone != null)
                    {
                        ProgressBarClone.transform.parent = playerBase.RoleTitle.RoleNameAreaObject.transform;

                        ProgressBarClone.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

                        ProgressBarClone.transform.localEulerAngles = Vector3.zero;

                        ProgressBarClone.transform.localPosition = new Vector3(0f, 0.16f, 0f);

                        UI_ProgressBar progressBar = ProgressBarClone.GetComponent<UI_ProgressBar>();

                        if (progressBar != null)
                        {
                            progressBar.InitProgressBar(0.3f);
                            m_PlayerDownLoadProgressMap.Add(roomPlayer.RoleID, progressBar);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Progress for a role with no bar, such as a slot skipped in OnPrepareRoom, is ignored. The
    /// value is passed to the bar unchanged.
    /// </summary>
    void OnPlayerDownLoadProgress(GameMsgBase msg)
    {
        GameMsg_S2C_PlayerDownloading msgP = (GameMsg_S2C_PlayerDownloading)msg;

        if (m_PlayerDownLoadProgressMap.ContainsKey(msgP.m_nRoleID))
        {
            m_PlayerDownLoadProgressMap[msgP.m_nRoleID].SetTargetPercent(msgP.m_nProgress);
        }
    }

    /// <summary>
    /// Skips bars whose objects are already destroyed, then clears the map so the next
    /// OnPrepareRoom can add the same role IDs again.
    /// </summary>
    public void DestoryAllPlayerDownLoadProgressBar()
    {
        foreach (KeyValuePair<uint, UI_ProgressBar> kvp in m_PlayerDownLoadProgressMap)
        {
            if (kvp.Value != null)
            {
                DestroyObject(kvp.Value.gameObject);
            }
        }

        m_PlayerDownLoadProgressMap.Clear();
    }
    #endregion

    #region room status


    /// <summary>
    /// Sends the full dancer ID list in one request. The result returns as UpdateLiveRoomDancerSuc
    /// or Fail.
    /// </summary>
    public void UpdatePlayer(uint[] roleId)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_UpdateLiveRoomDancer
        {
            mDancerRoldId = roleId
        });
    }

    public void OnVotePlayer(RoomPlayer player)
    {
        if (m_VoteCtrl != null)
        {
            m_VoteCtrl.gameObject.SetActive(true);
            m_VoteCtrl.ShowVote(player);
        }
    }

    /// <summary>
    /// A dancer is demoted to audience, and an audience member is kicked by type, position and ID.
    /// Any other role type sends nothing.
    /// </summary>
    public void OnKickoutPlayer(RoomPlayer player)
    {
        if (player.RoleType == RoleRoomType.Dancer)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_SetDancerToAudience
            {
                mDancerRoldId = player.RoleID
            });
        }
        else if (player.RoleType == RoleRoomType.Audience)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_KickPlayer
            {
                m_nRoleRoomType = (byte)player.RoleType,
                m_nRoleRoomPos = (byte)player.RolePos,
                m_nRoleID = player.RoleID
            });
        }
    }

    /// <summary>
    /// The server's reply is handled by OnSetDefaultClothState, which sets the checkbox from the
    /// returned value.
    /// </summary>
    public void RequestSetDefaultCloth(bool isCheck)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_SetDefaultClothState
        {
            m_bUseDefaultCloth = isCheck
        });
    }
    /// <summary>
    /// Only a local player in the Dancer role has their own ready state shown on the status button.
    /// </summary>
    void UpdateDancerState()
    {
        if (m_StatusBtnCtrl != null && RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer)
        {
            m_StatusBtnCtrl.UpdatePlayerState(RoomData.Me.RoleState);
        }        
    }

    #endregion

    #region roomUI
    /// <summary>
    /// Refreshes the small and horn chat lists when the window is shown, so messages received while
    /// it was hidden appear.
    /// </summary>
    void ShowScreenChatWindow()
    {
        if (m_chatUI_HSCtrl != null)
        {
            m_chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            m_chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }
    #endregion

    #region scene control

    //滑动时的选项列表控制
    bool mOnDragPlayer;
    /// <summary>
    /// Only raises the flag. OnPlayerClick reads and resets it, so the click that ends a drag does
    /// not open the menu.
    /// </summary>
    void OnDragPlayer(GameObject go, Vector2 delata)
    {
        mOnDragPlayer = true;
    }

    //打开选项列表
    void OnPlayerClick(GameObject obj)
    {
        // The flag is reset at the end whatever path runs, so only the single click following a
        // drag is swallowed. Clicking the local player or an empty slot closes an open option
        // menu.
        if (!mOnDragPlayer)
        {
            Room_PlayerPosition positon = obj.GetComponent<Room_PlayerPosition>();
            if (positon != null)
            {
                // 获取对应位置玩家数据
                RoomPlayer player = RoomData.GetPlayerInfoByPos(positon.PlayerType, positon.PlayerPos);
                if (player != null && player != RoomData.Me)
                {
                    // The slot's world position is projected to the screen through the scene
                    // camera, then back into world space through m_MainCamera. HeadOffset is then
                    // added locally, and the list's original local z is restored, so the temporary
                    // -150 z never persists.
                    float connect_z = m_OptionList.transform.localPosition.z;
                    if (CommonLogicData.CurrentSceneCamera != null && m_MainCamera != null)
                    {
                        // 坐标转换
                        Vector3 pp = CommonLogicData.CurrentSceneCamera.WorldToScreenPoint(positon.transform.position);
                        Vector3 ee = m_MainCamera.ScreenToWorldPoint(pp);
                        ee.z = -150f;
                        m_OptionList.transform.position = ee;
                    }
                    // Applied even when either camera is missing, in which case the offset adds to
                    // wherever the list was last placed.
                    m_OptionList.transform.localPosition += positon.HeadOffset;
                    Vector3 loc = m_OptionList.transform.localPosition;
                    loc.z = connect_z;
                    m_OptionList.transform.localPosition = loc;

                    m_OptionList.ShowOptionList(player, RoomData.Me, RoomData.SelfRoomType);
                }
                else
                {
                    if (m_OptionList.gameObject.activeSelf)
                    {
                        DisablePlayerSubMenu();
                    }
                }
            }
        }
        mOnDragPlayer = false;
    }

    /// <summary>
    /// Hides the player option menu.
    /// </summary>
    void OnClickBlock()
    {
        DisablePlayerSubMenu();
    }

    void DisablePlayerSubMenu()
    {
        m_OptionList.gameObject.SetActive(false);
    }

    /// <summary>
    /// Repaints only the four dancer slots: occupied ones take the player's state and host flag,
    /// and vacant ones are set Empty. Audience positions are not touched here.
    /// </summary>
    void UpdatePlayerState()
    {
        if (CSceneBehaviour.Current != null)
        {
            RoomScene scene = CSceneBehaviour.Current.GetComponent<RoomScene>();
            if (scene != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    RoomPlayer player = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                    if (player != null)
                    {
                        scene.ChangePlayerState(i, player.RoleState, player.IsHost, true);
                    }
                    else
                    {
                        scene.ChangePlayerState(i, RoleRoomState.Empty, false, false);
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Opens the hotness ranking window with HotType.Room as its argument.
    /// </summary>
    void OnClickHot()
    {
        UIMgr.ShowUISync(UIFlag.ui_liveroomdancerhot, HotType.Room);
    }
}
