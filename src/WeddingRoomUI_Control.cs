/*
 * Runs the wedding room window. On show it creates the personal board and chat prefabs. On show
 * and refresh it docks the shared message box, media player and photo capture widgets into this
 * window's anchors and fills the room header from the static MyWeddingRoomData. Buttons send
 * client-to-server requests through NetworkMgr. Server replies reach handlers registered once in
 * Start, which redraw the guest list, guest count and host buttons or show error tips. Update
 * polls the remaining wedding time each frame until it hits zero, and a messenger event toggles
 * the vehicle UI while the component is enabled.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Network.Wedding;
using UnityEngine; using System;





public class WeddingRoomUI_Control : UIMenuWnd
{
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_weddingroom;
        }
    }

    [SerializeField]
    private WeddingRoomUI_ChangePwd m_ChangePwd;
    [SerializeField]
    private WeddingRoomUI_GuestList m_GuestList;
    [SerializeField]
    private WeddingRoomUI_OptionList m_OptionList;
    /// <summary>
    /// PlayMaker state machine that receives the "OnClick" event from OnClickBlocking and
    /// OnBoardToShow.
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_FSM;
    /// <summary>
    /// Only its active state is read: OnBoardToShow fires the FSM click and hides the option list
    /// just while this object is active.
    /// </summary>
    [SerializeField]
    private BoxCollider m_GuestBlock;
    [SerializeField]
    private UIImageButton m_StartWedding;
    /// <summary>
    /// Shown for every non-host, and for an unmarried host while the groom or bride is missing. It
    /// is hidden once the couple is married.
    /// </summary>
    [SerializeField]
    private GameObject m_StartWedding_hui;
    [SerializeField]
    private UIImageButton m_ReviewWedding;
    [SerializeField]
    private UIImageButton m_ChangeBtn;
    [SerializeField]
    private UISprite m_RoomLock;
    [SerializeField]
    private UILabel m_RoomId;
    [SerializeField]
    private UILabel m_RoomName;
    [SerializeField]
    private UILabel m_Time;
    [SerializeField]
    private UILabel m_GuestCount;
    [SerializeField]
    private UILabel m_CurrentLine;

    [SerializeField]
    private Transform m_MsgBoxDock;
    [SerializeField]
    private Transform m_MediaPlayerDock;
    [SerializeField]
    private Transform m_PhotoCaptureDock;
    [SerializeField]
    private Glob_FlyStateControl m_FlyStateCtrl;
    [SerializeField]
    private GameObject m_BtnLookEnvelope;
    [SerializeField]
    private GameObject m_BtnSendEnvelope;
    [SerializeField]
    private WeddingRoomUI_WeddingGiftList m_RedEnvelopeInfoUI;
    [SerializeField]
    private Vehicle_StateControl m_VehicleControl;

    [SerializeField]
    private GameObject m_GoOffVehicleUI;

    [SerializeField]
    private CreatePrefab m_PersonBoardControl;

    [SerializeField]
    private CreatePrefab m_PrefabHSCtrl;

    /// <summary>
    /// Every camera here is disabled for the length of a photo capture and re-enabled when it ends.
    /// </summary>
    [SerializeField]
    private Camera[] m_UICameras;

    /// <summary>
    /// Created in CreatePrefab on each show. The photo callbacks switch its camera together with
    /// m_UICameras.
    /// </summary>
    private PersonalBoard_MainControl m_PersonBoardCtrl;

    /// <summary>
    /// Set once the countdown reaches zero so Update stops rewriting the time label. _InitWnd
    /// clears it so a refresh restarts the countdown.
    /// </summary>
    private bool m_TimeUp = false;

    /// <summary>
    /// Stays null when the prefab yields no ChatUI_HSCtrl. ShowScreenChatWindow checks for that
    /// before calling Init.
    /// </summary>
    private ChatUI_HSCtrl chatUI_HSCtrl=null;

    /// <summary>
    /// The listener is added here and removed in OnDisable, so ChangeVehicleUI only reacts while
    /// the window is enabled and is registered once per enable.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        PrideLor.Client.Common.Messengers.Messenger<bool>.AddListener("VEHICLE_CHANGE_UI", ChangeVehicleUI);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        PrideLor.Client.Common.Messengers.Messenger<bool>.RemoveListener("VEHICLE_CHANGE_UI", ChangeVehicleUI);
    }

    /// <summary>
    /// Called from OnShowWnd only, not from OnRefreshWnd. SetBelongUI links the board back to this
    /// window only when the board component was actually created.
    /// </summary>
    private void CreatePrefab()
    {
        m_PersonBoardCtrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
        if (m_PersonBoardCtrl != null)
        {
            m_PersonBoardCtrl.SetBelongUI(this);
        }
        chatUI_HSCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
    }
    public override void OnShowWnd(WndData wndData)
    {
       
        // Prefabs are created before _InitWnd so that ShowScreenChatWindow can find chatUI_HSCtrl.
        // The base show runs last, after the window content is filled.
        CreatePrefab();
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Undoes _InitWnd's attachments. The photo capture scale goes back to 1.0 before
        // detaching, reversing the 0.85 set on show.
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        MediaPlayerMgr.DettachMedia();
        PhotoCaptureControl.ChangeScale(1.0f);
        PhotoCaptureControl.DettachPhotoCapture();
        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        // Refresh reruns the setup but does not create the prefabs again.
        _InitWnd();
        base.OnRefreshWnd();
    }

    private void _InitWnd()
    {
        ShowScreenChatWindow();
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
        MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);
        // The two callbacks bracket each capture so the UI cameras can be switched off and back
        // on.
        PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback);
        // The shrink to 0.85 is reset to 1.0 in OnHideWnd.
        PhotoCaptureControl.ChangeScale(0.85f);
        m_ChangePwd.gameObject.SetActive(false);
        m_RedEnvelopeInfoUI.gameObject.SetActive(false);
        m_OptionList.HideObject();
        ShowRoomInfo();
        // Restarts the countdown so Update writes the time label again.
        m_TimeUp = false;
        if (m_FlyStateCtrl != null)
        {
            m_FlyStateCtrl.AttachFlyState();
        }

        // The vehicle control is shown and checked only while the Vehicle function switch is on.
        // Otherwise it is hidden.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
        {
            m_VehicleControl.gameObject.SetActive(true);
            m_VehicleControl.CheckVehicleState();
        }
        else
        {
            m_VehicleControl.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The server answers with MSG_S2C_ChangeWeddingRoomPwdSuc or ...Fail, handled by
    /// OnChangePwdSuc and OnChangePwdFail.
    /// </summary>
    public void RequestChangePwd(string pwd)
    {
        GameMsg_C2S_ChangeWeddingRoomPwd msg = new GameMsg_C2S_ChangeWeddingRoomPwd();
        msg.m_NewPwd = pwd;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// The success reply and the broadcast NotifyChangeWeddingPlayerType both land in
    /// OnSetPlayerType. A failure lands in OnSetPlayerTypeFail.
    /// </summary>
    public void RequestSetPalyerType(uint roleId, byte type)
    {
        GameMsg_C2S_SetWeddingPlayerType msg = new GameMsg_C2S_SetWeddingPlayerType();
        msg.m_RoleId = roleId;
        msg.m_PlayerType = type;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// The result comes back through OnKickPlayerSuc or OnKickPlayerFail.
    /// </summary>
    public void RequestKickOutPlayer(uint roleId)
    {
        GameMsg_C2S_KickWeddingPlayer msg = new GameMsg_C2S_KickWeddingPlayer();
        msg.m_RoleId = roleId;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Hides the chat scroll animation, every UI camera and the board camera while a photo is
    /// taken. OnEndPhotoCallback reverses each of these steps.
    /// </summary>
    private void OnStartPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        int count = m_UICameras.Length;
        for (int i = 0; i < count; i++)
        {
            m_UICameras[i].enabled = false;
        }
        m_PersonBoardCtrl.SetCamera(false);
    }

    private void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        int count = m_UICameras.Length;
        for (int i = 0; i < count; i++)
        {
            m_UICameras[i].enabled = true;
        }
        m_PersonBoardCtrl.SetCamera(true);
    }

    /// <summary>
    /// On a vehicle, the message box leaves this window's dock and m_GoOffVehicleUI is hidden. Off
    /// a vehicle, the box is re-docked and the object is shown.
    /// </summary>
    private void ChangeVehicleUI(bool onVehicle)
    {
        if (onVehicle)
        {
            MsgBoxUI_BoxCtrl.DettachMsgBox();
            m_GoOffVehicleUI.SetActive(false);
        }
        else
        {
            MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
            m_GoOffVehicleUI.SetActive(true);
        }
    }

    /// <summary>
    /// Start runs once per component, so these handlers are registered once rather than on each
    /// show. Both SetWeddingPlayerTypeSuc and NotifyChangeWeddingPlayerType share OnSetPlayerType.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestStartWeddingFail, OnStartWeddingFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AutoStartWeddingFail, OnAutoWeddingFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitWeddingRoomFail, OnQuitRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingPlayer, OnPlayerEnter);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitWeddingPlayer, OnPlayerQuit);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc, OnChangePwdSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdFail, OnChangePwdFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc, OnSetPlayerType);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SetWeddingPlayerTypeFail, OnSetPlayerTypeFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeWeddingPlayerType, OnSetPlayerType);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickWeddingPlayerSuc, OnKickPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickWeddingPlayerFail, OnKickPlayerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_WeddingRoomStateChanged, WeddingRoomStateChange);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleNameResultNew, OnChangeName);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BlessingError, OnBlessingError);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult, OnGetCoupleRedEnvelopeGiftInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle, OnReceiveCarpoolVehicle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes, OnReplyCarpoolVehicle);
    }


    void Update()
    {
        // A negative remaining time skips the update entirely. Once SetRemaindTime sets m_TimeUp,
        // polling stops until the next _InitWnd.
        if (MyWeddingRoomData.m_WeddingTimeRemain >= 0 && !m_TimeUp)
        {
            SetRemaindTime(MyWeddingRoomData.m_WeddingTimeRemain);
        }
    }

    /// <summary>
    /// 显示拉下来的聊天窗口HS
    /// </summary>
    private void ShowScreenChatWindow()
    {
        if (chatUI_HSCtrl!=null)
        {
            chatUI_HSCtrl.Init();
        }
    }
    private void ShowRoomInfo()
    {
        // Only the host of a room whose player has a couple gets the change button and a start or
        // review button. Everyone else sees only the greyed start object.
        if (MyWeddingRoomData.m_IsHost && CoupleData.m_HasCouple)
        {
            m_ChangeBtn.gameObject.SetActive(true);
            if (CoupleData.m_MyCoupleInfo.m_HasMarried)
            {
                m_StartWedding.gameObject.SetActive(false);
                m_ReviewWedding.gameObject.SetActive(true);
                m_StartWedding_hui.SetActive(false);
            }
            else
            {
                // Before marriage, start is offered only when both groom and bride are in the
                // room. With either one missing, the greyed object replaces the button.
                bool bc = MyWeddingRoomData.IsGroomInRoom() && MyWeddingRoomData.IsBrideInRoom();
                m_StartWedding.gameObject.SetActive(bc);
                m_ReviewWedding.gameObject.SetActive(false);
                m_StartWedding_hui.SetActive(!bc);
            }

        }
        else
        {
            m_ChangeBtn.gameObject.SetActive(false);
            m_StartWedding.gameObject.SetActive(false);
            m_ReviewWedding.gameObject.SetActive(false);
            m_StartWedding_hui.SetActive(true);
        }

        if (MyWeddingRoomData.m_HasPwd)
        {
            m_RoomLock.gameObject.SetActive(true);
        }
        else
        {
            m_RoomLock.gameObject.SetActive(false);
        }

        // Pads the id to three digits, so room 7 shows as "007".
        m_RoomId.text = MyWeddingRoomData.m_WeddingRoomId.ToString("D3");
        m_RoomName.text = MyWeddingRoomData.m_WeddingRoomName;
        // Shows current guests over a fixed 8, for example "3/8". OnPlayerEnter, OnPlayerQuit,
        // OnKickPlayerSuc and WeddingRoomStateChange rebuild the same text.
        m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            if (player.RoleAttr != null)
            {
                m_CurrentLine.text = player.RoleAttr.CurLineName;

                uint roldid = player.RoleAttr.RoleID;
                // The groom and bride get the button that views received envelopes. Any other
                // player gets the button that sends one.
                if (roldid == MyWeddingRoomData.m_GroomId || roldid == MyWeddingRoomData.m_BrideId)
                {
                    m_BtnLookEnvelope.SetActive(true);
                    m_BtnSendEnvelope.SetActive(false);
                }
                else
                {
                    m_BtnLookEnvelope.SetActive(false);
                    m_BtnSendEnvelope.SetActive(true);
                }
            }

            
        }
    }

    /// <summary>
    /// Formats the remaining time as hours:minutes:seconds, with whole days folded into the hours.
    /// If GameTime gives Day 1, Hour 2, Minute 5, Second 9, the label reads "26:05:09". Zero or
    /// less shows "00:00:00" and sets m_TimeUp.
    /// </summary>
    private void SetRemaindTime(float times)
    {
        if (times > 0)
        {
            GameTime remaindTime = new GameTime(times);
            int hours = remaindTime.Hour + remaindTime.Day * 24;
            m_Time.text = hours.ToString("D2") + ":" + remaindTime.Minute.ToString("D2") + ":" + remaindTime.Second.ToString("D2");
        }
        else
        {
            m_TimeUp = true;
            m_Time.text = "00:00:00";
        }
    }

    private void OnClickResetBtn()
    {
        // The panel is activated before PrepareReset so it is live when reset.
        m_ChangePwd.gameObject.SetActive(true);
        m_ChangePwd.PrepareReset();
    }

    private void OnClickMallBtn()
    {
        // Opens the mall synchronously, passing this window's UIID.
        UIMgr.ShowUISync(UIFlag.ui_mall, UIID);
    }

    private void OnClickGuestBtn()
    {
        // Rebuilds the guest list from the current room data.
        m_GuestList.InitGuestList();
    }

    private void OnClickWeddingBtn()
    {
        string tips = SystemTips.GetTipsContent("Couple_CheckWedding");
        // DoWedding runs only if the player confirms the yes/no box.
        TipsBoxMgr.ShowYesNoTipsBox(tips, DoWedding);
    }

    private void DoWedding()
    {
        GameMsg_C2S_RequestStartWedding msg = new GameMsg_C2S_RequestStartWedding();
        NetworkMgr.SendMsg(msg);
    }

    private void OnClickReviewBtn()
    {
        // Uses the same confirmation tip and the same DoWedding request as the start button.
        string tips = SystemTips.GetTipsContent("Couple_CheckWedding");
        TipsBoxMgr.ShowYesNoTipsBox(tips, DoWedding);
    }

    private void OnClickBackBtn()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Room_LeaveRoom"), QuitWeddingRoom);
    }

    private void QuitWeddingRoom()
    {
        // Asks to leave to the wedding hall. A refusal is shown by OnQuitRoomFail.
        NetworkMgr.SendMsg(new GameMsg_C2S_QuitWeddingRoom { m_HallId = EWeddingRoomQuitTo.QuitTo_WeddingHall });
    }

    private void OnClickGuestItem(GameObject go)
    {
        if (go != null)
        {
            WeddingRoomUI_GuestItem info = go.GetComponent<WeddingRoomUI_GuestItem>();
            // Clicking the local player's own entry does nothing, so the option list only opens
            // for other guests.
            if (info != null && !CommonLogicData.IsMainPlayer(info.m_GuestInfo.m_RoleId))
            {
                m_OptionList.ShowOptionList(info.transform, info.m_GuestInfo);
            }
        }
    }

    private void OnClickBlocking()
    {
        m_FSM.Fsm.Event("OnClick");
    }

    private void OnBoardToShow()
    {
        // Acts only while the guest block is active: it sends the FSM its click event and closes
        // the option list.
        if (m_GuestBlock.gameObject.activeSelf)
        {
            m_FSM.Fsm.Event("OnClick");
            m_OptionList.HideObject();
        }
    }

    private void OnStartWeddingFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestStartWeddingFail request = msg as GameMsg_S2C_RequestStartWeddingFail;
        if (request != null)
        {
            string tips = string.Empty;
            // For error type 8, the tip gets a second argument, the server minimum
            // m_MinIntiForMarry, with an empty first slot. Other types use the plain tip.
            if (request.m_ErrorType == 8)
            {
                tips = SystemTips.GetTipsContent(request.m_Error, new string[] { string.Empty, SystemManager.SysMgr.m_MinIntiForMarry.ToString() });
            }
            else
            {
                tips = SystemTips.GetTipsContent(request.m_Error);
            }
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void OnAutoWeddingFail(GameMsgBase msg)
    {
        GameMsg_S2C_AutoStartWeddingFail request = msg as GameMsg_S2C_AutoStartWeddingFail;
        if (request != null)
        {
            string tips = string.Empty;
            // Same shape as OnStartWeddingFail but keyed on error type 6. Dismissing the OK box
            // calls QuitRoom, which sends the player to the street.
            if (request.m_ErrorType == 6)
            {
                tips = SystemTips.GetTipsContent(request.m_Error, new string[] { string.Empty, SystemManager.SysMgr.m_MinIntiForMarry.ToString() });
            }
            else
            {
                tips = SystemTips.GetTipsContent(request.m_Error);
            }
            
            TipsBoxMgr.ShowOKTipsBox(tips, QuitRoom);
        }
    }

    private void OnQuitRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingRoomFail request = msg as GameMsg_S2C_QuitWeddingRoomFail;
        if (request != null)
        {
            string tips = SystemTips.GetTipsContent(request.m_Error);
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void OnPlayerEnter(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingPlayer request = msg as GameMsg_S2C_EnterWeddingPlayer;
        if (request != null)
        {
            // The host's buttons are redrawn only when the groom or bride enters, since only their
            // presence changes the start button. Every entry refreshes the list and count.
            if (request.m_PlayerInfo.m_RoleId == MyWeddingRoomData.m_GroomId || request.m_PlayerInfo.m_RoleId == MyWeddingRoomData.m_BrideId)
            {
                if (MyWeddingRoomData.m_IsHost)
                {
                    ShowRoomInfo();
                }
            }

            m_GuestList.InitGuestList();
            m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
        }
    }

    private void OnPlayerQuit(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingPlayer request = msg as GameMsg_S2C_QuitWeddingPlayer;
        if (request != null)
        {
            // Mirrors OnPlayerEnter: a departing groom or bride can hide the host's start button
            // again.
            if (request.m_QuitPlayerId == MyWeddingRoomData.m_GroomId || request.m_QuitPlayerId == MyWeddingRoomData.m_BrideId)
            {
                if (MyWeddingRoomData.m_IsHost)
                {
                    ShowRoomInfo();
                }
            }

            m_GuestList.InitGuestList();
            m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
        }
    }

    private void OnChangePwdSuc(GameMsgBase msg)
    {
        // The lock icon is read from MyWeddingRoomData.m_HasPwd rather than from the message
        // itself.
        if (MyWeddingRoomData.m_HasPwd)
        {
            m_RoomLock.gameObject.SetActive(true);
        }
        else
        {
            m_RoomLock.gameObject.SetActive(false);
        }
    }

    private void OnChangePwdFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeWeddingRoomPwdFail request = msg as GameMsg_S2C_ChangeWeddingRoomPwdFail;
        if (request != null)
        {
            string tips = SystemTips.GetTipsContent(request.m_Error);
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void OnSetPlayerTypeFail(GameMsgBase msg)
    {
        GameMsg_S2C_SetWeddingPlayerTypeFail request = msg as GameMsg_S2C_SetWeddingPlayerTypeFail;
        if (request != null)
        {
            string tips = SystemTips.GetTipsContent(request.m_Error);
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void OnSetPlayerType(GameMsgBase msg)
    {
        // Rebuilds the whole list whether the type change was the local request's success or
        // another player's notification.
        m_GuestList.InitGuestList();
    }

    private void OnKickPlayerSuc(GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
        m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
    }

    private void OnKickPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_KickWeddingPlayerFail request = msg as GameMsg_S2C_KickWeddingPlayerFail;
        if (request != null)
        {
            string tips = SystemTips.GetTipsContent(request.m_Error);
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void WeddingRoomStateChange(GameMsgBase msg)
    {
        // A room state change redraws the header, the guest list and the count in one go.
        ShowRoomInfo();
        m_GuestList.InitGuestList();
        m_GuestCount.text = MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
    }

    private void QuitRoom()
    {
        // MyWeddingRoomData.QuitRoom is a coroutine, so it runs on the shared MainCoroutine
        // object.
        MainCoroutine.mainCoroutine.StartCoroutine(MyWeddingRoomData.QuitRoom(EWeddingRoomQuitTo.QuitTo_Street));
    }

    private void OnChangeName(GameMsgBase msg)
    {
        // A renamed player shows up only after the guest list is rebuilt.
        m_GuestList.InitGuestList();
    }

    private void OnBlessingError(GameMsgBase msg)
    {
        GameMsg_S2C_BlessingError error = msg as GameMsg_S2C_BlessingError;
        if (error != null)
        {
            // The tip key is taken straight from the server's error code.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(error.m_errorCode));
        }
    }

    private void OnClickLookRedEnvelope()
    {
        GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo msg = new GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo();
        msg.m_PairID = MyWeddingRoomData.m_PairID;
        NetworkMgr.SendMsg(msg);
        // MsgWaitMgr waits for the matching result type, which
        // OnGetCoupleRedEnvelopeGiftInfoResult then receives.
        GameMsgType[] msgWaitType = { GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult };
        MsgWaitMgr.StartWaiting(msgWaitType);
    }

    private void OnClickSendRedEnvelope()
    {
        // The couple's pair id is passed as the window data for the send-envelope UI.
        UIMgr.ShowUISync(UIFlag.ui_sendredenvelope, MyWeddingRoomData.m_PairID);
    }

    private void OnGetCoupleRedEnvelopeGiftInfoResult(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult info = msg as GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult;
        if (info != null)
        {
            // The panel is activated before Inited fills it with the received gift info.
            m_RedEnvelopeInfoUI.gameObject.SetActive(true);
            m_RedEnvelopeInfoUI.Inited(info);
        }
    }



    private void OnReceiveCarpoolVehicle(GameMsgBase msg)
    {
        // The invitation is dropped with no message if the player wears transform clothing, has a
        // nonzero amusement item index or is already on a vehicle.
        bool bSuccess = true;

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null && player.RoleItem.HasTransformCloth())
        {
            bSuccess = false;
        }

        if (AmusementData.m_MeItemIndex != 0)
        {
            bSuccess = false;
        }

        if (VehicleData.IsOnVehicle)
        {
            bSuccess = false;
        }

        if (bSuccess)
        {
            GameMsg_S2C_ReceiveCarpoolVehicle receive = msg as GameMsg_S2C_ReceiveCarpoolVehicle;
            if (receive != null)
            {
                VehicleInviteInfo vehicleInfo = new VehicleInviteInfo();
                vehicleInfo.m_nVehicleID = receive.m_nVehicleID;
                vehicleInfo.m_nInviteID = receive.m_nInviterID;
                vehicleInfo.m_strInviteName = receive.m_strInviterName;
                vehicleInfo.m_nSceneID = receive.m_nSceneID;
                // Otherwise it is queued in the message box as a vehicle-receive entry, labelled
                // with the inviter's name.
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_vehiclereceive, vehicleInfo, receive.m_strInviterName);
            }
        }
    }

    private void OnReplyCarpoolVehicle(GameMsgBase msg)
    {
        GameMsg_S2C_ReplyCarpoolVehicleRes replay = msg as GameMsg_S2C_ReplyCarpoolVehicleRes;

        // Vehicle_None means success, so only other error types show a tip. Type 3, for example,
        // looks up "Vehicle_ReplyCarpoolRes_3".
        if (replay != null && replay.m_nErrorType != (byte)VehicleReplyErrorType.Vehicle_None)
        {
            string tips = SystemTips.GetTipsContent("Vehicle_ReplyCarpoolRes_" + replay.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }
}
