/*
 * Runs the screen shown inside a studio. Start registers handlers for the studio's server replies,
 * and Start runs only once per component. OnShowWnd and OnHideWnd attach and detach the photo,
 * media, guide and share hooks each time the window opens or closes. Button states are worked out
 * again from StudioData whenever the server reports a studio state change, a join, a quit or a
 * kick; host and guest go through separate toggle methods. Most clicks send a client-to-server
 * message and then wait for a matching success or fail reply. Update counts the time label down
 * from StudioData.m_StudioTimeRemain until it reaches zero.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Share;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Studio;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic.Share;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;

/// <summary>
/// 演舞场内UI
/// </summary>
public class StudioUI_InteriorCtrl :  UIWnd
{
    /// <summary>
    /// This flag identifies the window to UIMgr. OnOpenItemBagClickEvent and OnOpenMallClickEvent
    /// also pass it twice when they open the item bag and the mall.
    /// </summary>
    public override UIFlag UIID { get { return UIFlag.ui_studio_interior; } }

    /// <summary>
    /// 演舞场名称
    /// </summary>
    [SerializeField]
    private UILabel m_StudioNameLabel;


    /// <summary>
    /// 演舞场ID
    /// </summary>
    [SerializeField]
    private UILabel m_StudioIdLabel;


    /// <summary>
    /// 其他操作栏
    /// </summary>
    [SerializeField]
    private GameObject m_OtherGroupObj;


    /// <summary>
    /// 多人表情栏
    /// </summary>
    [SerializeField]
    private GameObject m_MultipleGroupObj;


    /// <summary>
    /// 展示名字文本
    /// </summary>
    [SerializeField]
    private UILabel m_ShowNameLabel;


    /// <summary>
    /// 关闭图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_CloseImageBtn;


    /// <summary>
    /// 续期图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_RenewalsImageBtn;


    /// <summary>
    /// 续期文本
    /// </summary>
    [SerializeField]
    private UILabel m_RenewalsLabel;


    /// <summary>
    /// 多人图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_MultipleImageBtn;

    /// <summary>
    /// 单人图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_SingleImageBtn;

    /// <summary>
    /// 更改背景图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_ChangeCurtainImageBtn;

    /// <summary>
    /// 物品背包图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_ItemBagImageBtn;

    /// <summary>
    /// 商城图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_MallImageBtn;

    /// <summary>
    /// 底部背景图片
    /// </summary>
    [SerializeField]
    private UISprite m_BottomBackGround;

    /// <summary>
    /// 邀请器
    /// </summary>
    [SerializeField]
    private RoomUI_Invite m_InviteCtrl;

    /// <summary>
    /// 邀请图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_InviteImageBtn;


    /// <summary>
    /// 开始图片按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_BeginImageBtn;

    /// <summary>
    /// 开始文本
    /// </summary>
    [SerializeField]
    private UILabel m_BeginLabel;

    /// <summary>
    /// 演舞场玩家列表
    /// </summary>
    [SerializeField]
    private StudioUI_PlayerList m_PlayerList;

    /// <summary>
    /// 照相UI对应相机
    /// </summary>
    [SerializeField]
    private Camera[] m_UICameras;


    /// <summary>
    /// 相机拍摄Dock
    /// </summary>
    [SerializeField]
    private Transform m_CaptureDock;

    /// <summary>
    /// 视频拍摄Dock
    /// </summary>
    [SerializeField]
    private Transform m_MediaPlayerDock;


    /// <summary>
    /// 动作列表
    /// </summary>
    [SerializeField]
    private StudioUI_ActionList m_StudioUIActionList;


    /// <summary>
    /// 时间标签
    /// </summary>
    [SerializeField]
    private UILabel m_Time;

    /// <summary>
    /// 时间是否尽了
    /// </summary>
    private bool m_TimeUp = false;

    /// <summary>
    /// 照相常规界面
    /// </summary>
    [SerializeField]
    private GameObject m_PreviewUI;

    /// <summary>
    /// 线路标签
    /// </summary>
    [SerializeField]
    private UILabel m_LabelCurLine;

    /// <summary>
    /// 聊天窗口界面
    /// </summary>
    [SerializeField]
    private ChatUI_HSCtrl m_chatUI_HSCtrl;

    #region 引导用锚点
    /// <summary>
    /// 引导动作锚点
    /// </summary>
    [SerializeField]
    Transform m_NewGuidePoseDock;

    /// <summary>
    /// 引导拍照按钮锚点
    /// </summary>
    [SerializeField]
    Transform m_NewGuidePhotoDock;

    /// <summary>
    /// 引导关闭按钮锚点
    /// </summary>
    [SerializeField]
    Transform m_NewGuideCloseDock;
    #endregion

    /// <summary>
    /// tips是否已经显示过
    /// </summary>
    private bool m_bHasShowTip = false;
    /// <summary>
    /// 拍照时在场玩家数量
    /// </summary>
    private int m_PlayCount = 0;

    /// <summary>
    /// 是否显示角色名字
    /// </summary>
    private bool mbShowName = true;

    /// <summary>
    /// 组合动作id
    /// </summary>
    private byte m_TempGroupActionID = 1;

    /// <summary>
    /// 是否预览了
    /// </summary>
    private bool isPreview = false;

    /// <summary>
    /// Start runs once for the component's lifetime, so these processors are registered once and
    /// not again on every OnShowWnd.
    /// </summary>
    void Start()
    {
        #region net
        // Each fail reply below is turned into a localized OK box. The text key is built from a
        // prefix plus the name of the error enum member.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioFail, new NetMsgProcessor(OnQuitStudioFail));
        
        
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CloseStudioFail, new NetMsgProcessor(OnCloseStudioFail));
        // On invite success the invite panel is hidden. On invite failure it is shown again so the
        // user can retry.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteStudioPlayerSuc, new NetMsgProcessor(OnInviteStudioPlayerSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteStudioPlayerFail, new NetMsgProcessor(OnInviteStudioPlayerFail));

        // A join and a player state notice only refresh the list. A quit also recomputes the
        // buttons, through QuitPlayer.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStudioPlayer, new NetMsgProcessor(OnEnterPlayer));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioPlayer, new NetMsgProcessor(OnQuitPlayer));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioPlayerState, new NetMsgProcessor(OnNotifyPlayerState));
        // The studio state notice only recomputes the buttons from StudioData. The message body is
        // not read.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeStudioState, new NetMsgProcessor(OnNotifyChangeStudioState));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioSoonClose, new NetMsgProcessor(OnNotifyStudioSoonClose));

        // A successful kick goes through the same QuitPlayer path as a voluntary quit.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioKickOutPlayerSuc, new NetMsgProcessor(OnKickOutPlayerSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioKickOutPlayerFail, new NetMsgProcessor(OnKickOutPlayerFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeCurtainFail, new NetMsgProcessor(OnChangeCurtainFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMovementFail, new NetMsgProcessor(OnChangeMovementFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc, new NetMsgProcessor(OnChangePlayerStateSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangePlayerStateFail, new NetMsgProcessor(OnChangePlayerStateFail));
        // The success reply for a host's begin/cancel request. OnChangeStateSuc reads the new
        // state from StudioData, not from this message.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeStudioStateSuc, new NetMsgProcessor(OnChangeStateSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeStudioStateFail, new NetMsgProcessor(OnChangeStateFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioRenewSuc, new NetMsgProcessor(OnRenewSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioRenewFail, new NetMsgProcessor(OnRenewFail));
        // Role info replies are passed straight to GlobalFunc.GetOtherPlayerInfo.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoleInfo, new NetMsgProcessor(OnGetOtherPlayerInfo));
        #endregion
    }

    /// <summary>
    /// Runs before Start and before the first OnShowWnd, so the other-operations group starts out
    /// collapsed.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // The group is collapsed by scaling it almost to zero, not by deactivating it.
        // OnOtherGroupClickEvent treats any scale other than exactly Vector3.one as collapsed.
        m_OtherGroupObj.transform.localScale = Vector3.one * 0.001f;
    }

    /// <summary>
    /// 显示时
    /// </summary>
    /// <param name="wndData"></param>
    public override void OnShowWnd(WndData wndData)
    {
        // This listener lets the guide system ask for the close-button arrow. It is removed again
        // in OnHideWnd, so it only fires while the window is shown.
        Messenger.AddListener("NewGuide_ShowGuideArrow_StudioClose", ShowNewGuideArrow_Close);
        // 拍照
        PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback, OnButtonCallback, StudioData.m_StudioType, ShareUIFlag.Studio);
        // 视频播放
        MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);

        // The invite panel starts hidden on every show. Only OnInviteClickEvent or an invite
        // failure makes it visible.
        m_InviteCtrl.gameObject.SetActive(false);

        // This resets the countdown latch. Without it, a window reopened after time ran out would
        // never update the time label again.
        m_TimeUp = false;

        base.OnShowWnd(wndData);

        // The action list is set up only for the host, and only when the studio is not a
        // single-player one. Guests and single studios skip it.
        if ((StudioData.m_StudioType != StudioType.Single) && StudioData.m_Me.m_bHost)
        {
            m_StudioUIActionList.InitActionList(StudioData.m_StudioType);
        }

        // Star studios hide the invite button and the player list. ChangeOperateBtnState, called
        // later through InitSutdioUI, sets the player list's active state again from
        // StudioData.BeginGroup.
        if (StudioData.m_StudioType == StudioType.Star)
        {
            m_InviteImageBtn.gameObject.SetActive(false);
            m_PlayerList.gameObject.SetActive(false);
        }

        // This is called before InitSutdioUI, so the labels and buttons are laid out after
        // StudioData.SwitchState has run.
        StudioData.SwitchState();

        InitSutdioUI();

        // The three studio hints are added to chat only in group studios.
        if (StudioData.BeginGroup)
        {
            ShowTips();
        }

        // The chat side panels are refreshed here so messages that arrived while the window was
        // hidden are shown.
        ShowScreenChatWindow();

        // The pose arrow appears only during the photo guide step, while the guide quest state is
        // below 4.
        ShowNewGuideArrow();

        // The share-success listener is added last and removed in OnHideWnd.
        AddEventListerer();
    }

    /// <summary>
    /// Adds three studio hints to the normal chat channel.
    /// </summary>
    private void ShowTips()
    {
        // m_bHasShowTip is never reset, so the hints appear once per component lifetime even if
        // the window is shown again.
        if (!m_bHasShowTip)
        {
            ChatData.AddChatHint(ChatChannel.Normal, SystemTips.GetTipsContent("Studio_Tips1"));
            ChatData.AddChatHint(ChatChannel.Normal, SystemTips.GetTipsContent("Studio_Tips2"));
            ChatData.AddChatHint(ChatChannel.Normal, SystemTips.GetTipsContent("Studio_Tips3"));
            m_bHasShowTip = true;
        }
    }

    /// <summary>
    /// Undoes what OnShowWnd set up: the photo and media docks, the guide arrow and the listeners.
    /// base.OnHideWnd runs last.
    /// </summary>
    public override void OnHideWnd()
    {
        PhotoCaptureControl.DettachPhotoCapture();
        MediaPlayerMgr.DettachMedia();

        // The arrow is hidden before the close-arrow listener is removed, so a pending guide arrow
        // does not stay on screen after the window closes.
        HideNewGuideArrow();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_StudioClose", ShowNewGuideArrow_Close);

        RemoveEventListener();

        base.OnHideWnd();
    }

    #region Network

    /// <summary>
    /// 请求邀请玩家返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnInviteStudioPlayerSuc(GameMsgBase msg)
    {
        // Confirms the invite was sent and then closes the invite panel.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_InviteSuc"));

        m_InviteCtrl.gameObject.SetActive(false);
    }



    /// <summary>
    /// 进入玩家返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnEnterPlayer(GameMsgBase msg)
    {
        // A join only needs the player list to be rebuilt from StudioData.
        RefreshStudioPlayer();
    }

    /// <summary>
    /// The list reads its players from StudioData.
    /// </summary>
    private void RefreshStudioPlayer()
    {
        m_PlayerList.RefreshStudioPlayer();
    }

    /// <summary>
    /// 玩家退出
    /// </summary>
    /// <param name="msg"></param>
    private void OnQuitPlayer(GameMsgBase msg)
    {
        // The message is cast with as and its quitting role id is passed on to QuitPlayer.
        GameMsg_S2C_QuitStudioPlayer recMsg = msg as GameMsg_S2C_QuitStudioPlayer;

        QuitPlayer(recMsg.m_QuitPlayerId);
    }

    /// <summary>
    /// 玩家状态改变
    /// </summary>
    /// <param name="msg"></param>
    private void OnNotifyPlayerState(GameMsgBase msg)
    {
        // Only the list is refreshed here. The local player's own button state changes through
        // OnChangePlayerStateSuc instead.
        RefreshStudioPlayer();
    }

    /// <summary>
    /// 演舞场状态改变
    /// </summary>
    /// <param name="msg"></param>
    private void OnNotifyChangeStudioState(GameMsgBase msg)
    {
        // The message body is ignored and the buttons are recomputed from StudioData.
        UpdateBtnState();
    }

    /// <summary>
    /// 收到踢人成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnKickOutPlayerSuc(GameMsgBase msg)
    {
        // A kicked player is handled the same way as a player who left.
        GameMsg_S2C_StudioKickOutPlayerSuc recMsg = msg as GameMsg_S2C_StudioKickOutPlayerSuc;
        QuitPlayer(recMsg.m_PlayerRoleId);
    }

    /// <summary>
    /// 演舞场即将关闭提示
    /// </summary>
    /// <param name="msg"></param>
    private void OnNotifyStudioSoonClose(GameMsgBase msg)
    {
        // Stores the server's remaining seconds so Update shows the corrected time from the next
        // frame.
        GameMsg_S2C_NotifyStudioSoonClose recMsg = msg as GameMsg_S2C_NotifyStudioSoonClose;
        StudioData.m_StudioTimeRemain = recMsg.m_Time;

        // 房主
        if (StudioData.m_Me.m_bHost)
        {
            // Only the host gets a renew prompt, and only for notify types 1 and 2. Every other
            // type just updates the time.
            if (recMsg.m_NotifyType == 1 ||
                recMsg.m_NotifyType == 2)
            {
                // Integer division rounds down, so 299 seconds shows as 4 minutes.
                int remainMinutes = recMsg.m_Time / 60;
                // Confirming goes to OnNotifyRenewCallback, which calls CheckRenew(false) so the
                // user is not asked a second time.
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_TimeRemain", string.Empty, remainMinutes.ToString()), 
                    SystemTips.GetTipsContent("All_Renewal"), OnNotifyRenewCallback);
            }
        }

    }

    /// <summary>
    /// 改变玩家状态成功返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        // The state comes from the reply itself, not from StudioData, so the buttons match what
        // the server accepted.
        GameMsg_S2C_StudioChangePlayerStateSuc recMsg = msg as GameMsg_S2C_StudioChangePlayerStateSuc;

        ToggleGuestBtnState(recMsg.m_State, StudioData.m_Me.m_bHost);
    }


    /// <summary>
    /// 切换房客按钮状态
    /// </summary>
    /// <param name="state"></param>
    /// <param name="isHost"></param>
    private void ToggleGuestBtnState(byte state, bool isHost)
    {
        // Does nothing for the host. A guest can never invite or change the curtain, whatever its
        // state.
        if (!isHost)
        {
            m_InviteImageBtn.isEnabled = false;
            m_ChangeCurtainImageBtn.isEnabled = false;
            // State 0 lets the guest do single actions and shows the ready text on the begin
            // button.
            if (state == 0)   // 准备状态
            {
                m_SingleImageBtn.isEnabled = true;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Prepare");
                m_BeginImageBtn.isEnabled = true;
            }
            else if (state == 1)   // 就绪状态
            {
                // State 1 locks single actions and turns the begin button into a cancel button.
                // Any other state value leaves these two buttons as they were.
                m_SingleImageBtn.isEnabled = false;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Cancel");
                // 如果开始了不允许玩家再取消
                m_BeginImageBtn.isEnabled = !StudioData.m_StudioBegin;
            }
        }
    }

    /// <summary>
    /// 更新按钮状态
    /// </summary>
    private void UpdateBtnState()
    {
        // This does nothing until StudioData.m_Me is known.
        if (StudioData.m_Me != null)
        {
            bool isHost = StudioData.m_Me.m_bHost;

            if (isHost)
            {
                // The host's buttons follow the studio's state. A guest's buttons follow that
                // guest's own player state.
                ToggleHostBtnState((byte)StudioData.StudioState, isHost);
            }
            else
            {
                ToggleGuestBtnState(StudioData.m_Me.m_State, isHost);
            }
        }
    }

    /// <summary>
    /// 切换房主按钮状态
    /// </summary>
    /// <param name="state"></param>
    /// <param name="isHost"></param>
    private void ToggleHostBtnState(byte state, bool isHost)
    {
        // Does nothing for guests.
        if (isHost)
        {
            // State 1 allows single actions and invites and blocks the multi-person panel.
            if (state == 1)  // 初始化状态
            {
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Begin");

                m_SingleImageBtn.isEnabled = true;
                m_MultipleImageBtn.isEnabled = false;
                m_InviteImageBtn.isEnabled = true;

                // Puts the multi-person panel at y = -200. MultiPanelMoveToggle treats any y other
                // than 0 as hidden, so the next click slides it in.
                m_MultipleGroupObj.transform.localPosition = new Vector3(0, -200, 0);
            }
            else if (state == 2)   // 开始状态
            {
                // State 2 is the reverse of state 1: only multi-person actions stay enabled.
                m_SingleImageBtn.isEnabled = false;
                m_MultipleImageBtn.isEnabled = true;
                m_InviteImageBtn.isEnabled = false;

                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Cancel");

            }
            // The host can change the curtain in every studio state.
            m_ChangeCurtainImageBtn.isEnabled = true;
        }
    }


    /// <summary>
    /// 改变状态成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeStateSuc(GameMsgBase msg)
    {
        // Uses StudioData.StudioState here, not the reply's contents. This assumes StudioData has
        // already stored the new state.
        ToggleHostBtnState((byte)StudioData.StudioState, StudioData.m_Me.m_bHost);
    }

    private void OnRenewSuc(GameMsgBase msg)
    {
        // Only the host sees the renew confirmation. The new time arrives through
        // StudioData.m_StudioTimeRemain.
        if (StudioData.m_Me.m_bHost)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_RenewSuc"));
        }
    }

    #endregion



    /// <summary>
    /// 有玩家退出
    /// </summary>
    /// <param name="playerRoleId"></param>
    private void QuitPlayer(uint playerRoleId)
    {
        // The role id is not used here. Both the buttons and the list are rebuilt from StudioData,
        // which already reflects the departure.
        UpdateBtnState();
        RefreshStudioPlayer();
    }

    void Update()
    {
        // Refreshes the label every frame while the time is zero or more and has not yet run out.
        // A negative value leaves the label as it is.
        if ((StudioData.m_StudioTimeRemain >= 0) && !m_TimeUp)
        {
            SetRemaindTime(StudioData.m_StudioTimeRemain);
        }
    }


    #region 收到服务器消息


    /// <summary>
    /// 初始信息
    /// </summary>
    private void InitSutdioUI()
    {
        // The name and id come straight from StudioData, which is filled before the window is
        // shown.
        m_StudioNameLabel.text = StudioData.m_StudioName;
        m_StudioIdLabel.text = StudioData.m_StudioId.ToString();

        PlayerBase player = CommonLogicData.MainPlayer;
        // Without a main player, the line label is left empty.
        if (player != null)
        {
            m_LabelCurLine.text = player.RoleAttr.CurLineName;
        }
        else
        {
            m_LabelCurLine.text = string.Empty;
        }

        // Only the host can close the studio. Guests see the close button disabled.
        if (StudioData.m_Me != null)
        {
            bool isHost = StudioData.m_Me.m_bHost;
            m_CloseImageBtn.isEnabled = isHost;
        }


        // This sets the group/solo layout and the button states before the player list is filled.
        ChangeOperateBtnState();

        // Fills the player list from StudioData.
        m_PlayerList.InitSutdioPlayer();

        // The label offers the opposite action. For example, when titles are shown it reads as the
        // "hide names" text.
        mbShowName = StudioData.m_ShowTitle;
        if (mbShowName)
        {
            m_ShowNameLabel.text  = SystemTips.GetTipsContent("Studio_HideNameTxt");
        }
        else
        {
            m_ShowNameLabel.text  = SystemTips.GetTipsContent("Studio_ShowNameTxt");
        }
    }

    #endregion


    #region 事件


    /// <summary>
    /// 开始拍照回调
    /// </summary>
    private void OnStartPhotoCallback()
    {
        // Hides the chat scroll and the UI cameras so the UI is not captured in the photo.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);

        SetUICamera(false);
        m_PreviewUI.SetActive(false);
        // Records the player count at the moment of shooting. ShareStudioHandler later reports
        // this number, not the count at share time.
        m_PlayCount = StudioData.GetStudioPlayers().Count;
    }

    /// <summary>
    /// 拍照结束回调
    /// </summary>
    private void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);

        // If preview mode was on, the UI cameras stay off after the shot, so the clean view is
        // kept.
        if (!isPreview)
        {
            SetUICamera(true);
        }
        m_PreviewUI.SetActive(true);
        // Tells the server the photo button was pressed once the shot is finished.
        GameMsg_C2S_PressPhotoButtonAction msg = new GameMsg_C2S_PressPhotoButtonAction();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 按钮回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnButtonCallback(object obj)
    {
        // Only a boxed StudioType is accepted. Anything else is logged and ignored.
        if ((obj == null) || !(obj is StudioType))
        {
            Debug.LogError("OnButtonCallback:  Invalid object type !");
            return;
        }

        StudioType type = (StudioType)obj;

        switch (type)
        {
            case StudioType.Lover:
                {
                    // The quest id is broadcast with DONT_REQUIRE_LISTENER, so it is fine if
                    // nothing is listening. The chosen type is then stored in StudioData.
                    Messenger<uint>.Broadcast("QuestFunction", 13u, MessengerMode.DONT_REQUIRE_LISTENER);

                    StudioData.m_StudioType = type;
                }
                break;
            case StudioType.Multiple:
                {
                    Messenger<uint>.Broadcast("QuestFunction", 14u, MessengerMode.DONT_REQUIRE_LISTENER);

                    StudioData.m_StudioType = type;
                }
                break;
            case StudioType.Single:
                {
                    Messenger<uint>.Broadcast("QuestFunction", 12u, MessengerMode.DONT_REQUIRE_LISTENER);

                    StudioData.m_StudioType = type;
                }
                break;
            // Other studio types change neither the quest broadcast nor the stored type.
            default:
                break;
        }
    }

    /// <summary>
    /// Added in OnShowWnd and removed in RemoveEventListener, so share callbacks only count while
    /// the window is open.
    /// </summary>
    private void AddEventListerer()
    {
        Messenger<ShareUIFlag, string>.AddListener("ShareSuc", ShareStudioHandler);
    }

    private void RemoveEventListener()
    {
        Messenger<ShareUIFlag, string>.RemoveListener("ShareSuc", ShareStudioHandler);
    }

    /// <summary>
    /// Reacts only to studio shares, and only when ShareData reports a share state for the studio.
    /// </summary>
    private void ShareStudioHandler(ShareUIFlag uiFlag, string ExStr)
    {
        if (uiFlag == ShareUIFlag.Studio)
        {
            bool shareState = ShareData.GetShareState(ShareUIFlag.Studio);

            if (shareState)
            {
                // The share report carries the studio type as a byte and the player count captured
                // in OnStartPhotoCallback.
                ActivityStudioShareData shareData = new ActivityStudioShareData();
                shareData.m_StudioType = (byte)(StudioData.m_StudioType);
                shareData.m_PlayerConut = m_PlayCount;

                NetworkMgr.SendMsg(new GameMsg_C2S_ActivitySocialShare { m_nUIFlag = (byte)ShareUIFlag.Studio, m_SocialData = shareData, });
            }
        }
    }

    /// <summary>
    /// Both the Camera and its UICamera component are toggled, so hidden UI neither draws nor takes
    /// input.
    /// </summary>
    private void SetUICamera(bool isVisible)
    {
        int count = m_UICameras.Length;
        for (int i = 0; i < count; i++)
        {
            Camera camera = m_UICameras[i];

            // An empty slot in m_UICameras is logged and skipped. The remaining cameras are still
            // toggled.
            if (camera != null)
            {
                camera.enabled = isVisible;
                camera.gameObject.GetComponent<UICamera>().enabled = isVisible;
            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl SetUICamera failed.Camera can not be null.");
            }
        }
    }


    /// <summary>
    /// 改变操作按钮状态
    /// </summary>
    private void ChangeOperateBtnState()
    {
        // Does nothing until StudioData.m_Me is set.
        if (StudioData.m_Me != null)
        {
            bool canBegin = StudioData.BeginGroup;
            // Multi-person actions start disabled. ToggleHostBtnState enables them once the studio
            // reaches state 2.
            m_MultipleImageBtn.isEnabled = false;
            m_BeginImageBtn.isEnabled = canBegin;

            m_PlayerList.gameObject.SetActive(canBegin);

            bool isHost = StudioData.m_Me.m_bHost;
            // Renewal is offered only to the host, and only in group studios.
            m_RenewalsImageBtn.isEnabled = (isHost) && canBegin;

            // Without group play, the multi, begin and invite buttons are hidden. The remaining
            // buttons and the bottom background are moved and resized into a shorter bar.
            if (!canBegin)
            {
                m_MultipleImageBtn.gameObject.SetActive(false);
                m_BeginImageBtn.gameObject.SetActive(false);
                m_InviteImageBtn.gameObject.SetActive(false);
                m_SingleImageBtn.transform.localPosition = new Vector3(221, 35, 0);
                m_ChangeCurtainImageBtn.transform.localPosition = new Vector3(358, 24, 0);
                m_ItemBagImageBtn.transform.localPosition = new Vector3(498, 30, 0);
                m_MallImageBtn.transform.localPosition = new Vector3(617, 30, 0);
                m_BottomBackGround.transform.localPosition = new Vector3(413, 36, 11);
                m_BottomBackGround.transform.localScale = new Vector3(570, 78, 1);
            }

            // Host or guest state toggles run last, so they override the defaults set above.
            UpdateBtnState();
        }
    }

    /// <summary>
    /// 开始点击事件
    /// </summary>
    private void OnBeginClickEvent()
    {
        // The host changes the whole studio's state. A guest can only change its own ready state.
        bool isHost = StudioData.m_Me.m_bHost;
        if (isHost)
        {
            StudioState state = StudioData.StudioState;
            GameMsg_C2S_StudioChangeState msg = new GameMsg_C2S_StudioChangeState();
            // 改变房间状态
            if (state == StudioState.Ready)
            {
                msg.m_StudioState = 1;
            }
            else
            {
                msg.m_StudioState = 2;
            }

            NetworkMgr.SendMsg(msg);
        }
        else  // guest可以改变自己状态
        {
            StudioPlayerState state = (StudioPlayerState)StudioData.m_Me.m_State;
            GameMsg_C2S_StudioChangePlayerState msg = new GameMsg_C2S_StudioChangePlayerState();
            // A guest in the Free state requests 1. In any other state the guest requests 0. The
            // reply comes back through OnChangePlayerStateSuc or OnChangePlayerStateFail.
            if (state == StudioPlayerState.Free)   // 准备状态
            {
                msg.m_State = 1;
            }
            else    // 就绪状态
            {
                msg.m_State = 0;
            }
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// 离开点击事件
    /// </summary>
    private void OnBackClickEvent()
    {
        // Leaving needs a yes/no confirmation. Only "yes" sends the quit request.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_LeaveStudio"),OnBackYesCallback);
    }

    /// <summary>
    /// 返回点击事件的确认回调
    /// </summary>
    private void OnBackYesCallback()
    {
        // A failed quit is reported by OnQuitStudioFail.
        GameMsg_C2S_QuitStudio msg = new GameMsg_C2S_QuitStudio();
        NetworkMgr.SendMsg(msg);
    }


    /// <summary>
    /// 其他操作
    /// </summary>
    private void OnOtherGroupClickEvent()
    {
        // Scale is compared exactly with Vector3.one. While a tween is still running the group
        // counts as collapsed, so a click makes it grow.
        if (m_OtherGroupObj.transform.localScale == Vector3.one)
        {
            iTween.ScaleTo(m_OtherGroupObj, Vector3.one * 0.001f, 0.5f);
        }
        else
        {
            iTween.ScaleTo(m_OtherGroupObj, Vector3.one, 0.5f);
        }
    }


    /// <summary>
    /// 关闭演舞场
    /// </summary>

    private void OnCloseSutdioClickEvent()
    {
        // Closing the studio needs a yes/no confirmation.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_Close"), OnCloseStudioYesCallback );
    }


    /// <summary>
    /// 关闭演舞场回调
    /// </summary>
    private void OnCloseStudioYesCallback()
    {
        // The server answers a failed close with a typed error, which OnCloseStudioFail shows.
        GameMsg_C2S_CloseStudio msg = new GameMsg_C2S_CloseStudio();
        NetworkMgr.SendMsg(msg);
    }





    /// <summary>
    /// 显示/隐藏角色名字栏
    /// </summary>
    private void OnShowNameClickEvent()
    {
        // Flips the local flag and then sets the label to the opposite action. StudioData then
        // applies the choice to the players' titles.
        mbShowName = !mbShowName;

        if (mbShowName)
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_HideNameTxt");
        }
        else
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_ShowNameTxt");
        }

        StudioData.ShowPlayerTitles(mbShowName);
    }

    /// <summary>
    /// 单人动作点击事件
    /// </summary>
    private void OnSingleClickEvent()
    {
        // The action coroutine runs on MainCoroutine, so deactivating this window does not stop
        // it.
        MainCoroutine.mainCoroutine.StartCoroutine(StudioData.ChangeIndividualAction());
        // During the photo guide step, picking a single action moves the arrow to the photo
        // button.
        ShowNewGuideArrow_Photo();
    }

    /// <summary>
    /// 改变窗帘点击事件
    /// </summary>
    private void OnChangeCurtainClickEvent()
    {
        // The next curtain id is chosen on the client. A refusal comes back through
        // OnChangeCurtainFail.
        NetworkMgr.SendMsg(new GameMsg_C2S_ChangeCurtain { m_CurtainIndex = StudioData.GetNextCurtainID() });
    }

    /// <summary>
    /// 打开背包点击事件
    /// </summary>
    private void OnOpenItemBagClickEvent()
    {
        // The multi-person camera is reset before the bag window opens over this one.
        StudioData.ResetMulitCamera();
        UIMgr.ShowUISync(UIFlag.ui_itembag, UIID, UIID);
    }

    /// <summary>
    /// Called from the time-running-out prompt, which already asked the user, so CheckRenew skips
    /// its own confirmation.
    /// </summary>
    private void OnNotifyRenewCallback()
    {
        CheckRenew(false);
    }

    /// <summary>
    /// 续期点击事件
    /// </summary>
    private void OnClickRenew()
    {
        // A renewal started by a button click asks for confirmation before spending items.
        CheckRenew(true);
    }

    /// <summary>
    /// Renewal cost comes from the theme info for the current studio type. Zero cost renews at
    /// once; otherwise the matching bag count decides between renewing and going to the shop.
    /// </summary>
    private void CheckRenew(bool showTips)
    {
        StudioType type = StudioData.m_StudioType;
        CStudioThemeInfo info = StudioInfoMgr.GetThemeInfoByID((byte)type);
        // A theme with a required count of 0 renews straight away, without checking the bag.
        if (info.m_nRenewRequirtedItemCount == 0)
        {
            OnRenewYesCallBack();
        }
        else
        {
            PlayerBase player = CommonLogicData.MainPlayer;

            if (player != null)
            {
                // Counts all units of item 31020 the player holds. For example, holding 3 with 2
                // required goes on to renew, while holding 1 shows the buy prompt.
                uint itemCount = player.RoleItem.GetAllItemTotalCount(31020u);
                ushort moneyCount = info.m_nRenewRequirtedItemCount;

                if (itemCount >= moneyCount)
                {
                    if (showTips)
                    {
                        // With showTips set, the user first confirms the cost, which is shown with
                        // the required count.
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_IsRenew", string.Empty, info.m_nRenewRequirtedItemCount.ToString()), SystemTips.GetTipsContent("All_Renewal"), OnRenewYesCallBack);
                    }
                    else
                    {
                        OnRenewYesCallBack();
                    }
                }
                else
                {
                    // If the item info is missing, the name stays empty and the prompt is still
                    // shown.
                    string itemName = string.Empty;
                    CItemInfo itemInfo = ItemDataMgr.GetByID(31020u);

                    if (itemInfo != null)
                    {
                        itemName = itemInfo.m_strName;
                    }

                    string ContentStr = SystemTips.GetTipsContent("Signin_NoReSignCard", string.Empty, itemName);

                    // Choosing "buy" passes the item id on to OnGotoMallCart.
                    TipsBoxMgr.ShowYesNoTipsBox(ContentStr, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31020u);
                }
            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl CheckRenew, NewPlayer can not be null.");
            }
        }
    }

    /// <summary>
    /// 点击续期确认回调
    /// </summary>
    private void OnRenewYesCallBack()
    {
        // The server's answer arrives as OnRenewSuc or OnRenewFail.
        GameMsg_C2S_StudioRenew msg = new GameMsg_C2S_StudioRenew(); 
        NetworkMgr.SendMsg(msg);
    }


    /// <summary>
    /// 打开商城事件
    /// </summary>
    private void OnOpenMallClickEvent()
    {
        // Same camera reset as for the item bag, before the mall window opens.
        StudioData.ResetMulitCamera();
        UIMgr.ShowUISync(UIFlag.ui_mall, UIID, UIID);
    }


    /// <summary>
    /// 邀请点击事件
    /// </summary>
    private void OnInviteClickEvent()
    {
        // 检测场内人数
        CStudioThemeInfo info = StudioInfoMgr.GetThemeInfoByID((byte)StudioData.m_StudioType);
        // Without theme info for the studio type the click does nothing.
        if (info == null)
        {
            return;
        }

        int currentPlayerCount = StudioData.GetStudioPlayers().Count;

        // Invites stop once the player count equals the theme's maximum.
        if (currentPlayerCount == info.m_MaxPlayerCount)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Stuido_InviteeMaxPlayer"));
        }
        else
        {
            List<FriendInfo> inviteFriendList = new List<FriendInfo>();

            // 如果是恋人类型则做特殊处理
            if (StudioData.m_StudioType == StudioType.Lover)  
            {
                // A Lover studio can only invite the player's couple partner. Without a couple,
                // only a notice is shown.
                if (!CoupleData.m_HasCouple)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoCouple"));
                    return;
                }

                FriendInfo friendInfo =FriendData.GetFriend(CoupleData.m_MyCoupleInfo.m_CoupleRoleId);

                // The partner is offered only when they have a friend entry whose state is 0.
                if ((friendInfo != null) && (friendInfo.m_State == 0))
                {
                    inviteFriendList.Add(friendInfo);
                    m_InviteCtrl.ResetInviteFriendList(inviteFriendList, InviteeType.Studio);
                }

            }
            else
            {
                // 刷新列表
                List<FriendInfo> list = FriendData.m_FriendList;
                // Other studio types offer every friend whose state is 0 and who is not already in
                // this studio. A null entry is logged and skipped.
                int len = list.Count;
                for (int i = 0; i < len; i++)
                {
                    FriendInfo info2 = list[i];
                    if (info2 != null)
                    {
                        if (info2.m_State == 0 && StudioData.GetStudioPlayer(info2.m_nRoleID) == null)
                        {
                            inviteFriendList.Add(info2);
                        }
                    }
                    else
                    {
                        Debug.LogError("StudioUI_InteriorCtrl OnInviteClickEvent failed.Var can not be null.");
                    }
                }

                m_InviteCtrl.ResetInviteFriendList(inviteFriendList, InviteeType.Studio);
            }
            // The panel is activated before InitInvite so it initialises with the list that was
            // just set.
            m_InviteCtrl.gameObject.SetActive(true);

            m_InviteCtrl.InitInvite();
        }
    }

    #endregion


    /// <summary>
    /// 设置剩余时间
    /// </summary>
    /// <param name="times"></param>
    private void SetRemaindTime(float times)
    {
        // The value is treated as seconds, as set from the server's time messages.
        if (times > 0)
        {
            GameTime timeTemp = new GameTime(times);
            // Days are folded into the hour field. For example, if GameTime reports 1 day, 1 hour,
            // 1 minute and 1 second, the label reads 25:01:01. D2 pads to two digits but does not
            // cut off larger hour values.
            m_Time.text = ((timeTemp.Hour + timeTemp.Day * 24).ToString("D2") + ":" + timeTemp.Minute.ToString("D2") + ":" + timeTemp.Second.ToString("D2"));
        }
        else
        {
            // Zero or less sets m_TimeUp, so Update stops calling this method until OnShowWnd
            // clears the flag.
            m_TimeUp = true;
            m_Time.text = "00:00:00";
        }
    }


    /// <summary>
    /// 请求邀请
    /// </summary>
    /// <param name="arr"></param>
    private void RequestInvite(object[] arr)
    {
        // Expects the friend id list at index 0 and a boxed byte invite type at index 1. Any other
        // shape throws when cast.
        List<uint> friendIds = (List<uint>)arr[0];
        byte inviteType = (byte)arr[1];

        NetworkMgr.SendMsg(new GameMsg_C2S_InviteStudioPlayer { mInviteList = friendIds, mInviteType = inviteType });
    }

    /// <summary>
    /// 踢出玩家
    /// </summary>
    /// <param name="roleId"></param>
    public void RequestKickOutPlayer(uint roleId)
    {
        // Public so the player list can ask for a kick. The result comes back through
        // OnKickOutPlayerSuc or OnKickOutPlayerFail.
        NetworkMgr.SendMsg(new GameMsg_C2S_StudioKickOutPlayer { m_PlayerRoleId = roleId });
    }




    /// <summary>
    ///  多人点击事件
    /// </summary>
    private void OnMultipleClickEvent()
    {
        // The multi-person button only slides its panel in or out.
        MultiPanelMoveToggle();
    }

    /// <summary>
    /// 平滑切换多人面板
    /// </summary>
    private void MultiPanelMoveToggle()
    {
        // The tween moves in local space over half a second.
        Hashtable args = new Hashtable();
        args.Add("time", 0.5f);
        args.Add("islocal", true);

        // y == 0 means the panel is shown, so it slides down to -200. Any other y, including a
        // position in the middle of a tween, slides it back to 0.
        if (m_MultipleGroupObj.transform.localPosition.y == 0)
        {
            args.Add("position", new Vector3(0, -200, 0));
        }
        else
        {
            args.Add("position", Vector3.zero);
        }

        iTween.MoveTo(m_MultipleGroupObj, args);
    }

    /// <summary>
    /// 选中组合表演动作按钮回调
    /// </summary>
    /// <param name="index"></param>
    public void OnSelectGroup(int index)
    {
        // The id is stored before any prompt, because OnSelectGroupYesCallback reads it when the
        // user confirms. The byte cast keeps only the low 8 bits of the index.
        m_TempGroupActionID = (byte)index;
        // 已拥有的组合动作不再提示消耗多人动作卡
        if (StudioData.HasGroupAction((ushort)index))
        {
            OnSelectGroupYesCallback();
        }
        else
        {
            PlayerBase newPlayer = CommonLogicData.MainPlayer;
            if (newPlayer != null)
            {
                CStudioGroupActionInfo info = StudioInfoMgr.GetGroupActionInfoByID((uint)index);

                // Compares the player's units of item 31021 with the action's consume count. For
                // example, 2 held against 1 required shows the cost confirmation.
                uint itemCount = newPlayer.RoleItem.GetAllItemTotalCount(31021u);
                ushort moneyCount = info.m_nConsumeItemCount;

                if (itemCount >= moneyCount)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_GroupActionCardTip", string.Empty, moneyCount.ToString()),OnSelectGroupYesCallback);
                }
                else
                {
                    string itemName = string.Empty;
                    CItemInfo itemInfo = ItemDataMgr.GetByID(31021u);

                    if (itemInfo != null)
                    {
                        itemName = itemInfo.m_strName;
                    }

                    string ContentStr = SystemTips.GetTipsContent("Signin_NoReSignCard", string.Empty, itemName);

                    // If the player has too few, the buy prompt passes the item id on to the cart.
                    TipsBoxMgr.ShowYesNoTipsBox(ContentStr, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31021u);
                }
            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl OnSelectGroup, NewPlayer can not be null.");
            }
        }
    }
    /// <summary>
    /// 跳转到购物车
    /// </summary>
    /// <param name="idObj"></param>
    private void OnGotoMallCart(object idObj)
    {
        // The argument must be a boxed uint; both callers pass uint literals. Renewal and group
        // actions both use the StudioMultiAction cart type.
        uint itemID = (uint)idObj;
        int tempCart = (int)CartControl.CartType.StudioMultiAction;
        List<uint> itemList = new List<uint>();
        itemList.Add(itemID);

        CartControl.CallMallCart((CartControl.CartType)tempCart, itemList);
    }

    /// <summary>
    /// 选中组合表演动作按钮回调的确认回调
    /// </summary>
    private void OnSelectGroupYesCallback()
    {
        // Sends the action id stored by OnSelectGroup. A refusal comes back through
        // OnChangeMovementFail.
        NetworkMgr.SendMsg(new GameMsg_C2S_ChangeMovement { m_bMovementID = m_TempGroupActionID });
    }

    /// <summary>
    /// 预览按钮点击
    /// </summary>
    private void OnClickPreview()
    {
        // Turning preview on hides the UI cameras, and turning it off shows them again.
        // OnEndPhotoCallback reads the flag so a photo taken in preview does not bring the UI
        // back.
        if (isPreview)
        {
            SetUICamera(true);
        }
        else
        {
            SetUICamera(false);
        }

        isPreview = !isPreview;

    }


    #region Net Msg


    /// <summary>
    /// 演舞场离开失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnQuitStudioFail(GameMsgBase msg)
    {
        // The quit failure reply carries no details, so one fixed text is shown.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_QuitFail"));
    }

    /// <summary>
    /// 关闭演舞场失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnCloseStudioFail(GameMsgBase msg)
    {
        // The error enum's member name becomes part of the tips key. Renaming an enum member
        // changes which text is looked up.
        GameMsg_S2C_CloseStudioFail recMsg = msg as GameMsg_S2C_CloseStudioFail;
        CloseStudioError type = (CloseStudioError)recMsg.m_ErrorType;
        string errorSting = "Stuido_CloseFail_" + type.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorSting));
    }

    private void OnInviteStudioPlayerFail(GameMsgBase msg)
    {
        // Uses a direct cast here instead of as. After showing the error it reopens the invite
        // panel that the send had hidden.
        GameMsg_S2C_InviteStudioPlayerFail recMsg = (GameMsg_S2C_InviteStudioPlayerFail)msg;
        InviteStudioError type = (InviteStudioError)recMsg.m_ErrorType;
        string errorSting = "Studio_InviteFail_" + type.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorSting));

        m_InviteCtrl.gameObject.SetActive(true);
    }





    private void OnKickOutPlayerFail(GameMsgBase msg)
    {
        // The tips key is built from the kick error's enum name in the same way.
        GameMsg_S2C_StudioKickOutPlayerFail recMsg = msg as GameMsg_S2C_StudioKickOutPlayerFail;
        KickStudioPlayerError type = (KickStudioPlayerError)recMsg.m_ErrorType;
        string errorSting = "Stuido_KickPlayerError_" + type.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorSting));
    }

    private void OnChangeCurtainFail(GameMsgBase msg)
    {
        // The curtain error name is added to its own prefix to form the key.
        GameMsg_S2C_ChangeCurtainFail recMsg = msg as GameMsg_S2C_ChangeCurtainFail;
        ChangeStudioBGError type = (ChangeStudioBGError)recMsg.m_ErrorType;
        string errorSting = "Studio_ChangeCurtainFail_" + type.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorSting));
    }

    private void OnChangeMovementFail(GameMsgBase msg)
    {
        // Group or single action refusals map to their texts through the enum name.
        GameMsg_S2C_ChangeMovementFail recMsg = msg as GameMsg_S2C_ChangeMovementFail;
        ChangeStudioActionError type = (ChangeStudioActionError)recMsg.m_ErrorType;
        string errorSting = "Studio_ChangeActionFail_" + type.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorSting));
    }

    private void OnChangeStateFail(GameMsgBase msg)
    {
        // The studio state error name forms the key for a host's failed begin or cancel request.
        GameMsg_S2C_StudioChangeStateFail recMsg = msg as GameMsg_S2C_StudioChangeStateFail;
        ChangeStudioStateError type = (ChangeStudioStateError)recMsg.m_ErrorType;
        string errorSting = "Stuido_ChangeStateError_" + type.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorSting));
    }

    private void OnChangePlayerStateFail(GameMsgBase msg)
    {
        // The player state error name forms the key for a guest's failed ready toggle.
        GameMsg_S2C_StudioChangePlayerStateFail recMsg = msg as GameMsg_S2C_StudioChangePlayerStateFail;
        StudioPlayerChangeStateError type = (StudioPlayerChangeStateError)recMsg.m_ErrorType;
        string errorSting = "Stuido_ChangePlayerStateFail_" + type.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorSting));
    }

    private void OnRenewFail(GameMsgBase msg)
    {
        // The renewal error name forms the key. Success is handled in OnRenewSuc.
        GameMsg_S2C_StudioRenewFail recMsg = msg as GameMsg_S2C_StudioRenewFail;
        RenewStudioError type = (RenewStudioError)recMsg.m_ErrorType;
        string errorSting = "Studio_RenewFail_" + type.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorSting));
    }

    #endregion


    #region 聊天

    /// <summary>
    /// Skipped when no chat controller is assigned. Otherwise both the small chat list and the horn
    /// list are rebuilt.
    /// </summary>
    private void ShowScreenChatWindow()
    {
        if (m_chatUI_HSCtrl != null)
        {
            m_chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
			m_chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }
    #endregion

    #region GuideAbout

    /// <summary>
    /// Shows the close-button arrow only at guide quest state 4, and only during the photo guide
    /// step.
    /// </summary>
    private void ShowNewGuideArrow_Close()
    {
        if (NewGuideData.m_GuideQuestState == 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.Down);
        }
    }

    /// <summary>
    /// Before state 4, the arrow moves to the photo button after a pose is chosen.
    /// </summary>
    private void ShowNewGuideArrow_Photo()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePhotoDock, GuideArrowDir.Down);
        }
    }

    /// <summary>
    /// Before state 4, the arrow starts at the pose dock, pointing right.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePoseDock, GuideArrowDir.Right);
        }
    }

    /// <summary>
    /// Uses &lt;= 4 so it covers both the pose and photo arrows (below 4) and the close arrow (at
    /// 4).
    /// </summary>
    private void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState <= 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    /// <summary>
    /// Every guide arrow method above applies only while the current guide step is GuidePhoto.
    /// </summary>
    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuidePhoto;
    }
    #endregion

    /// <summary>
    /// Role info replies are handled entirely by the shared helper.
    /// </summary>
    private void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }
}
