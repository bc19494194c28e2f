/*
 * Runs the in-room HUD for an amusement room in one of two modes, normal or cat-walk, chosen from
 * the window's extra data when it is shown. OnShowWnd creates the board and chat prefabs, picks
 * the pose-list positions for the mode and calls _InitWnd, which OnRefreshWnd also reruns.
 * _InitWnd sets the mode-specific objects, fills the room header and prepares the pose list. After
 * that, network replies registered in Start and messenger events subscribed while enabled keep the
 * same widgets current. Outgoing requests choose a cat-walk or normal message from m_isCatWalk,
 * and failure replies appear as OK tip boxes keyed by the server's error string. Photo mode moves
 * the media player and message box out of their docks and attaches the photo capture control in
 * their place.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Pose;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Share;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;
using Client = PrideLor.Client;
using LE_CatWalk_Pose = PrideLor.Client.Network.CatWalk;
using ILE_CatWalk_Pose = PrideLor.Client.Logic.CatWalk;
/// <summary>
/// In _InitWnd the class passes itself to the single action list through InitActionList(this), and
/// a chosen pose comes back through the public OnPoseSingleAction.
/// </summary>
public class AmusementUI_Control : UIMenuWnd, ISingleActionHandler
{
    /// <summary>
    /// The only use of these scene ids is in OnStartPhotoCallback, where AmusementData.m_SceneId is
    /// compared against them to choose which analytics event name to send. Any other scene id sends
    /// no event.
    /// </summary>
    private const byte AMUSEMENT_MUMA = 1;
    private const byte AMUSEMENT_BEAR = 2;

    /// <summary>
    /// This label colour is applied only while the couple button is enabled. SetRequestCoupleBtn
    /// resets the label to white each time it runs.
    /// </summary>
    [SerializeField]
    private Color32 m_RequestCoupleBtnCor = Color.white;

    /// <summary>
    /// The media player and message box attach here while photo mode is off. The photo capture
    /// control uses m_PhotoCaptureDock while photo mode is on.
    /// </summary>
    [SerializeField]
    private Transform m_MediaPlayerDock;
    [SerializeField]
    private Transform m_MsgBoxDock;
    [SerializeField]
    private Transform m_PhotoCaptureDock;
    /// <summary>
    /// OnStartPhotoCallback disables every camera in this array and OnEndPhotoCallback re-enables
    /// them. Neither loop checks for null, so each entry must be assigned.
    /// </summary>
    [SerializeField]
    private Camera[] m_UICameras;

    /// <summary>
    /// These are the three root panels. ChangeToRoomUI, ChangeToDeviceUI and InitCatWalkRoom set
    /// them together, and ChangeOnDeviceUI sets only the first one.
    /// </summary>
    [SerializeField]
    private GameObject m_OnDeviceUI;
    [SerializeField]
    private GameObject m_OnCatWalkUI;
    [SerializeField]
    private GameObject m_OffDeviceUI;

    [SerializeField]
    private AmusementUI_Invite m_Invite;
    [SerializeField]
    private AmusementUI_ChangeInfo m_RoomInfo;
    [SerializeField]
    private AmusementUI_GuestList m_GuestList;
    [SerializeField]
    private CatWalkAmuseUI_MemberControl m_CatWalkMemberList;
    [SerializeField]
    private AmusementUI_OptionList m_OptionList;

    /// <summary>
    /// m_FsmInvite gets "OnClick" events and has its "shouqi" bool read in OnDoActionSucNormal.
    /// ClickMemberListBtnFSM sends "OnClick" to m_FSMCatWalk in cat-walk mode and to m_FSMNormal
    /// otherwise.
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_FsmInvite;
    [SerializeField]
    private PlayMakerFSM m_FSMNormal;
    [SerializeField]
    private PlayMakerFSM m_FSMCatWalk;

    /// <summary>
    /// OnBoardToShow reads only the active state of this collider's object, and treats it as a sign
    /// that the member list panel is open.
    /// </summary>
    [SerializeField]
    private BoxCollider m_GuestBlock;
    [SerializeField]
    private UILabel m_GuestCount;
    [SerializeField]
    private UILabel m_RoomID;
    [SerializeField]
    private UILabel m_RoomName;
    [SerializeField]
    private UISprite m_RoomLock;
    [SerializeField]
    private UIImageButton m_RoomBtn;
    [SerializeField]
    private UIImageButton m_RoomInviteBtn;
    [SerializeField]
    private UILabel m_RoomInviteBtnLab;
    [SerializeField]
    private UIImageButton m_DeviceInviteBtn;
    [SerializeField]
    private UILabel m_DeviceInviteBtnLab;
    [SerializeField]
    private Glob_FlyStateControl m_FlyStateCtrl;
    [SerializeField]
    private UIImageButton m_RequestCoupleBtn;
    [SerializeField]
    private UILabel m_RequestCoupleBtnLab;
    [SerializeField]
    private UILabel m_CurrentLine;
    [SerializeField]
    private Vehicle_StateControl m_VehicleControl;

    [SerializeField]
    private AmusementUI_RoomInfomation m_RoomInformation;
    [SerializeField]
    private GameObject m_BtnSwitch;
    [SerializeField]
    private Transform m_InfoGroup;

    /// <summary>
    /// ToggleSingleList tweens the pose list between this scale pair, and HideSingleList snaps it
    /// to the hide scale.
    /// </summary>
    [SerializeField]
    private Vector3 m_PoseScaleShow = Vector3.one;
    [SerializeField]
    private Vector3 m_PoseScaleHide = Vector3.one;

    /// <summary>
    /// These are per-mode positions. OnShowWnd copies one pair into m_PosePosShow and m_PosePosHide
    /// before _InitWnd runs.
    /// </summary>
    [SerializeField]
    private Vector3 m_AmusePosePosShow = Vector3.zero;
    [SerializeField]
    private Vector3 m_AmusePosePosHide = Vector3.zero;
    /// <summary>
    /// _InitWnd passes the arrow position for the current mode to SetArrowPos.
    /// </summary>
    [SerializeField]
    private Vector3 m_AmusePoseArrowPos = Vector3.zero;

    [SerializeField]
    private Vector3 m_TShowPosePosShow = Vector3.zero;
    [SerializeField]
    private Vector3 m_TShowPosePosHide = Vector3.zero;
    [SerializeField]
    private Vector3 m_TShowPoseArrowPos = Vector3.zero;

    /// <summary>
    /// This is the duration in seconds for both the move tween and the scale tween in
    /// ToggleSingleList.
    /// </summary>
    [SerializeField]
    private float m_SinglePoseTweenTime = 0.3f;
    /// <summary>
    /// Both pose-list tweens use this ease type.
    /// </summary>
    [SerializeField]
    private iTween.EaseType m_SinglePoseEaseType = iTween.EaseType.easeOutSine;
    [SerializeField]
    private UIImageButton m_btnBag;
    [SerializeField]
    private UIImageButton m_btnDanceGroupRank;
    [SerializeField]
    private UIImageButton m_btnPhoto;

    /// <summary>
    /// _InitWnd makes each object in this array active exactly when the room is in cat-walk mode,
    /// and each object in the next array active exactly when it is not. Null entries are skipped.
    /// </summary>
    [SerializeField]
    private GameObject[] m_arrObjShowInCatWalk;
    [SerializeField]
    private GameObject[] m_arrObjHideInCatWalk;

    /// <summary>
    /// OnGetFightTimeRes starts this countdown with the fighting time sent by the server.
    /// </summary>
    [SerializeField]
    private CatWalkAmuseUI_TimeCountDown m_CatWalkTimeCountDown;

    [SerializeField]
    private SingleActionList m_SingleActionList;

    [SerializeField]
    private CreatePrefab m_PersonBoardControl;

    /// <summary>
    /// ReleaseSelectGuestItem turns off this item's menu hook and then clears the reference.
    /// </summary>
    private AmusementUI_GuestItem m_SelectGuestItem;

    [SerializeField]
    private CreatePrefab m_PrefabHSCtrl;

    [SerializeField]
    private GameObject m_GoStarShow;
    [SerializeField]
    private GameObject m_GoStarShowTips;
    /// <summary>
    /// ChangeToRoomUI and ChangeToDeviceUI set this value. OnClickInviteBtn reads it to decide
    /// which invite list to build.
    /// </summary>
    public enum UIType : byte
    {
        Room = 0,
        Device = 1,
    }

    private AmusementUI_Control.UIType m_CurUIType;

    /// <summary>
    /// OnShowWnd sets this only when WndData.ExData is non-null. With null ExData the previous
    /// value stays, which starts out as false.
    /// </summary>
    private bool m_isCatWalk;

    /// <summary>
    /// A messenger event for the player's own device sets this. It is cleared when the main player
    /// stops using an item. While it is true, SetDeviceInviteBtn leaves the invite button disabled.
    /// </summary>
    private bool m_ForbiddenInvite;
    private ChatUI_HSCtrl chatUI_HSCtrl;

    private PersonalBoard_MainControl m_PersonBoardCtrl;

    [SerializeField]
    private AmusementUI_PhotoMode m_PhotoMode;

    /// <summary>
    /// True when the pose list is shown or tweening toward shown. ToggleSingleList flips it after
    /// starting its tweens, and HideSingleList resets it to false.
    /// </summary>
    private bool m_IsToggleSinglePose;
    /// <summary>
    /// OnShowWnd fills these from the per-mode fields before _InitWnd, so ToggleSingleList and
    /// HideSingleList use the current mode's positions.
    /// </summary>
    private Vector3 m_PosePosHide = Vector3.zero;
    private Vector3 m_PosePosShow = Vector3.zero;
    private Vector3 m_SingleActionHidePos = Vector3.down * 200;

    /// <summary>
    /// Passed as the owning UI when the bag, the mall and the star show brief are opened from this
    /// window.
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_amusementroom;
        }
    }

    public bool IsCatWalk
    {
        get
        {
            return m_isCatWalk;
        }
    }

    /// <summary>
    /// Each AddListener here has a RemoveListener in OnDisable with the same event name and
    /// handler. Removal matches because C# delegates built from the same instance method compare
    /// equal. An event added here without its removal would keep this window's handler registered
    /// after it is disabled.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        // OnShareHandler acts only on the Studio flag.
        Messenger<ShareUIFlag, string>.AddListener("ShareSuc", new Callback<ShareUIFlag, string>(OnShareHandler));
        Messenger<BehaviourUIType>.AddListener("AMUSEMENT_CHANGE_TO_DEVICE_UI", new Callback<BehaviourUIType>(ChangeToDeviceUI));
        Messenger.AddListener("AMUSEMENT_CHANGE_TO_ROOM_UI", new Callback(ChangeToRoomUI));

        Messenger<List<int>, bool>.AddListener("AMUSEMENT_CHANGE_DEVICE_INVITE_BUTTON", new Callback<List<int>, bool>(ChangeDeviceInviteBtn));
        Messenger.AddListener("AMUSEMENT_REQUEST_STOP_POST", new Callback(RequestStopPose));
        Messenger.AddListener("AMUSEMENT_REQUEST_STOP_MOVE", new Callback(StopMove));

        Messenger<bool>.AddListener("AMUSEMENT_CHANGE_ON_DEVICE_UI", new Callback<bool>(ChangeOnDeviceUI));

        Messenger<bool>.AddListener("AMUSEMENT_SHOW_PHOTO_MODE", new Callback<bool>(ShowPhotoMode));
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Messenger<ShareUIFlag, string>.RemoveListener("ShareSuc", new Callback<ShareUIFlag, string>(OnShareHandler));
        Messenger<BehaviourUIType>.RemoveListener("AMUSEMENT_CHANGE_TO_DEVICE_UI", new Callback<BehaviourUIType>(ChangeToDeviceUI));
        Messenger.RemoveListener("AMUSEMENT_CHANGE_TO_ROOM_UI", new Callback(ChangeToRoomUI));

        Messenger<List<int>, bool>.RemoveListener("AMUSEMENT_CHANGE_DEVICE_INVITE_BUTTON", new Callback<List<int>, bool>(ChangeDeviceInviteBtn));
        Messenger.RemoveListener("AMUSEMENT_REQUEST_STOP_POST", new Callback(RequestStopPose));
        Messenger.RemoveListener("AMUSEMENT_REQUEST_STOP_MOVE", new Callback(StopMove));

        Messenger<bool>.RemoveListener("AMUSEMENT_CHANGE_ON_DEVICE_UI", new Callback<bool>(ChangeOnDeviceUI));

        Messenger<bool>.RemoveListener("AMUSEMENT_SHOW_PHOTO_MODE", new Callback<bool>(ShowPhotoMode));
    }

    /// <summary>
    /// Acts only when a share succeeds for the Studio flag and ShareData reports that sharing state
    /// as true. It then sends an activity share message carrying the current room member count.
    /// Other flags are ignored.
    /// </summary>
    private void OnShareHandler(ShareUIFlag uiFlag, string ExStr)
    {
        if(uiFlag == ShareUIFlag.Studio)
        {
            bool bRlt = ShareData.GetShareState(ShareUIFlag.Studio);
            if (bRlt == true)
            {
                ActivityStudioShareData tagData = new ActivityStudioShareData();
                tagData.m_PlayerConut = AmusementData.MemberCount;

                GameMsg_C2S_ActivitySocialShare msg = new GameMsg_C2S_ActivitySocialShare();
                msg.m_nUIFlag = (byte)ShareUIFlag.Studio;
                msg.m_SocialData = tagData;

                NetworkMgr.SendMsg(msg);
            }
        }
    }

    /// <summary>
    /// Runs on every OnShowWnd. It instantiates the personal board, attaches the board to this
    /// window, and creates the chat control that ShowScreenChatWindow initialises later in
    /// _InitWnd.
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
    /// <summary>
    /// The order of steps matters. Prefabs are created first because _InitWnd's chat step needs
    /// chatUI_HSCtrl. The mode and pose positions are set before _InitWnd because HideSingleList
    /// snaps the list to m_PosePosHide. The base call comes last.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        CreatePrefab();

        if (wndData.ExData != null)
        {
            // When ExData is set it must be a boxed bool. Any other type makes this unboxing cast
            // throw.
            m_isCatWalk = (bool)wndData.ExData;
        }

        if (m_isCatWalk)
        {
            m_PosePosHide = m_TShowPosePosHide;
            m_PosePosShow = m_TShowPosePosShow;

            // In cat-walk mode, the stage and fighting-time requests are answered by
            // OnMsgCatWalkRefreshState and OnGetFightTimeRes, which were registered in Start.
            LE_CatWalk_Pose.GameMsg_C2S_TShow_GetStageInfo reqStageMsg = new LE_CatWalk_Pose.GameMsg_C2S_TShow_GetStageInfo();
            NetworkMgr.SendMsg(reqStageMsg);

            LE_CatWalk_Pose.GameMsg_C2S_TShow_GetFightingTime reqFightingMsg = new LE_CatWalk_Pose.GameMsg_C2S_TShow_GetFightingTime();
            NetworkMgr.SendMsg(reqFightingMsg);
        }
        else
        {
            m_PosePosHide = m_AmusePosePosHide;
            m_PosePosShow = m_AmusePosePosShow;
        }

        _InitWnd();

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Reverses what showing the window attached. It detaches the media player and message box,
    /// releases the title background atlas chosen by the room colour, and removes the star show
    /// tips callback that _InitWnd registered.
    /// </summary>
    public override void OnHideWnd()
    {
        MediaPlayerMgr.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        if (m_RoomInformation != null)
        {
            AmusementStyleInfo styleInfo = GetStyleInfo();
            if (styleInfo != null)
            {
                m_RoomInformation.ReleaseBackground(styleInfo.TitleBgAtlas);
            }
        }

        //星秀
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
        base.OnHideWnd();
    }

    /// <summary>
    /// Refresh does not read new window data or recompute pose positions, so it keeps the mode
    /// chosen by the last OnShowWnd.
    /// </summary>
    public override void OnRefreshWnd()
    {
        // _InitWnd adds these again.
        JoystickControl.Singletion.CancelMoveCallBack(OnJoystickMoved);
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
        _InitWnd();

        base.OnRefreshWnd();
    }

    /// <summary>
    /// Shared by show and refresh. It hides the pose list at once, starts chat, and hooks joystick
    /// movement. It then sets the mode-specific objects, builds the room UI for the mode and
    /// readies the action list. Finally it turns photo mode off and subscribes to star show tips.
    /// </summary>
    private void _InitWnd()
    {
        HideSingleList();

        ShowScreenChatWindow();
        
        // From here on, each joystick move stops auto-move and sends a stop-pose request through
        // OnJoystickMoved.
        JoystickControl.Singletion.AddMoveCallBack(OnJoystickMoved);
        for (int i = 0; i < m_arrObjShowInCatWalk.Length; i++)
        {
            if (m_arrObjShowInCatWalk[i] != null)
            {
                m_arrObjShowInCatWalk[i].SetActive(m_isCatWalk);
           }
        }
        for (int i = 0; i < m_arrObjHideInCatWalk.Length; i++)
        {
            if (m_arrObjHideInCatWalk[i] != null)
            {
                m_arrObjHideInCatWalk[i].SetActive(!m_isCatWalk);
            }
        }

        if (m_isCatWalk)
        {
            InitCatWalkRoom();
        }
        else
        {
            InitRoom();
        }

        if (m_SingleActionList != null)
        {
            m_SingleActionList.SetArrowPos(m_isCatWalk ? m_TShowPoseArrowPos : m_AmusePoseArrowPos);
            m_SingleActionList.InitActionList(this);
        }

        // This also clears AmusementData.IsPhotoMode and attaches the media player and message box
        // to their docks.
        ShowPhotoMode(false);

        //星秀
        StarShowData.RegistOnChangeTips(ShowStarShowTips);
    }

    /// <summary>
    /// Switches to the off-device layout and sets the UI type to Room. In cat-walk mode it shows
    /// the cat-walk root and leaves the vehicle control unchanged. In normal mode it shows the
    /// vehicle control only while the Vehicle function switch is on, and then checks its state.
    /// </summary>
    private void ChangeToRoomUI()
    {
        m_CurUIType = AmusementUI_Control.UIType.Room;

        m_OnDeviceUI.SetActive(false);
        m_OffDeviceUI.SetActive(true);

        if (m_isCatWalk)
        {
            m_OnCatWalkUI.SetActive(true);
        }
        else
        {
            m_OnCatWalkUI.SetActive(false);
            m_OffDeviceUI.SetActive(true);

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
    }

    /// <summary>
    /// Detaches the media player and message box and hides the off-device and cat-walk roots. Only
    /// OnDeviceUI then shows the on-device root and hides the vehicle control. For OneShotAniUI or
    /// any other value, m_OnDeviceUI keeps whatever state it had.
    /// </summary>
    private void ChangeToDeviceUI(BehaviourUIType behaviourUIType)
    {
        m_CurUIType = AmusementUI_Control.UIType.Device;

        MediaPlayerMgr.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();

        m_OffDeviceUI.SetActive(false);
        m_OnCatWalkUI.SetActive(false);

        if (behaviourUIType == BehaviourUIType.OnDeviceUI)
        {
            m_OnDeviceUI.SetActive(true);
            m_VehicleControl.gameObject.SetActive(false);
        }
        else if (behaviourUIType == BehaviourUIType.OneShotAniUI)
        {
        }
    }

    /// <summary>
    /// Sets only the on-device root. m_CurUIType is left unchanged.
    /// </summary>
    private void ChangeOnDeviceUI(bool show)
    {
        m_OnDeviceUI.SetActive(show);
    }

    /// <summary>
    /// The event is ignored unless the item list contains the device the player is on. Otherwise it
    /// stores the forbid flag and re-evaluates the invite button.
    /// </summary>
    private void ChangeDeviceInviteBtn(List<int> sceneItem, bool forbidden)
    {
        if (sceneItem.Contains(AmusementData.m_MeItemIndex))
        {
            m_ForbiddenInvite = forbidden;
            SetDeviceInviteBtn();
        }
    }

    /// <summary>
    /// Reached from joystick movement and from the stop-pose messenger event. Cat-walk mode sends
    /// the group cancel-posing message. Normal mode wraps a stop-pose param in a generic action
    /// message, and the param supplies the action type.
    /// </summary>
    private void RequestStopPose()
    {
        if (m_isCatWalk)
        {
            LE_CatWalk_Pose.GameMsg_C2S_GroupAmuse_CancelPosing reqMsg = new LE_CatWalk_Pose.GameMsg_C2S_GroupAmuse_CancelPosing();
            NetworkMgr.SendMsg(reqMsg);
        }
        else
        {
            var actionParam = new Client.Network.Amusement.AmusementActionParam_StopPose();
            var requestMsg = new Client.Network.Amusement.GameMsg_C2S_DoAmusementAction()
            {
                m_ActionType = actionParam.ActionType,
                m_Param = actionParam,
            };
            NetworkMgr.SendMsg(requestMsg);
        }
    }

    /// <summary>
    /// Invites one role onto the player's device through the generic action message, using the
    /// invite param's action type.
    /// </summary>
    public void RequestInviteDevice(uint roleID)
    {
        var actionParam = new Client.Network.Amusement.AmusementActionParam_Invite() { m_RoleID = roleID };
        var requestMsg = new Client.Network.Amusement.GameMsg_C2S_DoAmusementAction()
        {
            m_ActionType = actionParam.ActionType,
            m_Param = actionParam,
        };
        NetworkMgr.SendMsg(requestMsg);
    }

    /// <summary>
    /// Copies the ids into the message's list. The server reply goes to OnInvitePlayerSuc or
    /// OnInvitePlayerFail.
    /// </summary>
    public void RequestInvitePlayer(List<uint> inviteList)
    {
        var requestMsg = new Client.Network.Amusement.GameMsg_C2S_InviteAmusementPlayer();
        requestMsg.mInviteList.AddRange(inviteList);
        NetworkMgr.SendMsg(requestMsg);
    }

    /// <summary>
    /// On success, OnRefreshRoomInfo redraws the header from AmusementData rather than from the
    /// reply. Failures are shown by OnChangeInfoFail.
    /// </summary>
    public void RequestChangeInfo(string newName, string newPwd)
    {
        var requestMsg = new Client.Network.Amusement.GameMsg_C2S_ChangeAmusementRoomInfo() { m_NewName = newName, m_NewPwd = newPwd };
        NetworkMgr.SendMsg(requestMsg);
    }

    /// <summary>
    /// Handled by OnRefreshRoomHost on success and by OnChangeHostFail on failure.
    /// </summary>
    public void RequestSetHost(uint roleID)
    {
        var requestMsg = new Client.Network.Amusement.GameMsg_C2S_ChangeAmusementRoomHost() { m_NewHostID = roleID };
        NetworkMgr.SendMsg(requestMsg);
    }

    /// <summary>
    /// The message type follows the mode. Failures go to OnKickPlayerFailCatWalk or
    /// OnKickPlayerFailNormal.
    /// </summary>
    public void RequestKickPlayer(uint roleID)
    {
        if (m_isCatWalk)
        {
            NetworkMgr.SendMsg(new Client.Network.CatWalk.GameMsg_C2S_GroupAmuse_KickPlayer() { m_nPlayerID = roleID });
        }
        else
        {
            NetworkMgr.SendMsg(new Client.Network.Amusement.GameMsg_C2S_KickAmusementPlayer() { m_RoleId = roleID });
        }
    }

    public void RequestAddToDanceGroup(uint roleID)
    {
        MainLogic.RequestAddToDanceGroup(roleID);
    }

    /// <summary>
    /// These network handlers are registered once, when the component first starts. They are
    /// separate from the messenger listeners, which follow enable and disable. Player-enter
    /// messages from both modes share OnPlayerEnter, while quits and failures have a handler per
    /// mode.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitAmuseRoomFail, OnQuitNormalRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail, OnQuitCatWalkRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoSuc, OnRefreshRoomInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoFail, OnChangeInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseKickPlayerFail, OnKickPlayerFailNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_KickPlayerFail, OnKickPlayerFailCatWalk);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusePromoteHostSuc, OnRefreshRoomHost);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusePromoteHostFail, OnChangeHostFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseInvitePlayerSuc, OnInvitePlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseInvitePlayerFail, OnInvitePlayerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseEnterPlayer, OnPlayerEnter);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer, OnPlayerEnter);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseQuitPlayer, OnNormalPlayerQuit);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer, OnCatWalkPlayerQuit);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoAmusementActionFail, OnDoActionFailNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_DoDeviceFail, OnDoActionFailCatWalk);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoAmusementActionSuc, OnDoActionSucNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusementEventNotic, OnAmusementEvent);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleNameResultNew, OnChangeName);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle, OnReceiveCarpoolVehicle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes, OnReplyCarpoolVehicle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToRoomResult, OnSwitchToRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetFightingTimeRes, OnGetFightTimeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnlockPoseRes, OnUnlockPoseRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnlockPoseRes, OnUnlockPoseRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShowBackroom_GetListRes, OnCatWalkMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetStageInfoRes, OnMsgCatWalkRefreshState);


        // Star show visibility is set once here from the function switch. Later tip changes arrive
        // through ShowStarShowTips.
        InitStarShow();

        if (m_PhotoMode != null)
        {
            m_PhotoMode.Init();
        }
    }

    /// <summary>
    /// Reply to OnClickCatWalkMemberList. Passes this window's GameObject and the server's member
    /// list to the member control. A reply of another type is ignored.
    /// </summary>
    private void OnCatWalkMemberList(GameMsgBase msg)
    {
        if (m_CatWalkMemberList != null)
        {
            LE_CatWalk_Pose.GameMsg_S2C_TShowBackroom_GetListRes req = msg as LE_CatWalk_Pose.GameMsg_S2C_TShowBackroom_GetListRes;
            if (req != null)
            {
                m_CatWalkMemberList.InitMemberControl(gameObject, req.m_listMember);
            }
        }
    }

    /// <summary>
    /// Reads the stage from CatWalkData, not from the message. The BackstagePhoto stage shows the
    /// photo button and hides the bag and rank buttons, and any other stage does the reverse.
    /// InitCatWalkRoom applies the same rule.
    /// </summary>
    private void OnMsgCatWalkRefreshState(GameMsgBase msg) 
    {
        bool ishideBackStageState = ILE_CatWalk_Pose.CatWalkData.TimeStage == CatWalkTimeStage.BackstagePhoto;
        m_btnPhoto.gameObject.SetActive(ishideBackStageState);
        m_btnBag.gameObject.SetActive(!ishideBackStageState);
        m_btnDanceGroupRank.gameObject.SetActive(!ishideBackStageState);
    }

    /// <summary>
    /// Rebuilds the pose list so newly unlocked poses appear.
    /// </summary>
    private void OnUnlockPoseRes(GameMsgBase Msg)
    {
        if (m_SingleActionList != null)
        {
            m_SingleActionList.RefreshActionList();
        }
    }

    /// <summary>
    /// Passed to AttachPhotoCapture as the start callback. It sends an analytics event for scene
    /// ids 1 and 2, hides the scrolling announcement, and disables every UI camera and the board
    /// camera. OnEndPhotoCallback undoes each of these steps apart from the event.
    /// </summary>
    private void OnStartPhotoCallback()
    {
        if (AmusementData.m_SceneId == AMUSEMENT_MUMA)
        {
            GlobalFunc.SendUmengEventName("shikong_photo_muma");
        }
        else if (AmusementData.m_SceneId == AMUSEMENT_BEAR)
        {
            GlobalFunc.SendUmengEventName("shikong_photo_bear");
        }

        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        int UICount = m_UICameras.Length;
        for (int i = 0; i < UICount; ++i)
        {
            m_UICameras[i].enabled = false;
        }

        if (null != m_PersonBoardCtrl)
        {
            m_PersonBoardCtrl.SetCamera(false);
        }
    }

    private void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        int UICount = m_UICameras.Length;
        for (int i = 0; i < UICount; ++i)
        {
            m_UICameras[i].enabled = true;
        }

        if (null != m_PersonBoardCtrl)
        {
            m_PersonBoardCtrl.SetCamera(true);
        }
    }

    /// <summary>
    /// Does nothing until CreatePrefab has created chatUI_HSCtrl.
    /// </summary>
    private void ShowScreenChatWindow()
    {
        /*显示聊天窗口*/
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.Init();
        }
    }

    /// <summary>
    /// Stops only automatic movement. It does nothing when there is no main player.
    /// </summary>
    private void StopMove()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            player.MovementMotor.StopAutoMove();
        }
    }

    /// <summary>
    /// Every joystick move both stops auto-move and sends a stop-pose request to the server.
    /// </summary>
    private void OnJoystickMoved()
    {
        StopMove();
        RequestStopPose();
    }

    /// <summary>
    /// Calls ChangeToRoomUI first to set the root panels and the vehicle control. It then closes
    /// the invite, room-info and option panels before filling the header, lock, host authority and
    /// colour from AmusementData.
    /// </summary>
    private void InitRoom()
    {
        ChangeToRoomUI();

        m_Invite.gameObject.SetActive(false);
        m_RoomInfo.gameObject.SetActive(false);
        m_OptionList.HideObject();

        m_RoomInformation.UpdateRoomInfo(AmusementData.m_RoomId, AmusementData.m_RoomName);
        m_RoomInformation.UpdateRoomLock(AmusementData.m_HasPwd);
        m_RoomInformation.SetAuthority(AmusementData.m_IsHost);

        // Returns null when no style is found for the room colour, and the title background is
        // then left as it is.
        AmusementStyleInfo styleInfo = GetStyleInfo();
        if (styleInfo != null)
        {
            m_RoomInformation.ChangeRoomColor(styleInfo.TitleBgAtlas, styleInfo.TitleBgSprite);
        }

        if (m_FlyStateCtrl != null)
        {
            m_FlyStateCtrl.AttachFlyState();
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
        {
            m_VehicleControl.gameObject.SetActive(true);
            m_VehicleControl.CheckVehicleState();
        }
        else
        {
            m_VehicleControl.gameObject.SetActive(false);
        }

        // "D3" pads to at least three digits: room 7 shows "007" and room 1234 shows "1234".
        m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
        m_RoomName.text = AmusementData.m_RoomName.ToString();
        ResetGuestCount();

        // The invite button state comes from the main player's own guest entry. Without a main
        // player the line label is cleared and an error is logged.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            m_CurrentLine.text = player.RoleAttr.CurLineName;

            SetInviteBtnState(player.RoleAttr.RoleID);
        }
        else
        {
            m_CurrentLine.text = string.Empty;
            Debug.LogError("AmusementUI_Control InitRoom, NewPlayer can not be null.");
        }

        SetSwitchBtn();
    }

    /// <summary>
    /// Used in normal mode only, where the label reads members over capacity, for example "3/8" for
    /// 3 members in an 8-place room. In cat-walk mode the label is left untouched.
    /// </summary>
    private void ResetGuestCount()
    {
        if (!m_isCatWalk)
        {
            m_GuestCount.text = AmusementData.MemberCount.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();
        }
    }

    /// <summary>
    /// Rebuilds the guest list in normal mode only. In cat-walk mode it does nothing.
    /// </summary>
    private void ResetGuestList()
    {
        if (!m_isCatWalk)
        {
            m_GuestList.InitGuestList();
        }
    }

    /// <summary>
    /// Enables the room invite button only when the given role is host. Nothing changes if the role
    /// is not in the guest data or the button is unset.
    /// </summary>
    private void SetInviteBtnState(uint roleID)
    {
        Client.Network.Amusement.AmusementPlayer player = AmusementData.GetAmusementGuestById(roleID);
        if (player != null && m_RoomInviteBtn != null)
        {
            if (player.m_IsHost)
            {
                m_RoomInviteBtn.isEnabled = true;
            }
            else
            {
                m_RoomInviteBtn.isEnabled = false;
            }
        }
    }

    /// <summary>
    /// Sets the three roots directly instead of calling ChangeToRoomUI, so m_CurUIType keeps its
    /// previous value. Vehicle, switch, room button and lock are all hidden. The photo, bag and
    /// rank buttons then follow the current cat-walk stage.
    /// </summary>
    private void InitCatWalkRoom()
    {
        m_OnDeviceUI.SetActive(false);
        m_OffDeviceUI.SetActive(true);
        m_OnCatWalkUI.SetActive(true);

        m_Invite.gameObject.SetActive(false);
        m_RoomInfo.gameObject.SetActive(false);
        m_OptionList.HideObject();

        if (m_FlyStateCtrl != null)
        {
            m_FlyStateCtrl.AttachFlyState();
        }

        m_VehicleControl.gameObject.SetActive(false);

        m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
        m_RoomName.text = AmusementData.m_RoomName.ToString();
        ResetGuestCount();

        m_BtnSwitch.SetActive(false);
        m_RoomBtn.gameObject.SetActive(false);
        m_RoomLock.gameObject.SetActive(false);
        bool ishideBackStageState = ILE_CatWalk_Pose.CatWalkData.TimeStage == CatWalkTimeStage.BackstagePhoto;
        m_btnPhoto.gameObject.SetActive(ishideBackStageState);
        m_btnBag.gameObject.SetActive(!ishideBackStageState);
        m_btnDanceGroupRank.gameObject.SetActive(!ishideBackStageState);
    }

    /// <summary>
    /// The button starts disabled with the default label. It is enabled only when a scene is
    /// current and the player's device is found, invites are not forbidden, and the device's
    /// InviteType is non-zero. No other player may be on that device. For example, InviteType 1
    /// with the player alone on the device enables it.
    /// </summary>
    private void SetDeviceInviteBtn()
    {
        m_DeviceInviteBtn.isEnabled = false;
        m_DeviceInviteBtnLab.color = Color.white;
        m_DeviceInviteBtnLab.text = SystemTips.GetTipsContent("Amusement_InviteAll");
        if (CSceneBehaviour.Current != null)
        {
            ISceneItem newScene = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
            if (newScene != null && !m_ForbiddenInvite && newScene.InviteType != 0)
            {
                List<uint> guestList = AmusementData.GetOtherPlayerOnItem(newScene.ItemIndex, AmusementData.m_MeInfo.m_RoleId);
                if (guestList.Count == 0)
                {
                    m_DeviceInviteBtn.isEnabled = true;
                    PlayerBase player = CommonLogicData.MainPlayer;
                    string contentID = string.Empty;
                    if (newScene.InviteType == 1)
                    {
                        contentID = "Amusement_InviteAll";
                    }
                    else if (newScene.InviteType == 2)
                    {
                        contentID = "Amusement_InviteAll";
                    }
                    else if (newScene.InviteType == 3)
                    {
                        contentID = "Amusement_InviteAll";
                    }

                    m_DeviceInviteBtnLab.text = SystemTips.GetTipsContent(contentID);
                }
            }
        }
    }

    /// <summary>
    /// The button starts hidden and disabled. It is shown only on a device whose behaviour is
    /// PlayerExpressLoveOnDevice. It is enabled and recoloured only when the player has no couple
    /// and at least one other player shares the device.
    /// </summary>
    private void SetRequestCoupleBtn()
    {
        m_RequestCoupleBtn.isEnabled = false;
        m_RequestCoupleBtnLab.color = Color.white;
        m_RequestCoupleBtn.gameObject.SetActive(false);
        
        if (CSceneBehaviour.Current != null)
        {
            ISceneItem newScene = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
            if (newScene != null && newScene.SceneBehaviour.BehaviourID == BehaviourID.PlayerExpressLoveOnDevice)
            {               
                m_RequestCoupleBtn.gameObject.SetActive(true);
                if (!CoupleData.m_HasCouple)
                {
                    List<uint> guestList = AmusementData.GetOtherPlayerOnItem(AmusementData.m_MeItemIndex, AmusementData.m_MeInfo.m_RoleId);
                    if (guestList.Count > 0)
                    {
                        m_RequestCoupleBtn.isEnabled = true;
                        m_RequestCoupleBtnLab.color = m_RequestCoupleBtnCor;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Re-evaluates both device buttons, since the state of the device and of the other players may
    /// have changed since they were last drawn.
    /// </summary>
    private void OnClickArrowBtn()
    {
        SetDeviceInviteBtn();
        SetRequestCoupleBtn();
    }

    /// <summary>
    /// The bag opens with this window as owner, and the pose list is hidden at once with no tween.
    /// </summary>
    private void OnClickBagBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_itembag, UIID);
        HideSingleList();
    }

    /// <summary>
    /// Unlike the bag, the mall tweens the pose list away, and only if the list is showing.
    /// </summary>
    private void OnClickMallBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_mall, UIID);
        TryHideSingleList();
    }

    /// <summary>
    /// Shows the invite panel, then fills it. In Room mode it gets the room list. In Device mode it
    /// gets the all-players list for InviteType 1 or the different-sex list for type 3. Other types
    /// leave the panel shown but unfilled.
    /// </summary>
    private void OnClickInviteBtn()
    {
        m_Invite.gameObject.SetActive(true);

        if (m_CurUIType == UIType.Room)
        {
            m_Invite.InitRoomInviteList();
        }
        else if (m_CurUIType == UIType.Device)
        {
            if (CSceneBehaviour.Current != null)
            {
                ISceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
                if (sceneItem != null)
                {
                    if (sceneItem.InviteType == 1)
                    {
                        m_Invite.InitDeviceInviteAllList();
                    }
                    else if (sceneItem.InviteType == 3)
                    {
                        m_Invite.InitDeviceInviteDiffSexList();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the room info panel and initialises it for changing the name and password through
    /// RequestChangeInfo.
    /// </summary>
    private void OnClickPasswordBtn()
    {
        m_RoomInfo.gameObject.SetActive(true);
        m_RoomInfo.InitChangeInfo();
    }

    /// <summary>
    /// Requests the dance group ranking list from the server.
    /// </summary>
    private void OnClickCatWalkDanceGroupRank()
    {
        LE_CatWalk_Pose.GameMSG_C2S_TShow_GetTopList reqMsg = new LE_CatWalk_Pose.GameMSG_C2S_TShow_GetTopList();
        NetworkMgr.SendMsg(reqMsg);


    }

    /// <summary>
    /// Clears the backstage room flag, then asks to leave the cat-walk room for the photo
    /// destination. The wait covers both the success reply and the failure reply, and
    /// OnQuitCatWalkRoomFail shows the failure.
    /// </summary>
    private void OnClickCatWalkPhoto() 
    {
        CatWalkBackStageData.Instance.HasRoom = false;

        LE_CatWalk_Pose.GameMsg_C2S_GroupAmuse_QuitRoom requestMsg = new LE_CatWalk_Pose.GameMsg_C2S_GroupAmuse_QuitRoom()
        {
            m_nQuitTo = RoomQuitTo.CatWalkPhoto
        };
        NetworkMgr.SendMsg(requestMsg);

        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc, GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail });
    }
    private void OnClickCatWalkMemberList()
    {
        LE_CatWalk_Pose.GameMsg_C2S_TShowBackroom_GetList reqMsg = new LE_CatWalk_Pose.GameMsg_C2S_TShowBackroom_GetList();
        NetworkMgr.SendMsg(reqMsg);
    }

    private void OnClickActionBtn()
    {
        ToggleSingleList();
    }

    //! 拍照模式
    private void OnClickPhotoMode()
    {
        StopMove();

        HideSingleList();
        ShowPhotoMode(true);
    }

    /// <summary>
    /// The pose id is sent as a byte. Cat-walk mode uses the group posing message, and normal mode
    /// wraps it in a pose param inside the generic action message.
    /// </summary>
    private void OnPose(byte id)
    {
        if (m_isCatWalk)
        {
            LE_CatWalk_Pose.GameMsg_C2S_GroupAmuse_Posing poseMsg = new LE_CatWalk_Pose.GameMsg_C2S_GroupAmuse_Posing();
            poseMsg.m_nPoseId = id;
            NetworkMgr.SendMsg(poseMsg);
        }
        else
        {
            var actionParam = new Client.Network.Amusement.AmusementActionParam_Pose() { m_PoseAniID = id };
            var requestMsg = new Client.Network.Amusement.GameMsg_C2S_DoAmusementAction()
            {
                m_ActionType = actionParam.ActionType,
                m_Param = actionParam,
            };
            NetworkMgr.SendMsg(requestMsg);
        }

    }

    /// <summary>
    /// Refreshes the guest list and count before the panel opens, and tweens the pose list away if
    /// it is showing.
    /// </summary>
    private void OnClickGuestBtn()
    {
        ResetGuestList();
        ResetGuestCount();

        TryHideSingleList();
    }

    /// <summary>
    /// Opens the option list anchored at the clicked guest entry, carrying that guest's info.
    /// Clicks on the player's own entry, on null objects and on objects without a guest item are
    /// ignored.
    /// </summary>
    private void OnClickGuestItem(GameObject go)
    {
        if (go != null)
        {
            AmusementUI_GuestItem guestItem = go.GetComponent<AmusementUI_GuestItem>();
            if (guestItem != null && !CommonLogicData.IsMainPlayer(guestItem.m_GuestId))
            {
                m_OptionList.ShowOptionList(guestItem.transform, guestItem.m_GuestInfo);
            }
        }
    }

    public void ReleaseSelectGuestItem()
    {
        if (m_SelectGuestItem != null)
        {
            m_SelectGuestItem.EnableMenuHook(false);
            m_SelectGuestItem = null;
        }
    }

    /// <summary>
    /// Sends "OnClick" to the member list state machine for the current mode. If that FSM is
    /// unassigned it logs an error instead.
    /// </summary>
    private void ClickMemberListBtnFSM()
    {
        if (m_isCatWalk)
        {
            if (m_FSMCatWalk != null)
            {
                m_FSMCatWalk.Fsm.Event("OnClick");
            }
            else
            {
                Debug.LogError("AmusementUI_Control ClickMemberListBtnFSM, m_FSMCatWalk can not be null.");
            }
        }
        else
        {
            if (m_FSMNormal != null)
            {
                m_FSMNormal.Fsm.Event("OnClick");
            }
            else
            {
                Debug.LogError("AmusementUI_Control ClickMemberListBtnFSM, m_FSMNormal can not be null.");
            }
        }
    }

    private void OnClickBlocking()
    {
        ClickMemberListBtnFSM();
    }

    /// <summary>
    /// When the guest block is active, the member panel is open. It is closed through the FSM and
    /// the option list is hidden before the board shows.
    /// </summary>
    private void OnBoardToShow()
    {
        if (m_GuestBlock.gameObject.activeSelf)
        {
            ClickMemberListBtnFSM();
            m_OptionList.HideObject();
        }
    }

    /// <summary>
    /// Leaving needs confirmation. DoLeaveRoom runs only on yes.
    /// </summary>
    private void OnClickBackBtn()
    {
        string msgContent = SystemTips.GetTipsContent("Room_LeaveRoom");
        TipsBoxMgr.ShowYesNoTipsBox(msgContent, DoLeaveRoom, null);
    }

    /// <summary>
    /// In cat-walk mode it clears the backstage room flag, quits toward the backstage and waits for
    /// the success or failure reply. In normal mode it sends a quit with an Unknown hall and does
    /// not wait.
    /// </summary>
    private void DoLeaveRoom()
    {
        if (m_isCatWalk)
        {
            CatWalkBackStageData.Instance.HasRoom = false;

            LE_CatWalk_Pose.GameMsg_C2S_GroupAmuse_QuitRoom requestMsg = new LE_CatWalk_Pose.GameMsg_C2S_GroupAmuse_QuitRoom()
            {
                m_nQuitTo = RoomQuitTo.CatWalkBackStage
            };
            NetworkMgr.SendMsg(requestMsg);

            MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc, GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail });
        }
        else
        {
            Client.Network.Amusement.GameMsg_C2S_QuitAmusementRoom requestMsg = new Client.Network.Amusement.GameMsg_C2S_QuitAmusementRoom()
            {
                m_HallId = RoomQuitToOther.Unknown,
            };
            NetworkMgr.SendMsg(requestMsg);
        }
    }

    /// <summary>
    /// Uses Unity SendMessage on the current scene's root object. With default options it logs an
    /// error if no component on that object has RequestStopUseAmusementItem.
    /// </summary>
    private void OnClickStopBtn()
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.gameObject.SendMessage("RequestStopUseAmusementItem");
        }
    }

    /// <summary>
    /// Each failure handler follows one pattern. It casts with as and ignores a message of another
    /// type, then looks up m_strError as a tip key and shows the text in an OK box.
    /// </summary>
    private void OnQuitNormalRoomFail(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_QuitAmusementRoomFail req = msg as Client.Network.Amusement.GameMsg_S2C_QuitAmusementRoomFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    private void OnQuitCatWalkRoomFail(GameMsgBase msg)
    {
        LE_CatWalk_Pose.GameMsg_S2C_GroupAmuse_QuitRoomFail req = msg as LE_CatWalk_Pose.GameMsg_S2C_GroupAmuse_QuitRoomFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    private void OnChangeInfoFail(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomInfoFail req = msg as Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomInfoFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    private void OnKickPlayerFailNormal(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_KickAmusementPlayerFail req = msg as Client.Network.Amusement.GameMsg_S2C_KickAmusementPlayerFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    private void OnKickPlayerFailCatWalk(GameMsgBase msg)
    {
        LE_CatWalk_Pose.GameMsg_S2C_GroupAmuse_KickPlayerFail req = msg as LE_CatWalk_Pose.GameMsg_S2C_GroupAmuse_KickPlayerFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    private void OnChangeHostFail(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomHostFail req = msg as Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomHostFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    /// <summary>
    /// The success reply needs no fields, so the message is not cast.
    /// </summary>
    private void OnInvitePlayerSuc(GameMsgBase msg)
    {
        string msgContent = SystemTips.GetTipsContent("Amusement_InviteSuc");
        TipsBoxMgr.ShowOKTipsBox(msgContent, null);
    }

    private void OnInvitePlayerFail(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_InviteAmusementPlayerFail req = msg as Client.Network.Amusement.GameMsg_S2C_InviteAmusementPlayerFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    private void OnDoActionFailNormal(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_DoAmusementActionFail req = msg as Client.Network.Amusement.GameMsg_S2C_DoAmusementActionFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    private void OnDoActionFailCatWalk(GameMsgBase msg)
    {
        LE_CatWalk_Pose.GameMsg_S2C_GroupAmuse_DoDeviceFail req = msg as LE_CatWalk_Pose.GameMsg_S2C_GroupAmuse_DoDeviceFail;
        if (req != null)
        {
            string msgContent = SystemTips.GetTipsContent(req.m_strError);
            TipsBoxMgr.ShowOKTipsBox(msgContent, null);
        }
    }

    /// <summary>
    /// Registered for both modes. In cat-walk mode both resets do nothing.
    /// </summary>
    private void OnPlayerEnter(GameMsgBase msg)
    {
        ResetGuestList();
        ResetGuestCount();
    }

    /// <summary>
    /// When the server names this player as the new host, the room button is shown, the invite
    /// button is enabled and a tip appears. In every case the guest list, count and device buttons
    /// are refreshed.
    /// </summary>
    private void OnNormalPlayerQuit(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_QuitAmusementPlayer req = msg as Client.Network.Amusement.GameMsg_S2C_QuitAmusementPlayer;
        if (req != null)
        {
            if (req.m_NewHostId == AmusementData.m_MeInfo.m_RoleId)
            {
                m_RoomBtn.gameObject.SetActive(true);
                m_RoomInviteBtn.isEnabled = true;

                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"), null);
            }

            ResetGuestList();
            ResetGuestCount();
            SetDeviceInviteBtn();
            SetRequestCoupleBtn();
        }
    }

    /// <summary>
    /// The guest list and count resets do nothing in cat-walk mode, so only the device invite and
    /// couple buttons change here.
    /// </summary>
    private void OnCatWalkPlayerQuit(GameMsgBase msg)
    {
        ResetGuestList();
        ResetGuestCount();
        SetDeviceInviteBtn();
        SetRequestCoupleBtn();
    }

    /// <summary>
    /// Redraws from AmusementData, not from the message. The lock sprite shows exactly when the
    /// room has a password.
    /// </summary>
    private void OnRefreshRoomInfo(GameMsgBase msg)
    {
        if (AmusementData.m_HasPwd)
        {
            m_RoomLock.gameObject.SetActive(true);
        }
        else
        {
            m_RoomLock.gameObject.SetActive(false);
        }

        m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
        m_RoomName.text = AmusementData.m_RoomName.ToString();
    }

    /// <summary>
    /// Uses AmusementData.m_IsHost. Gaining host shows the room button, enables the invite button
    /// and shows a tip. Losing it hides the room button, disables the invite button and resets its
    /// label to white.
    /// </summary>
    private void OnRefreshRoomHost(GameMsgBase msg)
    {
        if (AmusementData.m_IsHost)
        {
            m_RoomBtn.gameObject.SetActive(true);
            m_RoomInviteBtn.isEnabled = true;

            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"), null);
        }
        else
        {
            m_RoomBtn.gameObject.SetActive(false);
            m_RoomInviteBtn.isEnabled = false;
            m_RoomInviteBtnLab.color = Color.white;
        }
    }

    /// <summary>
    /// Handles successful normal-room actions. For USE_ITEM, a device with DeviceID 9 used by the
    /// main player gets a tip followed by an immediate stop request. Any other use of the player's
    /// own device refreshes the device buttons and hides the pose list. For STOP_USE_ITEM, the
    /// buttons are refreshed and the forbid flag is cleared if the main player stopped.
    /// </summary>
    private void OnDoActionSucNormal(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_DoAmusementActionSuc req = msg as Client.Network.Amusement.GameMsg_S2C_DoAmusementActionSuc;
        if (req != null)
        {
            FsmBool shouqi = m_FsmInvite.FsmVariables.GetFsmBool("shouqi");
            if (req.m_ActionType == (int)Client.Network.Amusement.ACTION_TYPE.USE_ITEM)
            {
                if (!shouqi.Value)
                {
                    shouqi.Value = false;
                    m_FsmInvite.SendEvent("OnClick");
                }

                // This direct cast expects a USE_ITEM reply to carry a use-item param, and throws
                // if the param has another type.
                Client.Network.Amusement.AmusementActionParam_UseItem useParam = (Client.Network.Amusement.AmusementActionParam_UseItem)req.m_Param;
                if (useParam != null)
                {
                    if (CSceneBehaviour.Current != null)
                    {
                        var item = CSceneBehaviour.Current.GetSceneObjByIndex((int)useParam.m_ItemIndex);
                        if (item != null
                            && item.DeviceID == 9)
                        {
                            if (useParam.m_RoleID == CommonLogicData.MainPlayerID)
                            {
                                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_ShowTips"), null);
                                OnClickStopBtn();
                            }
                        }
                        else if (useParam.m_ItemIndex == AmusementData.m_MeItemIndex)
                        {
                            SetDeviceInviteBtn();
                            SetRequestCoupleBtn();

                            HideSingleList();
                        }
                    }
                }
            }
            else if (req.m_ActionType == (int)Client.Network.Amusement.ACTION_TYPE.STOP_USE_ITEM)
            {
                if (shouqi.Value)
                {
                    shouqi.Value = true;
                    m_FsmInvite.SendEvent("OnClick");
                }

                SetDeviceInviteBtn();
                SetRequestCoupleBtn();

                // Like the use-item cast, this expects STOP_USE_ITEM replies to carry a stop-use
                // param.
                Client.Network.Amusement.AmusementActionParam_StopUseItem stopUseParam = (Client.Network.Amusement.AmusementActionParam_StopUseItem)req.m_Param;
                if (CommonLogicData.IsMainPlayer(stopUseParam.m_RoleID))
                {
                    m_ForbiddenInvite = false;
                }
            }
        }
    }

    /// <summary>
    /// Acts only on the Changing event. The invite panel is closed only when the player's current
    /// device has DeviceID 1.
    /// </summary>
    private void OnAmusementEvent(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_AmusementEventNotic req = msg as Client.Network.Amusement.GameMsg_S2C_AmusementEventNotic;
        if (req != null)
        {
            if (req.m_EventID == (byte)AmusementEventID.Changing)
            {
                if (CSceneBehaviour.Current != null)
                {
                    ISceneItem sceneItem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
                    if (sceneItem != null && sceneItem.DeviceID == 1)// this device type is changng cliths machine
                    {
                        m_Invite.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the guest list so a renamed player's new name is shown.
    /// </summary>
    private void OnChangeName(GameMsgBase msg)
    {
        ResetGuestList();
    }

    /// <summary>
    /// A carpool invite is queued in the message box only when all three conditions hold. The main
    /// player must wear no transform cloth, must not be on a device (m_MeItemIndex 0), and must not
    /// already be on a vehicle. Otherwise the invite is dropped without notice.
    /// </summary>
    private void OnReceiveCarpoolVehicle(GameMsgBase msg)
    {
        bool hasTransform = true;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null && player.RoleItem.HasTransformCloth())
        {
            hasTransform = false;
        }
        if (AmusementData.m_MeItemIndex != 0)
        {
            hasTransform = false;
        }
        if (VehicleData.IsOnVehicle)
        {
            hasTransform = false;
        }

        if (hasTransform)
        {
            Client.Network.Vehicle.GameMsg_S2C_ReceiveCarpoolVehicle reqMsg = msg as Client.Network.Vehicle.GameMsg_S2C_ReceiveCarpoolVehicle;
            if (reqMsg != null)
            {
                VehicleInviteInfo info = new VehicleInviteInfo();
                info.m_nVehicleID = reqMsg.m_nVehicleID;
                info.m_nInviteID = reqMsg.m_nInviterID;
                info.m_strInviteName = reqMsg.m_strInviterName;
                info.m_nSceneID = reqMsg.m_nSceneID;

                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_vehiclereceive, info, reqMsg.m_strInviterName);
            }
        }
    }

    /// <summary>
    /// Error type Vehicle_None means success and shows nothing. Any other type picks a tip by
    /// suffix, so error type 3 reads the key "Vehicle_ReplyCarpoolRes_3".
    /// </summary>
    private void OnReplyCarpoolVehicle(GameMsgBase msg)
    {
        Client.Network.Vehicle.GameMsg_S2C_ReplyCarpoolVehicleRes reqMsg = msg as Client.Network.Vehicle.GameMsg_S2C_ReplyCarpoolVehicleRes;
        if (reqMsg != null
            && reqMsg.m_nErrorType != (byte)VehicleReplyErrorType.Vehicle_None)
        {
            string ret = SystemTips.GetTipsContent("Vehicle_ReplyCarpoolRes_" + reqMsg.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(ret, null);
        }
    }

    /// <summary>
    /// Looks up the style by AmusementData.m_RoomColor. Callers check for null.
    /// </summary>
    private AmusementStyleInfo GetStyleInfo()
    {
        return TransfomrInfoMgr.GetStyleInfo(AmusementData.m_RoomColor);
    }

    /// <summary>
    /// Prompts only when a cloth-effect transform id is set. On yes, OnClickSwitchToRoom sends the
    /// request.
    /// </summary>
    private void OnClickBtnSwitch()
    {
        if (AmusementData.m_ClothEffectTransformID != 0)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("AmusementRoom_SwitchMode"), OnClickSwitchToRoom, null);
        }
    }

    /// <summary>
    /// Sends the client's phone OS along with the request. OnSwitchToRoom shows a non-zero error
    /// code.
    /// </summary>
    private void OnClickSwitchToRoom()
    {
        Client.Network.Amusement.GameMsg_C2S_SwitchToRoom req = new Client.Network.Amusement.GameMsg_C2S_SwitchToRoom()
        {
            m_PhoneOS = (byte)CommonValue.PhoneOS
        };
        NetworkMgr.SendMsg(req);
    }

    /// <summary>
    /// The switch button shows only for the host of a room with a non-zero cloth-effect transform
    /// id. The info group moves to x -60 to leave room for it, or back to 0. Only x changes.
    /// </summary>
    private void SetSwitchBtn()
    {
        bool btnActive = AmusementData.m_ClothEffectTransformID != 0;
        btnActive &= AmusementData.m_IsHost;

        m_BtnSwitch.SetActive(btnActive);

        Vector3 position = m_InfoGroup.localPosition;
        if (btnActive)
        {
            position.x = -60;
        }
        else
        {
            position.x = 0;
        }
        m_InfoGroup.localPosition = position;
    }

    /// <summary>
    /// Error code 0 shows nothing. Any other code picks a tip by suffix, so code 2 reads
    /// "Room_SwitchToAmusementError_2".
    /// </summary>
    private void OnSwitchToRoom(GameMsgBase msg)
    {
        Client.Network.Amusement.GameMsg_S2C_SwitchToRoomResult req = msg as Client.Network.Amusement.GameMsg_S2C_SwitchToRoomResult;
        if (req != null && req.m_ErrorCode != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_SwitchToAmusementError_" + req.m_ErrorCode.ToString()), null);
        }
    }

    /// <summary>
    /// Activates the list and hides its panel contents during the tween, then stops any running
    /// move and scale tweens. It tweens toward the hide targets if the list is currently shown, or
    /// toward the show targets if not. The flag flips only after both tweens start, so they read
    /// the old state. For example, a flag of false tweens to show and then becomes true, which
    /// makes OnFinishTweenSinglePose reveal the panel.
    /// </summary>
    private void ToggleSingleList()
    {
        if (m_SingleActionList != null)
        {
            GameObject singleList = m_SingleActionList.gameObject;
            singleList.SetActive(true);
            m_SingleActionList.ShowPanel(false);

            iTween.Stop(singleList, "move");
            iTween.Stop(singleList, "scale");

            iTween.MoveTo(singleList, iTween.Hash(
                "time", m_SinglePoseTweenTime,
                "islocal", true,
                "position", m_IsToggleSinglePose ? m_PosePosHide : m_PosePosShow,
                "easetype", m_SinglePoseEaseType)
                );

            iTween.ScaleTo(singleList, iTween.Hash(
                "time", m_SinglePoseTweenTime,
                "scale", m_IsToggleSinglePose ? m_PoseScaleHide : m_PoseScaleShow,
                "oncomplete", "OnFinishTweenSinglePose",
                "oncompletetarget", gameObject,
                "easetype", m_SinglePoseEaseType)
                );

            m_IsToggleSinglePose = !m_IsToggleSinglePose;
        }
    }

    /// <summary>
    /// Called by the scale tween's oncomplete. It reveals and refreshes the panel only when the
    /// list ended in the shown state. After a hide tween the object stays active with its panel
    /// hidden.
    /// </summary>
    private void OnFinishTweenSinglePose()
    {
        if (m_IsToggleSinglePose && m_SingleActionList != null)
        {
            m_SingleActionList.ShowPanel(true);
            m_SingleActionList.RefreshActionList();
        }
    }

    /// <summary>
    /// Hides the list at once. It stops the tweens, deactivates the object, snaps it to the hide
    /// position and scale for the current mode, and resets the toggle flag so the next toggle
    /// tweens it to shown.
    /// </summary>
    private void HideSingleList()
    {
        if (m_SingleActionList != null)
        {
            Transform singleList = m_SingleActionList.transform;
            GameObject singleActionList = m_SingleActionList.gameObject;
            if (singleActionList != null)
            {
                iTween.Stop(singleActionList, "mov");
                iTween.Stop(singleActionList, "scale");
                singleActionList.SetActive(false);
            }

            if (singleList != null)
            {
                singleList.localPosition = m_PosePosHide;
                singleList.localScale = m_PoseScaleHide;
            }
            m_IsToggleSinglePose = false;
        }
    }

    /// <summary>
    /// Does nothing when the list is hidden. Otherwise it starts the hide tween.
    /// </summary>
    private void TryHideSingleList()
    {
        if (m_IsToggleSinglePose)
        {
            ToggleSingleList();
            m_IsToggleSinglePose = false;
        }
    }

    /// <summary>
    /// Posing is refused with a tip while the player is on a vehicle. A null pose is ignored.
    /// </summary>
    public void OnPoseSingleAction(PoseInfo poseInfo)
    {
        if (VehicleData.IsOnVehicle)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pose_Fail_IsOnVehicle"), null);
        }
        else
        {
            if (poseInfo != null)
            {
                OnPose(poseInfo.PoseId);
            }
        }
    }

    /// <summary>
    /// Opens the star show brief with this window as owner.
    /// </summary>
    private void OnClickStarShow()
    {
        StarShowData.ShowBreifStarShow(UIID);
    }

    /// <summary>
    /// Called once from Start. It shows the star show entry only while the function switch is on,
    /// and then sets the tip marker from the current StarShowData state.
    /// </summary>
    private void InitStarShow()
    {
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

    /// <summary>
    /// Hides the pose list at once when the item bag opens.
    /// </summary>
    private void OnShowItemBag()
    {
        HideSingleList();
    }

    /// <summary>
    /// Reply to the fighting-time request sent by OnShowWnd in cat-walk mode. It starts the
    /// countdown with the server's time value if both the reply and the countdown are present.
    /// </summary>
    private void OnGetFightTimeRes(GameMsgBase msg)
    {
        LE_CatWalk_Pose.GameMsg_S2C_TShow_GetFightingTime req = msg as LE_CatWalk_Pose.GameMsg_S2C_TShow_GetFightingTime;
        if (req != null && m_CatWalkTimeCountDown != null)
        {
            m_CatWalkTimeCountDown.InitTimeCountDown(req.m_nTime);
        }
    }

    /// <summary>
    /// Sets the global photo-mode flag first. Turning it on attaches the capture control with the
    /// start and end callbacks and the Studio share flag, then detaches the media player and
    /// message box. Turning it off reverses this. _InitWnd calls it with false, so each show and
    /// refresh reattaches the docks.
    /// </summary>
    private void ShowPhotoMode(bool isShow)
    {
        AmusementData.IsPhotoMode = isShow;

        if (isShow)
        {
            PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback, ShareUIFlag.Studio);

            MediaPlayerMgr.DettachMedia();
            MsgBoxUI_BoxCtrl.DettachMsgBox();
        }
        else
        {
            PhotoCaptureControl.DettachPhotoCapture();

            MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);
            MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
        }

        if (m_PhotoMode != null)
        {
            m_PhotoMode.Show(isShow);
        }
    }

    /// <summary>
    /// Leaves photo mode, which reattaches the media player and message box.
    /// </summary>
    private void OnClickQuitPhotoMode()
    {
        ShowPhotoMode(false);
    }

    /// <summary>
    /// Also serves as the StarShowData tips callback that _InitWnd registers and OnHideWnd and
    /// OnRefreshWnd remove.
    /// </summary>
    private void ShowStarShowTips(bool isShowTips)
    {
        if (m_GoStarShowTips != null)
        {
            m_GoStarShowTips.SetActive(isShowTips);
        }
    }

    /// <summary>
    /// Called when the FSM finishes a single pose, and tweens the pose list away if it is showing.
    /// </summary>
    private void OnFSMMsgFinishSinglePose()
    {
        TryHideSingleList();
    }
}
