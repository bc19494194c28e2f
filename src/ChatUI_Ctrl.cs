/*
 * Runs the chat window. It chooses the channel that messages are sent on and the channel shown in
 * the big chat list, sends text, emoticon and voice messages to the server, and keeps a short
 * history of recent messages. Start registers the server-message and platform callbacks. OnShowWnd
 * reads a ChatWndParam to set both channels, and the checkbox handlers then rebuild the list
 * through AssembleChannelText. New chat arrives through the "Chat_Refresh" messenger event, which
 * only raises m_NeedRefresh; Update turns that flag into at most one list rebuild every sixth
 * frame. The same window also plays voice clips, refreshes friend lists, asks for follow
 * passwords, shows room-entry failure tips and drives the horn step of the new-player guide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.SystemSetting;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic.MediaPlayer;

/// <summary>
/// Awake publishes the live instance through Singletion, and OnDestroy clears it, so other code
/// must check it for null.
/// </summary>
public class ChatUI_Ctrl : UIWnd
{
    [SerializeField]
    private ChatUI_MotionCtrl chatUI_MotionCtrl;

    [SerializeField]
    private UIInput m_TxtInput;

    [SerializeField]
    private UILabel m_PrivateNameLabel;

    [SerializeField]
    private ChatUI_ScreenList m_NormalChatList;

    [SerializeField]
    private UILabel channelLabel;

    [SerializeField]
    private PlayMakerFSM pFSMChannelBtn;

    [SerializeField]
    private UIImageButton m_BtnChannel;

    [SerializeField]
    private UICheckboxExtern complexCheckBox;

    [SerializeField]
    private UICheckboxExtern m_DanceGroupCheckBox;

    [SerializeField]
    private UICheckboxExtern m_PrivateCheckBox;

    [SerializeField]
    private UICheckboxExtern myFriendCheckBox;

    [SerializeField]
    private FriendUI_OptionList optionSocial;

    [SerializeField]
    private FriendUI_OptionList optionChat;

    [SerializeField]
    private ChatUI_PlayerList chatUI_PlayerList;

    [SerializeField]
    private ChatUI_VoiceCtrl m_VoiceRecord;

    [SerializeField]
    private UISprite m_InputBackground;

    [SerializeField]
    private UILabel m_InputLabel;

    /// <summary>
    /// Background x scale used when SencInputState receives true; m_OrgLabelLength is the matching
    /// label width.
    /// </summary>
    [SerializeField]
    private float m_OrgBackLength;

    [SerializeField]
    private int m_OrgLabelLength;

    [SerializeField]
    private ChatUI_BrushCtrl m_BrushCtrl;

    /// <summary>
    /// Background x scale used when SencInputState receives false, which happens on the World
    /// channel and wherever voice is allowed; m_HornLabelLength is the matching label width.
    /// </summary>
    [SerializeField]
    private float m_HornBackLength;

    [SerializeField]
    private int m_HornLabelLength;

    /// <summary>
    /// Widest private-name label passed to ParsePrivateName as maxWidth; any longer name is cut and
    /// ends in "...".
    /// </summary>
    [SerializeField]
    private int m_PrivateNameLength = 110;

    [SerializeField]
    private UIPanel m_bigWindowPanel;

    [SerializeField]
    private Transform m_NewGuideTypeDock;

    [SerializeField]
    private Transform m_NewGuideHornDock;

    [SerializeField]
    private Transform m_NewGuideInputDock;

    [SerializeField]
    private Transform m_NewGuideSendDock;

    [SerializeField]
    private Transform m_NewGuideCloseDock;

    [SerializeField]
    private GameObject m_GoChooseSkinBtn;

    [SerializeField]
    private ChatUI_SkinCtrl m_SkinList;

    [SerializeField]
    private FriendUI_Notes m_FriendUINotes;

    [SerializeField]
    private CreatePrefab m_PrefabInput;

    [SerializeField]
    private ChatUI_Menu m_Menu;

    /// <summary>
    /// Set by OnShowWnd or SetInputText. Its role id and name are the private-chat target, and
    /// every send copies its fields into ChatData.m_CurrentChatParam.
    /// </summary>
    private ChatWndParam m_CurChatData;

    /// <summary>
    /// Channel that messages go out on. It is changed only through SetSendInputState and is read by
    /// SendChatMsg, Update and the guide arrows.
    /// </summary>
    private ChatChannel m_CurSendChannel;

    /// <summary>
    /// Channel shown in the big list. ChatChannel.None is what the complex checkbox selects.
    /// ShowChatContent and CleanChatContent both filter on this value.
    /// </summary>
    private ChatChannel m_CurScreenChannel;

    /// <summary>
    /// List the player list is showing. Server replies only rebuild the list when their type
    /// matches this value.
    /// </summary>
    private FriendType m_curFriendType;

    /// <summary>
    /// Counts down through m_RecentChatList. It is reset to the newest entry after each send or
    /// channel change, and stays -1 while the list is empty.
    /// </summary>
    private int m_RecentChatIndex = -1;        //最近聊天最新一条

    /// <summary>
    /// Holds at most five sent texts, oldest first.
    /// </summary>
    private List<RecentChatInfo> m_RecentChatList = new List<RecentChatInfo>();

    private struct RecentChatInfo
    {
        public string m_Text;
        public string m_PrivateName;
    }

    /// <summary>
    /// Duration string from OnCaptureSec. OnCaptureUrl parses it when the matching URL arrives.
    /// </summary>
    private string m_VoiceSec = string.Empty;

    /// <summary>
    /// Clip range and position captured in Awake. ResetBigWindowPanel restores them before each
    /// channel rebuild.
    /// </summary>
    private Vector4 m_Range = Vector4.zero;

    private Vector2 m_Pos = Vector2.zero;

    /// <summary>
    /// Width and x position of the input label captured in Awake. A private name shrinks and shifts
    /// the label from these values; other channels restore them.
    /// </summary>
    private int m_txtOrgLineWidth;

    private float m_TxtOrgPoxX;

    /// <summary>
    /// Raised by ShowChatContent and cleared by RefreshChatList. Many messages in one six-frame
    /// window therefore cost a single rebuild.
    /// </summary>
    private bool m_NeedRefresh = false;

    /// <summary>
    /// True while the voice input replaces the text field. It blocks emoticons, recalling recent
    /// text and the send button.
    /// </summary>
    private bool m_IsOpenVoice = false;

    /// <summary>
    /// Item whose clip is playing now. PlayVoice compares it with the next item to decide between
    /// toggling off and switching.
    /// </summary>
    private IChatVoiceHander m_CurContentItem;

    /// <summary>
    /// These three flags record which guide arrow is attached, so Update does not reattach the same
    /// arrow on every frame.
    /// </summary>
    private bool m_ShowSendGuideArrow = false;

    private bool m_ShowInputGuideArrow = false;

    private bool m_ShowCloseGuideArrow = false;

    /// <summary>
    /// Computed on show from the main player's style by CanVoiceInCur. It decides the input width
    /// on the Current channel.
    /// </summary>
    private bool m_bCanVoiceInCurChannel = false;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_chat;
        }
    }

    private static ChatUI_Ctrl m_Singletion = null;
    public static ChatUI_Ctrl Singletion
    {
        get { return m_Singletion; }
    }

    private GlobInputCtrl m_InputCtrl = null;

    /// <summary>
    /// Creates the input prefab on first access and reuses it afterwards. If creation fails it logs
    /// an error, returns null, and tries again on the next access.
    /// </summary>
    private GlobInputCtrl InputCtrl
    {
        get
        {
            if (m_InputCtrl == null && m_PrefabInput != null)
            {
                m_InputCtrl = m_PrefabInput.CreateItemPrefab<GlobInputCtrl>();
                if (m_InputCtrl == null)
                {
                    Debug.LogError("ChatUI_Ctrl.InputCtrl.get CreateItemPrefab<GlobInputCtrl> fail");
                }
            }
            return m_InputCtrl;
        }
    }

    /// <summary>
    /// Captures the panel and label originals before any channel change alters them. It must run
    /// before OnShowWnd, which already changes the label width.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        if (m_bigWindowPanel != null)
        {
            // The panel is only moved by its animations, so these values are a reliable baseline
            // to restore.
            m_Range = m_bigWindowPanel.clipRange;
            //变换只在动作里面发生，不需要处理
            m_Pos = m_bigWindowPanel.transform.localPosition;
        }

        if (m_TxtInput != null)
        {
            UILabel l = m_TxtInput.label;
            if (l != null)
            {
                m_txtOrgLineWidth = l.lineWidth;
                m_TxtOrgPoxX = l.cachedTransform.localPosition.x;
            }
        }

        m_Singletion = this;
    }

    /// <summary>
    /// Writes the auto-speech settings to storage before the singleton is cleared.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        ChatData.SaveAutoSpeech();
        m_Singletion = null;

    }
    /// <summary>
    /// The refresh listener is attached only while the window is enabled, so chat arriving while it
    /// is hidden raises no refresh flag; OnShowWnd rebuilds the list instead.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        Messenger<ChatInfo>.AddListener("Chat_Refresh", ShowChatContent);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger<ChatInfo>.RemoveListener("Chat_Refresh", ShowChatContent);
    }

    /// <summary>
    /// Server-message and platform callbacks are registered once here, unlike the refresh listener,
    /// which follows enable and disable.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, OnRecvChat);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF, OnRecvWhisper);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackListSuc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotityHasBeenAccepted, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateFriendInfo, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedFriend, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedBlackList, OnUpdateFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail, OnTempPlayerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Disconnect, OnDisconnect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendFollowRequirePwd, OnFriendFollowRequirePwd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendFollowFail, OnFriendFollowFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterAmuseRoomFail, OnEnterAmuseRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail, OnTryEnterWeddingRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingRoomFail, OnEnterWeddingRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternRoomFail, OnEnterLanternRoomFail);

        PCommonLogic.RegisterMessageCallback(OnCaptureUrl);
        PCommonLogic.RegisterMessageCallback(OnCaptureSec);
        PCommonLogic.RegisterMessageCallback(OnPlayVoiceEnd);
        PCommonLogic.RegisterMessageCallback(OnRecordEnd);
    }

    void Update()
    {
        // The frame-count modulus limits rebuilds. For example, messages in frames 1 to 5 set the
        // flag and a single rebuild runs at frame 6.
        if ((Time.frameCount % 6 == 0) && m_NeedRefresh)
        {
            RefreshChatList();
        }
        // During the horn guide on the World channel, the arrow points at the send button once the
        // input holds more than one character, and at the input while it is empty. Exactly one
        // character matches neither branch and leaves the arrow where it is.
        if ((NewGuideData.m_GuideQuestState < 4) && (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn) && (m_CurSendChannel == ChatChannel.World))
        {
            if ((m_InputLabel.text.Length > 1) && (!m_ShowSendGuideArrow))
            {
                m_ShowSendGuideArrow = true;
                m_ShowInputGuideArrow = false;
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSendDock, GuideArrowDir.ZUO);
            }
            else if ((m_InputLabel.text.Length < 1) && (!m_ShowInputGuideArrow))
            {
                m_ShowSendGuideArrow = false;
                m_ShowInputGuideArrow = true;
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideInputDock, GuideArrowDir.ZUO);
            }
        }
    }
    private void RefreshChatList()
    {
        // Always fetches the latest 20 messages of the viewed channel.
        m_NormalChatList.RefreshChatList(ChatData.GetChatsBigWindow(m_CurScreenChannel, 20));
        m_NeedRefresh = false;
    }

    /// <summary>
    /// Resets voice mode and hides every popup first, then applies the parameter to the send
    /// channel, the viewed channel and the friend list, and calls base last.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
		Messenger.AddListener("NewGuide_ShowGuideArrow_ChatUseHorn", ShowNewGuideArrow_Close);

        m_bCanVoiceInCurChannel = false;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            m_bCanVoiceInCurChannel = CanVoiceInCur(mainPlayer.CurrentStyle);
        }
        SwitchToVoiceState(false);

        if (chatUI_MotionCtrl != null)
        {
            chatUI_MotionCtrl.ShowEmoticon(false);
        }

        if (optionSocial != null)
        {
            optionSocial.HideObject();
        }

        if (optionChat != null)
        {
            optionChat.HideObject();
        }

        if (m_SkinList != null)
        {
            m_SkinList.HideObject();
        }

        if (m_FriendUINotes != null)
        {
            m_FriendUINotes.setActiveFalse();
        }

        if (wndData != null && wndData.ExData != null)
        {
            m_CurChatData = (ChatWndParam)wndData.ExData;

            // A parameter that fixes the channel disables the channel button, so the player cannot
            // switch away.
            m_BtnChannel.isEnabled = !m_CurChatData.m_NeedFixedChannel;

            if (m_CurChatData.m_Channel != ChatChannel.Private)
            {
                //根据激活聊天的消息参数，确定当前的发送频道
                ChangeSendInput(m_CurChatData.m_Channel, null);
                SetSendInputState(m_CurChatData.m_Channel);

                if (m_CurChatData.m_Channel == ChatChannel.DanceGroup)
                {
                    // Checking the box gradually is expected to fire the screen handler. When the
                    // box is already checked, the handler is called here instead, so the list is
                    // still rebuilt.
                    if (!m_DanceGroupCheckBox.isChecked)
                    {
                        m_DanceGroupCheckBox.CheckedGradually = true;
                    }
                    else
                    {
                        OnScreenDanceChannel(true);
                    }
                }
                else
                {
                    if (!complexCheckBox.isChecked)
                    {
                        complexCheckBox.CheckedGradually = true;
                    }
                    else
                    {
                        OnScreenComplexChannel(true);
                    }
                }
              
            }
            else
            {
                // A private chat shows the friend's display name next to the input, built from the
                // role id and the stored name.
                channelLabel.text = SystemTips.GetTipsContent("Chat_SiLiao");
                ChangeSendInput(ChatChannel.Private, FriendData.GetFriendDisplayName(m_CurChatData.m_RoleId, m_CurChatData.m_Name));
                SetSendInputState(ChatChannel.Private);

                if (!m_PrivateCheckBox.isChecked)
                {
                    m_PrivateCheckBox.CheckedGradually = true;
                }
                else
                {
                    OnScreenPrivateChannel(true);
                }
            }
        }
        else
        {
            // Without a parameter the send channel keeps its previous value and nothing is
            // rebuilt.
            Debug.LogError("ChatWndParam can not be null.");
        }

        // Every time the window opens, the friend list is the list selected.
        if (!myFriendCheckBox.isChecked)
        {
            myFriendCheckBox.CheckedInstantly = true;
        }
        else
        {
            OnFriendCheckEvent(true);
        }

        if(m_VoiceRecord != null)
        {
            // The voice recorder is told the send channel chosen above, so this must come after
            // the channel setup.
            m_VoiceRecord.Init(m_CurSendChannel, m_bCanVoiceInCurChannel);
        }        

        // The skin button is offered only for the World channel.
        if(m_CurSendChannel == ChatChannel.World)
        {
            ShowChooseSkinBtn(true);
        }
        else
        {
            ShowChooseSkinBtn(false);
        }

        InitAuto();

        if (m_Menu != null)
        {
            m_Menu.Init();
        }

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Voice is allowed only in the Room, WeddingOut and Amusement styles.
    /// </summary>
    private bool CanVoiceInCur(PlayerStyleType type)
    {
        if (type == PlayerStyleType.Room || type == PlayerStyleType.WeddingOut || type == PlayerStyleType.Amusement)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the text, stops voice and restores audio, removes the guide arrow, and removes the
    /// listener that OnShowWnd added.
    /// </summary>
    public override void OnHideWnd()
    {
        m_TxtInput.text = string.Empty;
        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.OnHideUI();
        }
        ResetVoice();
        HideNewGuideArrow();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_ChatUseHorn", ShowNewGuideArrow_Close);
        base.OnHideWnd();
    }

    /// <summary>
    /// Opens the chat option list at trans with four actions, and marks the selected friend as
    /// coming from chat content.
    /// </summary>
    public void ShowChatFriendInfo(FriendInfo info, FriendType type, Transform trans)
    {
        if (optionChat != null)
        {
            optionChat.m_CurSelFriend = info;
            optionChat.m_CurSelFriendType = FriendType.ChatContent;
            optionChat.Show(new OptionType[] 
            {
                OptionType.Scan,
                OptionType.Private,
                OptionType.Add,
                OptionType.Forbid        
            }, trans);
        }
    }

    /// <summary>
    /// A private message asks the server for the chat-mate list again, so the recent-chat list
    /// catches up. A World message refreshes the horn hint.
    /// </summary>
    private void OnRecvChat(GameMsgBase pMsgBase)
    {
        GameMsg_S2C_Chat pMsg = pMsgBase as GameMsg_S2C_Chat;
        if (pMsg != null)
        {
            if (pMsg.m_nChannel == ChatChannel.Private)
            {
                RequesGetTempPlayers(FriendTempType.ChatMate);
            }
            else if(pMsg.m_nChannel == ChatChannel.World)
            {
                m_BrushCtrl.RefreshHornHint();
            }
        }
    }

    /// <summary>
    /// Whispers always refresh the chat-mate list. The reply arrives later in OnTempPlayerSuc or
    /// OnTempPlayerFail.
    /// </summary>
    private void OnRecvWhisper(GameMsgBase pMsgBase)
    {
        RequesGetTempPlayers(FriendTempType.ChatMate);
    }

    /// <summary>
    /// All seven friend-change messages share this handler, and it rebuilds only when the friend
    /// list is the one shown.
    /// </summary>
    private void OnUpdateFriendResult(GameMsgBase pGameMsg)
    {
        UpdateRecordList(FriendType.FriendList);
    }

    /// <summary>
    /// Success and failure replies both rebuild the matching list, so the waiting state always ends
    /// with a list. List types other than the two cases are ignored.
    /// </summary>
    private void OnTempPlayerSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoSuc pMsgBase = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoSuc;
        if (pMsgBase != null)
        {
            switch ((FriendTempType)pMsgBase.m_nListType)
            {
                case FriendTempType.ChatMate:
                    UpdateRecordList(FriendType.ChatFriend);
                    break;
                case FriendTempType.PlayMate:
                    UpdateRecordList(FriendType.PlayerMate);
                    break;
            }
        }
    }

    private void OnTempPlayerFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoFail pMsgBase = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoFail;
        if (pMsgBase != null)
        {
            switch ((FriendTempType)pMsgBase.m_nListType)
            {
                case FriendTempType.ChatMate:
                    UpdateRecordList(FriendType.ChatFriend);
                    break;
                case FriendTempType.PlayMate:
                    UpdateRecordList(FriendType.PlayerMate);
                    break;
            }
        }
    }

    //从服务器的得到列表的消息应答中响应
    public void UpdateRecordList(FriendType fType)
    {
        if (m_curFriendType == fType)
        {
            //聊天好友，玩伴，好友  刷新列表
            if (chatUI_PlayerList != null)
            {
                chatUI_PlayerList.InitList(m_curFriendType);
            }
        }
    }

    void OnSubBackBtn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Ignored in voice mode, where the text input is hidden.
    /// </summary>
    void OnSubmitEmotionButton()
    {
        if (m_IsOpenVoice)
        {
            return;
        }

        if (chatUI_MotionCtrl != null)
        {
            chatUI_MotionCtrl.ShowEmoticon(true);
        }
        else
        {
            Debug.LogError("Can not find ChatUI_MotionCtrl script!");
        }
    }

    void OnCleanChatClickEvent()
    {
        // The confirmation names the viewed channel, and CleanChatContent runs only if the player
        // confirms.
        string str = SystemTips.GetTipsContent("Chat_CleanupTip",
            string.Empty, GetScreenChannelTips(m_CurScreenChannel));
        TipsBoxMgr.ShowYesNoTipsBox(str, CleanChatContent);
    }

    /// <summary>
    /// Small emoticons are inserted into the input as "#code#", for example code 5 becomes "#5#".
    /// Any other type is sent at once as a big emotion and does not touch the input.
    /// </summary>
    public void SetEmotionCode(short code)
    {
        if (ChatDataMgr.GetEmoticonType(code) == ChatEmoticonType.Small)
        {
            m_TxtInput.gameObject.SendMessage("Append", "#" + code + "#", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendChatMsg("#" + code + "#",false,true);
        }
    }

    // 前一条聊天内容
    void OnSubmitLastChatButton()
    {
        if ((m_RecentChatIndex < m_RecentChatList.Count) && (m_RecentChatIndex >= 0) && !m_IsOpenVoice)
        {
            m_TxtInput.text = m_RecentChatList[m_RecentChatIndex].m_Text;
            if (--m_RecentChatIndex <= -1)
            {
                m_RecentChatIndex = m_RecentChatList.Count - 1;
            }
        }
    }

    /// <summary>
    /// The two horn channels need an item in the inventory. When it is missing, a buy prompt passes
    /// the same item id on to OnGotoMallCart and the message is dropped. The item check runs before
    /// the empty-text check.
    /// </summary>
    private void SendChatMsg(string sendText, bool isVoice, bool isBigEmotion)
    {
        if (m_CurSendChannel == ChatChannel.Global)
        {
            if (!CommonLogic.ItemExistChecking(32001u))     //没有喇叭的情况下，弹出跳转到商城购买
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Chat_HasNoSmallSpeaker"), SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 32001u);
                return;
            }
        }
        else if (m_CurSendChannel == ChatChannel.World)
        {
            if (!CommonLogic.ItemExistChecking(32002u))
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Chat_HasNoBigSpeaker"), SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 32002u);
                return;
            }
        }
        uint roleID = 0;
        string roleName = string.Empty;
        // Empty text adds a hint on the Default channel and sends nothing.
        if (string.IsNullOrEmpty(sendText))
        {
            ChatData.AddChatHint(ChatChannel.Default, SystemTips.GetTipsContent("Chat_EmptyChat"));
            return;
        }

        // A recipient id is set only for private chat; every other channel sends 0.
        if (m_CurChatData != null && m_CurSendChannel == ChatChannel.Private)
        {
            roleID = m_CurChatData.m_RoleId;
            roleName = m_CurChatData.m_Name;
        }
        else
        {
            roleID = 0;
            roleName = m_CurChatData.m_Name;
        }

        SendChatMsg(sendText, roleID, roleName, m_CurSendChannel, isVoice, isBigEmotion);
    }

    /// <summary>
    /// Voice mode blocks this. The input is cleared and its label restored even when SendChatMsg
    /// rejects the message.
    /// </summary>
    void OnSendBtnSubmit()
    {
        if (!m_IsOpenVoice)
        {
            SendChatMsg(m_TxtInput.text, false, false);
            m_TxtInput.text = string.Empty;
            //先把輸入框弄回去
            m_TxtInput.gameObject.SendMessage("RestoreLabel", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnGotoMallCart(object idObj)
    {
        // The tips box returns the id as object, so it must be a boxed uint, as passed in
        // SendChatMsg.
        uint id = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.Property, new List<uint> { id });
    }

    private void SendChatMsg(string str, uint nRecvID, string RecvRoleName, ChatChannel nChannel, bool isVoice, bool isLargeEmotion)
    {
        if (!string.IsNullOrEmpty(str))
        {
            // Only channels whose byte value is 1 to 7 are sent; any other value is silently
            // dropped.
            if ((byte)nChannel > 0 && (byte)nChannel < 8)
            {
                GameMsg_C2S_Chat pMsg = new GameMsg_C2S_Chat();
                pMsg.SetInfo(nRecvID, (byte)nChannel, str,isVoice,isLargeEmotion);

                // Voice messages stay out of the recent history, so only typed text can be
                // recalled.
                if (!isVoice)
                {
                    AddRecentChatList(str, nChannel, nRecvID, RecvRoleName);
                }

                NetworkMgr.SendMsg(pMsg);

                // Records the channel just used, together with the current target's name, id and
                // text, in ChatData.
                ChatData.m_CurrentChatParam = new ChatWndParam() { m_Name = m_CurChatData.m_Name, m_RoleId = m_CurChatData.m_RoleId, m_Text = m_CurChatData.m_Text, m_Channel = nChannel };
            }
        }
    }

    private void AddRecentChatList(string str, ChatChannel nChannelID, uint nRecvID, string recvRoleName)
    {
        // When five entries are stored, the oldest is removed first. A sixth send drops the first
        // message and the list stays at five.
        if (m_RecentChatList.Count >= 5)
        {
            m_RecentChatList.RemoveAt(0);
        }

        RecentChatInfo tmpRecInfo = new RecentChatInfo();

        tmpRecInfo.m_Text = str;
        // The receiver name is stored for every channel, not only private ones.
        tmpRecInfo.m_PrivateName = recvRoleName;
        if (nChannelID == ChatChannel.Private)
        {
            tmpRecInfo.m_PrivateName = recvRoleName;
        }

        m_RecentChatList.Add(tmpRecInfo);

        // Points recall at the message just sent.
        m_RecentChatIndex = m_RecentChatList.Count - 1;
    }

    private void ShowChatContent(ChatInfo info)
    {
        if (info == null)
        {
            return;
        }

        // While a rebuild is already pending, further messages are skipped. Messages from channels
        // outside the viewed one never raise the flag.
        if (!m_NeedRefresh)
        {
            if (ChatData.IsIncludeChannel(info.Channel, m_CurScreenChannel))
            {
                m_NeedRefresh = true;
            }
        }
    }

    /// <summary>
    /// Clears the cached history of the viewed channel only, stops any voice clip, empties the
    /// list, and reinitialises the HS controller if one exists.
    /// </summary>
    private void CleanChatContent()
    {
        //聊天记录
        ChatData.ClearChatCache(m_CurScreenChannel);

        ResetVoice();

        //刷新聊天列表
        m_NormalChatList.RefreshChatList(null);
        if (ChatUI_HSCtrl.m_Singletion != null)
        {
            ChatUI_HSCtrl.m_Singletion.Init();
        }
    }

    #region 发送聊天消息的频道

    //点击喇叭按钮
    void OnSendBigHornChannel()
    {
        // Each send-channel handler closes the channel list, applies the input layout, updates the
        // label and state, and then sets the skin button. Only the World channel shows it.
        CloseChannelList();
        //设置发送频道
        ChangeSendInput(ChatChannel.World, null);
        SetSendInputState(ChatChannel.World);
        ShowChooseSkinBtn(true);
    }

    void OnSendSmallHornChannel()
    {
        CloseChannelList();
        //设置发送频道
        ChangeSendInput(ChatChannel.Global, null);
        SetSendInputState(ChatChannel.Global);
        ShowChooseSkinBtn(false);
    }

    //点击当前频道
    void OnSendCurrentChannel()
    {
        CloseChannelList();
        //设置发送频道
        ChangeSendInput(ChatChannel.Current, null);
        SetSendInputState(ChatChannel.Current);
        ShowChooseSkinBtn(false);
    }

    void OnSendDanceChannel()
    {
        CloseChannelList();
        //设置发送频道
        ChangeSendInput(ChatChannel.DanceGroup, null);
        SetSendInputState(ChatChannel.DanceGroup);
        ShowChooseSkinBtn(false);
    }

    private void CloseChannelList()
    {
        // Fires the channel button FSM's "OnClick" event, the same event the button itself uses.
        pFSMChannelBtn.Fsm.Event("OnClick");
    }

    void OnClickCloseChannelList()
    {
        CloseChannelList();
        // The FSM's "bool" variable is read after the event. When it is true, the guide arrow is
        // shown again.
        FsmBool isShow = pFSMChannelBtn.FsmVariables.GetFsmBool("bool");
        if (isShow.Value)
        {
            ShowNewGuideArrow();
        }
    }
    #endregion

    #region 查看的频道（等   价于合频）

    //点击当前频道
    void OnScreenComplexChannel(bool isChecked)
    {
        if (isChecked)
        {
            //先恢复大窗口面板大小
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.None);
        }
    }

    void OnScreenCurrentChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.Current);
        }
    }

    void OnScreenHornChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.World);
        }
    }

    void OnScreenPrivateChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.Private);
        }
    }

    void OnScreenDanceChannel(bool isChecked)
    {
        if (isChecked)
        {
            ResetBigWindowPanel();
            AssembleChannelText(ChatChannel.DanceGroup);
        }
    }

    /// <summary>
    /// The viewed channel set here is the filter later used by ShowChatContent and
    /// CleanChatContent. Playing voice is stopped because the list items are replaced.
    /// </summary>
    private void AssembleChannelText(ChatChannel chatChannel)
    {
        m_CurScreenChannel = chatChannel;

        ResetVoice();
        //组装对应频道的聊天内容
        if (m_NormalChatList != null)
        {
            m_NormalChatList.RefreshChatList(ChatData.GetChatsBigWindow(chatChannel, 20));
        }
    }


    #endregion

    #region 聊天对象列表
    /// <summary>
    /// Switches sending to a private chat with the target in param, and creates the stored
    /// parameter if there is none. The input width then depends on the voice feature switch.
    /// </summary>
    public void SetInputText(ChatWndParam param)
    {
        if (m_CurChatData == null)
        {
            m_CurChatData = new ChatWndParam();
        }
        m_CurChatData.m_RoleId = param.m_RoleId;
        m_CurChatData.m_Name = param.m_Name;
        m_CurChatData.m_Channel = ChatChannel.Private;

        ChangeSendInput(ChatChannel.Private, FriendData.GetFriendDisplayName(m_CurChatData.m_RoleId, m_CurChatData.m_Name));
        SetSendInputState(ChatChannel.Private);

        //焦点转移到聊天输入框，用于提示如何回复  
        m_TxtInput.selected = true;

        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.Init(ChatChannel.Private, m_bCanVoiceInCurChannel);
        }

        bool isFunctionVoice= SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Voice);
        SencInputState(!isFunctionVoice);
    }

    //玩家好友列表
    void OnFriendCheckEvent(bool isChecked)
    {
        if (isChecked)
        {
            //好友列表请求
            if (chatUI_PlayerList != null)
            {
                chatUI_PlayerList.InitList(FriendType.FriendList);
                m_curFriendType = FriendType.FriendList;
            }
        }
    }

    //玩伴
    void OnPlayerMateCheckEvent(bool isChecked)
    {
        if (isChecked)
        {
            if (chatUI_PlayerList != null)
            {
                //不立即刷新，需要从服务器得到应答才刷新
                m_curFriendType = FriendType.PlayerMate;

                // 服务器请求
                GameMsg_C2S_GetTempListPlayerOnlineInfo pMsg = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
                pMsg.m_nListType = (byte)FriendTempType.PlayMate;
                NetworkMgr.SendMsg(pMsg);
                // Waits for either the success or the failure reply, and both of them end in
                // UpdateRecordList.
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, GameMsgType.MSG_S2C_GetTempListPlayerInfoFail);
            }
        }
    }

    //最近聊天
    void OnChatMateCheckEvent(bool isChecked)
    {
        if (isChecked)
        {
            if (chatUI_PlayerList != null)
            {
                //不立即刷新，需要从服务器得到应答才刷新
                m_curFriendType = FriendType.ChatFriend;

                // 服务器请求
                GameMsg_C2S_GetTempListPlayerOnlineInfo pMsg = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
                pMsg.m_nListType = (byte)FriendTempType.ChatMate;
                NetworkMgr.SendMsg(pMsg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, GameMsgType.MSG_S2C_GetTempListPlayerInfoFail);
            }
        }
    }



    /// <summary>
    /// Sends the same request as the check handlers but without the waiting indicator, for
    /// refreshes caused by incoming chat.
    /// </summary>
    private void RequesGetTempPlayers(FriendTempType sType)
    {
        GameMsg_C2S_GetTempListPlayerOnlineInfo pMsg = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
        pMsg.m_nListType = (byte)sType;
        NetworkMgr.SendMsg(pMsg);
    }

    #endregion

    private void SetSendInputState(ChatChannel nChannel)
    {
        // Channels without a case keep the "Chat_DangQian" label key.
        string str = "Chat_DangQian";
        switch (nChannel)
        {
            case ChatChannel.World:
                str = "Chat_DaLaba";
                break;
            case ChatChannel.Global:
                str = "Chat_XiaoLaba";
                break;
            case ChatChannel.Current:
                str = "Chat_DangQian";
                break;
            case ChatChannel.Private:
                str = "Chat_SiLiao";
                // Private chat also hides the skin button.
                ShowChooseSkinBtn(false);
                break;
            case ChatChannel.DanceGroup:
                str = "Chat_Dance";
                break;
        }
        channelLabel.text = SystemTips.GetTipsContent(str);
        m_CurSendChannel = nChannel;
        // Resets recall to the newest entry on every channel change.
        m_RecentChatIndex = m_RecentChatList.Count - 1;

        //显示新手指引
        ShowNewGuideArrow();
    }

    /// <summary>
    /// Always leaves voice mode first. For private chat it shows the name label and makes room for
    /// it in the input. For example, an original width of 400 and a name width of 80 give a line
    /// width of 320, with the label moved 80 to the right.
    /// </summary>
    private void ChangeSendInput(ChatChannel nChannel, string privateName)
    {
        SwitchToVoiceState(false);

        if (nChannel == ChatChannel.Private)
        {
            if (!m_PrivateNameLabel.gameObject.activeSelf)
            {
                m_PrivateNameLabel.gameObject.SetActive(true);
            }

            Transform labelTransform = m_PrivateNameLabel.cachedTransform;
            Transform inputTransform = m_TxtInput.label.cachedTransform;
            //根据私聊名字计算比例
            float finalWidth;
            m_PrivateNameLabel.text = ParsePrivateName(privateName, SystemTips.GetTipsContent("All_Colon"), m_PrivateNameLength, labelTransform.localScale.x, out finalWidth);

            //计算输入框实体长度
            m_TxtInput.label.lineWidth = m_txtOrgLineWidth - (int)finalWidth;
            m_TxtInput.ResetLabelPosX(m_TxtOrgPoxX + finalWidth); 

            Vector3 position = inputTransform.localPosition;
            inputTransform.localPosition = new Vector3(m_TxtOrgPoxX + finalWidth, position.y, position.z);
        }
        else
        {
            Transform inputTransform = m_TxtInput.label.cachedTransform;
            Vector3 position = inputTransform.localPosition;
            //计算输入框实体长度
            m_TxtInput.label.lineWidth = m_txtOrgLineWidth;
            m_TxtInput.ResetLabelPosX(m_TxtOrgPoxX);
            inputTransform.localPosition = new Vector3(m_TxtOrgPoxX, position.y, position.z);

            if (m_PrivateNameLabel.gameObject.activeSelf)
            {
                m_PrivateNameLabel.gameObject.SetActive(false);
            }
        }

        // Background width per channel: Current depends on whether voice is allowed here, Global
        // always uses the original size, World always uses the horn size, and every other channel
        // follows the voice feature switch. This runs after the name label is set because
        // SencInputState measures that label.
        if (nChannel == ChatChannel.Global || nChannel == ChatChannel.Current)
        {
            if (nChannel == ChatChannel.Current)
            {
                SencInputState(!m_bCanVoiceInCurChannel);
            }
            else
            {
                SencInputState(true);
            }
        }
        else if(nChannel==ChatChannel.World)
        {
            SencInputState(false);
        }
        else
        {
            bool isFunctionVoice = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Voice);
            SencInputState(!isFunctionVoice);
        }
    }

    /// <summary>
    /// Channels without a case, Global among them, fall back to the "Chat_DangQian" text.
    /// </summary>
    private string GetScreenChannelTips(ChatChannel nChannel)
    {
        string str = "Chat_DangQian";
        switch (nChannel)
        {
            case ChatChannel.World:
                str = "Chat_Laba";
                break;
            case ChatChannel.Current:
                str = "Chat_DangQian";
                break;
            case ChatChannel.Private:
                str = "Chat_SiLiao";
                break;
            case ChatChannel.DanceGroup:
                str = "Chat_Dance";
                break;
            case ChatChannel.None:
                str = "Chat_Quanbu";
                break;
        }
        return SystemTips.GetTipsContent(str);
    }

    /// <summary>
    /// The mode cannot be switched while a recording is in progress.
    /// </summary>
    private void OnVoiceChatButton()
    {
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }

        SwitchToVoiceState(true);
    }

    private void OnTextChatButton()
    {
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }

        SwitchToVoiceState(false);
    }

    private void SwitchToVoiceState(bool inVoice)
    {
        // The flag is always set, but the text input is toggled only when a voice recorder exists.
        m_IsOpenVoice = inVoice;
        if (m_VoiceRecord != null)
        {
            m_VoiceRecord.SetVoiceRecord(inVoice);
            m_TxtInput.gameObject.SetActive(!inVoice);
        }
    }

    /// <summary>
    /// The duration comes from OnCaptureSec. Until it is set the parse fails and the value stays 0.
    /// Zero, negative or unparsable values only show the too-short toast. For "3", the content ends
    /// with "&amp;voiceSecond=3" and is sent as voice.
    /// </summary>
    private void OnCaptureUrl(string voice_url)
    {
        ResumeMusic();

        int tempSec = 0;
        int.TryParse(m_VoiceSec,out tempSec);
        if (tempSec <= 0)
        {
            string tooShortTips = SystemTips.GetTipsContent("Chat_TooShortVoice");
            PCommonLogic.ShowToast(tooShortTips);
        }
        else
        {
            string sendContent = "@12345@" + voice_url + "&voiceSecond=" + m_VoiceSec;
            SendChatMsg(sendContent, true, false);
        }
    }

    private void OnCaptureSec(string voice_sec)
    {
        m_VoiceSec = voice_sec;
    }

    private void StopAllVoice()
    {
        if (m_NormalChatList != null)
        {
            m_NormalChatList.StopAllVoice();
        }
    }

    /// <summary>
    /// Ignored while recording. Every call clears all item playback states and passes the URL to
    /// PlaySpeech. With no current item, this item starts. The same URL again stops it and resumes
    /// audio. A different URL switches to the new item.
    /// </summary>
    public void PlayVoice(IChatVoiceHander item)
    {
        if (m_VoiceRecord.IsRecording())
        {
            return;
        }

        StopAllVoice();
        PSpeechLogic.PlaySpeech(item.VoiceUrl);

        if (m_CurContentItem == null)
        {
            m_CurContentItem = item;
            item.StartPlayVoice();
            PauseMusic();
        }
        else
        {
            if (m_CurContentItem.VoiceUrl.Equals(item.VoiceUrl))
            {
                m_CurContentItem.StopPlayVoice();
                m_CurContentItem = null;

                ResumeMusic();
            }
            else
            {
                m_CurContentItem = item;
                item.StartPlayVoice();
                PauseMusic();
            }
        }
    }

    /// <summary>
    /// Passes the current item's URL to PlaySpeech again before dropping it. This method does not
    /// touch scene audio; ResetVoice resumes it.
    /// </summary>
    public void StopVoice()
    {
        StopAllVoice();
        if (m_CurContentItem != null)
        {
            PSpeechLogic.PlaySpeech(m_CurContentItem.VoiceUrl);
        }
        m_CurContentItem = null;
    }

    /// <summary>
    /// A toast appears only when the finished item is marked AutoStop. Audio resumes in every case.
    /// </summary>
    private void OnPlayVoiceEnd(string s)
    {
        StopAllVoice();
        ResumeMusic();
        if (m_CurContentItem != null && m_CurContentItem.AutoStop)
        {
            PCommonLogic.ShowToast(SystemTips.GetTipsContent("Chat_PlayVoiceEnd"));
        }
        m_CurContentItem = null;
    }

    /// <summary>
    /// Losing the connection stops voice playback and restores audio.
    /// </summary>
    private void OnDisconnect(GameMsgBase msg)
    {
        ResetVoice();
    }

    private void OnRecordEnd(string maxRecordTime)
    {
        if(m_VoiceRecord!=null)
        {
            m_VoiceRecord.OnRecordAutoEnd(maxRecordTime);
        }
    }

    /// <summary>
    /// Pauses the media player and mutes the audio of each SceneEventItem that has a clip, by
    /// setting its volume to 0.
    /// </summary>
    public void PauseMusic()
    {
        MediaPlayerMgr.Pause();
        SceneEventItem[] array = FindObjectsOfType(typeof(SceneEventItem)) as SceneEventItem[];
        for (int i = 0; i < array.Length; i++)
        {
            AudioSource audio = array[i].audio;
            if (audio != null && audio.clip != null)
            {
                audio.volume = 0f;
            }
        }
    }

    /// <summary>
    /// Sets the volume to 1 rather than restoring earlier values, so any volume set elsewhere is
    /// replaced.
    /// </summary>
    public void ResumeMusic()
    {
        MediaPlayerMgr.Resume();
        SceneEventItem[] array = FindObjectsOfType(typeof(SceneEventItem)) as SceneEventItem[];
        for (int i = 0; i < array.Length; i++)
        {
            AudioSource audio = array[i].audio;
            if (audio != null && audio.clip != null)
            {
                audio.volume = 1f;
            }
        }
    }

    /// <summary>
    /// True selects the original background and label sizes, false the horn sizes. An active
    /// private-name label takes its printed width from the label width. For example, an original
    /// label of 300 and a name measuring 57.2 give ceil 58 and a width of 242.
    /// </summary>
    private void SencInputState(bool otherActive)
    {
        int privateNameLength = 0;
        if (m_PrivateNameLabel.gameObject.activeSelf)
        {
            privateNameLength = (int)Mathf.Ceil(GlobalValue.s_UIFont.CalculatePrintedSize(m_PrivateNameLabel.text, false, UIFont.SymbolStyle.None).x * m_PrivateNameLabel.cachedTransform.localScale.x);
        }

        if (otherActive)
        {
            Vector3 localScale = m_InputBackground.cachedTransform.localScale;
            localScale.x = m_OrgBackLength;
            m_InputBackground.cachedTransform.localScale = localScale;

            m_InputLabel.lineWidth = m_OrgLabelLength - privateNameLength;
        }
        else
        {
            Vector3 localScale = m_InputBackground.cachedTransform.localScale;
            localScale.x = m_HornBackLength;
            m_InputBackground.cachedTransform.localScale = localScale;

            m_InputLabel.lineWidth = m_HornLabelLength - privateNameLength;
        }
    }

    /// <summary>
    /// Pairs stopping voice with restoring audio, because StopVoice alone leaves scene audio muted.
    /// </summary>
    private void ResetVoice()
    {
        StopVoice();
        ResumeMusic();
    }

    /// <summary>
    /// Called through the "NewGuide_ShowGuideArrow_ChatUseHorn" event when the guide state is
    /// exactly 4. Setting the close flag lets HideNewGuideArrow detach this arrow even though the
    /// state is no longer below 4.
    /// </summary>
    private void ShowNewGuideArrow_Close()
    {
		if ((NewGuideData.m_GuideQuestState == 4) && (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn))
        {
			m_ShowSendGuideArrow = false;
			m_ShowInputGuideArrow = false;
			m_ShowCloseGuideArrow = true;
			DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.SHANG);
		}
	}
	
    /// <summary>
    /// Points at the horn dock during the horn guide step and clears the other arrow flags.
    /// </summary>
    private void ShowNewGuideArrow_Horn()
    {
        if ((NewGuideData.m_GuideQuestState < 4) && (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn))
        {
            m_ShowSendGuideArrow = false;
            m_ShowInputGuideArrow = false;
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideHornDock, GuideArrowDir.ZUO);
        }
    }

    /// <summary>
    /// Off the World channel the arrow points at the channel selector. On World the guide text is
    /// written into the input and the arrow points at the input, which leaves Update in its
    /// empty-input branch until text changes.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if ((NewGuideData.m_GuideQuestState < 4) && (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn))
        {
            if (m_CurSendChannel != ChatChannel.World)
            {
                m_ShowSendGuideArrow = false;
                m_ShowInputGuideArrow = false;
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideTypeDock, GuideArrowDir.ZUO);
            }
            else
            {
                m_ShowSendGuideArrow = false;
                m_ShowInputGuideArrow = true;
                m_TxtInput.text = SystemTips.GetTipsContent("Chat_GuideAddFriend");
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideInputDock, GuideArrowDir.ZUO);
            }
        }
    }

    /// <summary>
    /// Detaching also broadcasts "NewGuide_ShowGuideArrow", so the guide can continue outside this
    /// window.
    /// </summary>
    private void HideNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4 || m_ShowCloseGuideArrow)
        {
            if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                Messenger.Broadcast("NewGuide_ShowGuideArrow");
            }
        }
    }

    /// <summary>
    /// Widths are summed character by character with the given scale. For example, with maxWidth
    /// 110, a suffix of 10 and a name of 130, the total 140 is too wide. The count then restarts at
    /// 10 plus the width of "...", adds characters while they fit, and returns the prefix with
    /// "..." and the suffix. realWidth reports that sum.
    /// </summary>
    private string ParsePrivateName(string name, string after, float maxWidth, float fontWidth, out float realWidth)
    {
        // 注意这里 = 后跟个变量 after
        float afterWidth = GlobalFunc.GetStringWidth(after, fontWidth);
        realWidth = afterWidth + GlobalFunc.GetStringWidth(name, fontWidth);
        if (realWidth <= maxWidth)
        {
            return name + after;
        }
        else
        {
            realWidth = afterWidth + GlobalFunc.GetStringWidth("...", fontWidth);
            int i = 0;
            float curChaWidth = 0f;
            for (; i < name.Length; ++i)
            {
                curChaWidth = GlobalFunc.GetStringWidth(name[i].ToString(), fontWidth);
                if (realWidth + curChaWidth > maxWidth)
                {
                    break;
                }
                else
                {
                    realWidth += curChaWidth;
                }
            }
            return name.Substring(0, i) + "..." + after;
        }
    }

    private void InitAuto()
    {
        // The saved settings are read only when auto speech is stopped, and any available script
        // is paused instead of being started. The UI state is refreshed in every case.
        if (ChatData.CurrentState == AutoSpeechState.Stop)
        {
            PlayerBase p = CommonLogicData.MainPlayer;
            if (p != null && p.RoleAttr != null)
            {
                ChatData.ReadAutoSpeechFromFlie(p.RoleAttr.RoleID);
            }
            if (ChatData.AutoSpeechAvailable)
            {
                ChatData.PauseAutoSpeech();
            }
        }

        m_BrushCtrl.SetAutoUIState();
    }

    /// <summary>
    /// Undoes any scroll or animation offset so that each rebuilt list starts from the captured
    /// view.
    /// </summary>
    private void ResetBigWindowPanel()
    {
        if (m_bigWindowPanel != null)
        {
            m_bigWindowPanel.clipRange = m_Range;
            m_bigWindowPanel.cachedTransform.localPosition = m_Pos;
        }
    }

    public void ShowChooseSkinBtn(bool chooseSkin)
    {
        if(chooseSkin)
        {
            m_GoChooseSkinBtn.SetActive(true);
        }
        else
        {
            m_GoChooseSkinBtn.SetActive(false);
        }
    }

    /// <summary>
    /// The skin list is always opened for the World channel, the only channel that shows this
    /// button.
    /// </summary>
    void OnClickSkinBtn()
    {
        if (m_SkinList != null)
        {
            m_SkinList.ShowSkin(ChatChannel.World);
        }
        else
        {
            Debug.LogError("ChatUI_HornTypeCtrl.OnClickSkinBtn m_HornTypeList can not be null");
        }
    }

    #region 朋友跟随

    /// <summary>
    /// Asks for a password and carries the followed role id as data, which OnInputPwd receives
    /// back.
    /// </summary>
    private void OnFriendFollowRequirePwd(GameMsgBase Msg)
    {
        GameMsg_S2C_FriendFollowRequirePwd rsp = Msg as GameMsg_S2C_FriendFollowRequirePwd;
        if (rsp != null)
        {
            GlobInputCtrl inputCtrl = InputCtrl;
            if (inputCtrl != null)
            {
                inputCtrl.Title = SystemTips.GetTipsContent("Fri_PasswordTitle");
                inputCtrl.Explain = SystemTips.GetTipsContent("All_Password");
                inputCtrl.Hint = SystemTips.GetTipsContent("Fri_PasswordHint");
                inputCtrl.IsPassword = false;
                inputCtrl.IsShow = false;
                inputCtrl.ShowInput(OnInputPwd, rsp.m_nFollowRoleId);
            }
        }
        else
        {
            Debug.LogError("ChatUI_Ctrl.OnFriendFollowRequirePwd res can not null be null");
        }
    }

    private void OnFriendFollowFail(GameMsgBase Msg)
    {
        GameMsg_S2C_FriendFollowFail rsp = Msg as GameMsg_S2C_FriendFollowFail;
        if (rsp != null)
        {
            // The error code is turned into a string and used directly as the tip key.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(rsp.m_nError.ToString()), null);
        }
    }

    private void OnCreateRoomFail(GameMsgBase Msg)
    {
        // No tip is shown when the previous window was the lobby.
        if (PreWndID != UIFlag.ui_lobby)
        {
            GameMsg_S2C_CreateRoomFail msg = Msg as GameMsg_S2C_CreateRoomFail;

            if (msg != null)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError), null);
            }
        }
    }


    //进入休闲房间失败
    private void OnEnterAmuseRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementRoomFail pMsg = msg as GameMsg_S2C_EnterAmusementRoomFail;
        if (pMsg != null)
        {
            string str = SystemTips.GetTipsContent(pMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    private void OnTryEnterWeddingRoomFail(GameMsgBase Msg)
    {
        GameMsg_S2C_TryEnterWeddingRoomFail pMsg = Msg as GameMsg_S2C_TryEnterWeddingRoomFail;
        if (pMsg != null)
        {
            string str = SystemTips.GetTipsContent(pMsg.m_strError);
            // Error type 3 shows no box; every other type shows the tip.
            if (pMsg.m_ErrorType != 3)
            {
                TipsBoxMgr.ShowOKTipsBox(str);
            }
        }
    }

    private void OnEnterWeddingRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingRoomFail pMsg = msg as GameMsg_S2C_EnterWeddingRoomFail;
        if (pMsg != null)
        {
            string str = SystemTips.GetTipsContent(pMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    //进入灯会房间失败
    private void OnEnterLanternRoomFail(GameMsgBase msg)
    {
        if (PreWndID != UIFlag.ui_lobby)
        {
            GameMsg_S2C_EnterLanternRoomFail pMsg = msg as GameMsg_S2C_EnterLanternRoomFail;
            if (pMsg != null)
            {
                // The tip key is built from the error type; for example, error type 2 looks up
                // "EnterLanternRoomFail_2".
                string str = SystemTips.GetTipsContent("EnterLanternRoomFail_" + pMsg.m_nErrorType);
                TipsBoxMgr.ShowOKTipsBox(str);
            }
        }
    }

    /// <summary>
    /// An empty password shows a tip and leaves the input open. Otherwise the input is hidden and
    /// the request is sent with the role id, unboxed from the data passed in
    /// OnFriendFollowRequirePwd.
    /// </summary>
    private void OnInputPwd(string strPwd, object data)
    {
        if (string.IsNullOrEmpty(strPwd))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_Follow_Empty_Pwd"));
        }
        else
        {
            if (InputCtrl != null)
            {
                InputCtrl.IsShow = false;
            }

            uint nFollowRoleId = (uint)data;
            FriendData.SendFriendFollowEnterRoomMsg(strPwd, nFollowRoleId);
        }
    }

    #endregion
}
