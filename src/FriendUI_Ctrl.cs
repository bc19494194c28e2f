/*
 * Drives the friend window. Tab checkboxes switch m_curFriendType between the friend list,
 * blacklist, play mates, chat mates, player search and nearby players. Each tab either rebuilds
 * from FriendData at once or sends a request and waits for the server. Replies arrive through
 * handlers registered once in Start, and list replies go through RefreshList, which redraws only
 * while the reply's list type still matches the current tab. The nearby tab fills a pooled grid
 * from FriendData, filtered by four toggles kept in PlayerSetting, and limits server requests with
 * a four-second cooldown. Search sends the typed text plus the filters held in FriendData.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.Wedding;
using UnityEngine;
using Object = UnityEngine.Object;
using Sex = PrideLor.Client.Common.Sex_Type;
using SomeSysSettingType = GameSettingType;

/// <summary>
/// Window controller identified to the UI manager by UIFlag.ui_friend; the tab and button handlers
/// below are bound to its serialized widgets.
/// </summary>
public class FriendUI_Ctrl : UIWnd
{
    [SerializeField] private UICheckboxExtern   myFriendCheckBox;
    [SerializeField] private UICheckboxExtern   blackFriendCheckBox;
    [SerializeField] private UICheckboxExtern   playMateCheckBox;
    [SerializeField] private UICheckboxExtern   chatFriendCheckBox;
    /// <summary>
    /// Shared option popup; it is hidden on show and on entering the nearby tab, and each nearby
    /// item receives it in Init.
    /// </summary>
    [SerializeField] private FriendUI_OptionList friendUI_OptionList;
    [SerializeField] private GameObject         m_FriendListDragPanel;

    [SerializeField] private GameObject m_FindPlayerControl;
    [SerializeField] private UIInput m_FindPlayerText;
    [SerializeField] private UILabel m_MyRoleID;
    [SerializeField] private UILabel m_txtMyFriendSize;
    [SerializeField] private GameObject m_OtherTitle;

    [SerializeField] private PlayerUI_Ctrl resultUI_Ctrl;
    /// <summary>
    /// Extra filter row that SetSearchType shows only while searching by name.
    /// </summary>
    [SerializeField] private GameObject m_1_4chooseItems;

    //Nearby Player
    [SerializeField] private GameObject               nearbyPlayerPrefab;
    [SerializeField] private GameObject               m_NearbyPlayers;
    /// <summary>
    /// Grid that the item cache fills with nearby player items.
    /// </summary>
    [SerializeField] private UISimpleGrid             recordNearPlayerGrid;
    [SerializeField] private UIDraggablePanel         m_NearPlayerListDragPanel;
    [SerializeField] private UICheckboxExtern         nearbyPlayerCheckBox;
    /// <summary>
    /// The active state of these four sprites is both the on/off indicator and the live filter
    /// state read by GetNearbyPlayerList; PlayerSetting keeps the same values for the next show.
    /// </summary>
    [SerializeField] private UISprite                 showFriendBG;
    [SerializeField] private UISprite                 showStrangerBG;
    [SerializeField] private UISprite                 showMenBG;
    [SerializeField] private UISprite                 showWomenBG;

    //Friend
    [SerializeField] private FriendUI_ItemList          m_FriendList;
    [SerializeField] private CreatePrefab               m_PrefabInput;

    /// <summary>
    /// Pool of nearby player rows; it is created in Start, or lazily in InitNearbyPlayerList if
    /// that runs first.
    /// </summary>
    private DragpanelItemCache<NearbyPlayerUI_Item> m_ItemCache;
    /// <summary>
    /// Current tab; InitList, RefreshList and the network handlers compare against it so that late
    /// replies for another tab are dropped.
    /// </summary>
    private FriendType m_curFriendType;
    /// <summary>
    /// Password popup, created anew by CreatePrefab on every OnShowWnd and configured by
    /// InitPasswordInput.
    /// </summary>
    private GlobInputCtrl                               m_InputCtrl;

    /// <summary>
    /// Becomes true the first time the search tab is checked; only after that does unchecking the
    /// tab run the FSM loop in OnFindPlayer.
    /// </summary>
    private bool isInitFindPlayer;
    /// <summary>
    /// Number of nearby items occupied up front in Start.
    /// </summary>
    private int nearbyPlayer_m_InitCount = 20;
    /// <summary>
    /// True when a nearby list request may be sent. The CoolDown coroutine sets it back to true
    /// after four seconds, and OnShowWnd also resets it on every show.
    /// </summary>
    private bool isCoolDown = true;
    /// <summary>
    /// State machines poked by OnFindPlayer when the search tab is unchecked.
    /// </summary>
    public List<PlayMakerFSM> m_FSMs = new List<PlayMakerFSM>();

    public override UIFlag UIID { get { return UIFlag.ui_friend; } }

    void Start()
    {
        // Starts with an empty search box; OnHideWnd clears it again.
        m_FindPlayerText.text = string.Empty;

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<NearbyPlayerUI_Item>(nearbyPlayerPrefab, recordNearPlayerGrid);
        }

        // Occupies nearbyPlayer_m_InitCount items and then resets the cache, so these items are
        // created once here rather than on the first nearby list build.
        for (int i = 0; i < nearbyPlayer_m_InitCount; i++)
        {
            m_ItemCache.OccupyItem();
        }

        // Handlers are registered only here, and Start runs once per component, so each message
        // type has one processor from this window.
        RegisterNetMsg();
        m_ItemCache.ResetCache();
    }

    private void CreatePrefab()
    {
        m_InputCtrl = m_PrefabInput.CreateItemPrefab<GlobInputCtrl>();
    }
    public override void OnShowWnd(WndData wndData)
    {
        // The popup must exist before InitPasswordInput runs at the end of this method, because
        // that method skips all setup while m_InputCtrl is null.
        CreatePrefab();

        HideFunction();

        isCoolDown = true;
        friendUI_OptionList.HideObject();
        resultUI_Ctrl.gameObject.SetActive(false);

        // The tab state is set before InitList because InitList returns early unless its type
        // equals m_curFriendType.
        SetCurFriendTypeState(FriendType.FriendList);

        InitList(FriendType.FriendList);

        // Restores the four nearby filter sprites from PlayerSetting before the nearby tab can be
        // opened.
        InitNearbyPlayerCheckBox();

        InitPasswordInput();

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_FindPlayerText.text = string.Empty;
        base.OnHideWnd();
    }

    /// <summary>
    /// Maps server messages to handlers. All friend-list changes, whether pushed by the server or
    /// answering the player's own actions, go through OnUpdateCurFriendResult.
    /// </summary>
    private void RegisterNetMsg()
    {
        //Friend
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddBlackListSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveFriendSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RemoveBlackListSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptApplicationSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail, OnUpdateCurFriendResult);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotityHasBeenAccepted, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateFriendInfo, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedFriend, OnUpdateCurFriendResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HasBeenRemovedBlackList, OnUpdateCurFriendResult);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetTempListPlayerInfoFail, OnTempPlayerFail);
        //Find player
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerResult, OnFindPlayerResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FindPlayerFail, OnFindPlayerFail);
        //Nearby player
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendFollowRequirePwd, OnFriendFollowRequirePwd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FriendFollowFail, OnFriendFollowFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);//creat lantern
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterAmuseRoomFail, OnEnterAmuseRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail, OnTryEnterWeddingRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterWeddingRoomFail, OnEnterWeddingRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternRoomFail, OnEnterLanternRoomFail);
    }

    private void HideFunction()
    {
        // The nearby tab's checkbox is visible only while the LBS function switch is on.
        nearbyPlayerCheckBox.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS));
    }

    #region Find player

    private void OnFindPlayerFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_FindPlayerFail msg = pMsg as GameMsg_S2C_FindPlayerFail;
        if (msg != null)
        {
            string tips = string.Empty;
            // Only the cooldown error fills placeholders. For example, m_coolTime 125 gives min 2
            // and sec 5, formatted as "02" and "05"; the first placeholder is an empty string.
            if (msg.m_strError == "FindPlayer_CoolDown")
            {
                int min = msg.m_coolTime / 60;
                int sec = msg.m_coolTime % 60;
                tips = SystemTips.GetTipsContent(msg.m_strError, new[] { string.Empty, min.ToString("D2"), sec.ToString("D2") });
            }
            else
            {
                // Any other error string is used directly as the tips key.
                tips = SystemTips.GetTipsContent(msg.m_strError);
            }
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void OnFindPlayerResult(GameMsgBase pMsg)
    {
        GameMsg_S2C_FindPlayerResult msg = pMsg as GameMsg_S2C_FindPlayerResult;
        if (msg != null)
        {
            resultUI_Ctrl.gameObject.SetActive(true);
            // The search text is passed along with the result list, so the result panel receives
            // what was searched.
            resultUI_Ctrl.InitPlayerList(msg.list, m_FindPlayerText.text);
        }
    }

    #endregion

    private void OnUpdateCurFriendResult(GameMsgBase pMsg)
    {
        // The search tab has no friend list to redraw. On the nearby tab, RefreshList reaches
        // GetList's default branch, gets null, logs an error and returns.
        if (m_curFriendType == FriendType.FindPlayer)
        {
            return;
        }

        RefreshList(m_curFriendType);
    }

    private void OnTempPlayerSuc(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoSuc msg = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoSuc;
        if (msg != null)
        {
            // The reply echoes the requested list type, so the mapping below sends chat mate
            // replies to ChatFriend and play mate replies to PlayerMate; RefreshList then ignores
            // them if the user has already switched tabs.
            FriendType nType = GetRefreshType((FriendTempType)msg.m_nListType);
            RefreshList(nType);
        }
    }

    private void OnTempPlayerFail(GameMsgBase pMsg)
    {
        GameMsg_S2C_GetTempListPlayerOnlineInfoFail msg = pMsg as GameMsg_S2C_GetTempListPlayerOnlineInfoFail;
        if (msg != null)
        {
            // A failure still redraws the matching tab from whatever FriendData currently holds.
            FriendType nType = GetRefreshType((FriendTempType)msg.m_nListType);
            RefreshList(nType);
        }
    }

    private void OnFriendFollowRequirePwd(GameMsgBase Msg)
    {
        GameMsg_S2C_FriendFollowRequirePwd msg = Msg as GameMsg_S2C_FriendFollowRequirePwd;
        // No popup means the request is dropped silently. The follow role id is passed as the
        // popup's data and returns in OnInputPwd.
        if (msg != null && m_InputCtrl != null)
        {
            m_InputCtrl.ShowInput(OnInputPwd, msg.m_nFollowRoleId);
        }
    }

    private void OnFriendFollowFail(GameMsgBase Msg)
    {
        GameMsg_S2C_FriendFollowFail msg = Msg as GameMsg_S2C_FriendFollowFail;
        if (msg != null)
        {
            // The numeric error code, turned into a string, is the tips key.
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_nError.ToString()));
        }
    }

    private void OnCreateRoomFail(GameMsgBase Msg)
    {
        // Failures are shown only when the window was not opened from the lobby; otherwise nothing
        // is shown here.
        if (PreWndID != UIFlag.ui_lobby)
        {
            GameMsg_S2C_CreateRoomFail msg = Msg as GameMsg_S2C_CreateRoomFail;
            if (msg != null)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
            }
        }
    }

    private void OnEnterAmuseRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementRoomFail rMsg = msg as GameMsg_S2C_EnterAmusementRoomFail;
        if (rMsg != null)
        {
            string strTips = SystemTips.GetTipsContent(rMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strTips);
        }
    }

    private void OnTryEnterWeddingRoomFail(GameMsgBase Msg)
    {
        GameMsg_S2C_TryEnterWeddingRoomFail msg = Msg as GameMsg_S2C_TryEnterWeddingRoomFail;
        if (msg != null)
        {
            string tips = SystemTips.GetTipsContent(msg.m_strError);
            // Error type 3 is looked up but never displayed; every other type shows an OK box.
            if (msg.m_ErrorType != 3)
            {
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
        }

    }

    private void OnEnterWeddingRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingRoomFail rMsg = msg as GameMsg_S2C_EnterWeddingRoomFail;
        if (rMsg != null)
        {
            string strTips = SystemTips.GetTipsContent(rMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strTips);
        }
    }

    private void OnEnterLanternRoomFail(GameMsgBase msg)
    {
        if (PreWndID != UIFlag.ui_lobby)
        {
            GameMsg_S2C_EnterLanternRoomFail rMsg = msg as GameMsg_S2C_EnterLanternRoomFail;
            if (rMsg != null)
            {
                // The tips key is built from the error number; for example, error type 2 looks up
                // "EnterLanternRoomFail_2".
                string strTips = SystemTips.GetTipsContent("EnterLanternRoomFail_" + rMsg.m_nErrorType);
                TipsBoxMgr.ShowOKTipsBox(strTips);
            }
        }
    }

    /// <summary>
    /// Maps the server's temp list type to a tab; any value other than ChatMate or PlayMate falls
    /// back to FriendList.
    /// </summary>
    private FriendType GetRefreshType(FriendTempType fType)
    {
        switch (fType)
        {
            case FriendTempType.ChatMate:
                return FriendType.ChatFriend;
            case FriendTempType.PlayMate:
                return FriendType.PlayerMate;
        }

        return FriendType.FriendList;
    }


    /// <summary>
    /// Full build of the list widget, used on show. RefreshList below does the same lookup but
    /// calls RefreshFriendList instead of InitFriendList.
    /// </summary>
    private void InitList(FriendType nType)
    {
        if (nType != m_curFriendType)
        {
            return;
        }

        List<FriendInfo> list = GetList(nType);
        if (list == null)
        {
            Debug.LogError("Can not get friend list.");
            return;
        }

        m_FriendList.InitFriendList(nType, list);
    }

    private void RefreshList(FriendType nType)
    {
        if (nType != m_curFriendType)
        {
            return;
        }

        List<FriendInfo> list = GetList(nType);

        if (list == null)
        {
            Debug.LogError("Can not get friend list.");
            return;
        }

        m_FriendList.RefreshFriendList(nType, list);
    }

    /// <summary>
    /// Returns the list for a tab, or null for any tab other than the four friend tabs. Friends and
    /// blacklist come back as new lists with online entries first and offline after, each keeping
    /// its original order; for example, [A offline, B online, C offline] becomes [B, A, C]. Null
    /// entries are logged and left out. Play mates and chat mates return the FriendData list
    /// objects themselves.
    /// </summary>
    private List<FriendInfo> GetList(FriendType nType)
    {
        switch (nType)
        {
            case FriendType.FriendList:
                {
                    List<FriendInfo> onLineFriendList = new List<FriendInfo>();
                    List<FriendInfo> offlineFriendList = new List<FriendInfo>();

                    var friendList = FriendData.m_FriendList;
                    int num = friendList.Count;

                    for (int i = 0; i < num; ++i)
                    {
                        FriendInfo friendInfo = friendList[i];
                        if (friendInfo != null)
                        {
                            if (friendInfo.IsOnLine)
                            {
                                onLineFriendList.Add(friendInfo);
                            }
                            else
                            {
                                offlineFriendList.Add(friendInfo);
                            }
                        }
                        else
                        {
                            Debug.LogError("FriendUI_Ctrl GetList FriendList failed.FriendInfo can not be null.");
                        }
                    }

                    int offLineFriCount = offlineFriendList.Count;

                    // Appends the offline friends after the online ones; the blacklist branch does
                    // the same with AddRange.
                    for (int i = 0; i < offLineFriCount; ++i)
                    {
                        onLineFriendList.Add(offlineFriendList[i]);
                    }

                    return onLineFriendList;
                }
            case FriendType.BlackList:
                {
                    List<FriendInfo> onLineBlackMateList = new List<FriendInfo>();
                    List<FriendInfo> offlineBlackMateList = new List<FriendInfo>();

                    var blackList = FriendData.m_BlackList;
                    int num = blackList.Count;

                    for (int i = 0; i < num; ++i)
                    {
                        FriendInfo friendInfo = blackList[i];
                        if (friendInfo != null)
                        {
                            if (friendInfo.IsOnLine)
                            {
                                onLineBlackMateList.Add(friendInfo);
                            }
                            else
                            {
                                offlineBlackMateList.Add(friendInfo);
                            }
                        }
                        else
                        {
                            Debug.LogError(" FriendUI_Ctrl GetList BlackList failed.FriendInfo can not be null.");
                        }
                    }

                    onLineBlackMateList.AddRange(offlineBlackMateList);

                    return onLineBlackMateList;
                }
            case FriendType.PlayerMate:
                {
                    return FriendData.m_PlayMateList;
                }
            case FriendType.ChatFriend:
                {
                    return FriendData.m_ChatMateList;
                }
            default:
                {
                    break;
                }
        }


        return null;
    }

    /// <summary>
    /// 返回按钮Workflow回调
    /// </summary> 
    private void OnSubmitBackBtn()
    {
        // Closes this window through the UI manager.
        UIMgr.CloseUI(this);
    }

    #region 标签页触发事件
    //---------------------------我的好友
    private void SetCurFriendTypeState(FriendType fType)
    {
        // Setting CheckedInstantly marks the matching tab checkbox. FindPlayer has no case here,
        // so only m_curFriendType changes for it.
        switch (fType)
        {
            case FriendType.FriendList:
                myFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.BlackList:
                blackFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.PlayerMate:
                playMateCheckBox.CheckedInstantly = true;
                break;
            case FriendType.ChatFriend:
                chatFriendCheckBox.CheckedInstantly = true;
                break;
            case FriendType.NearPlayerList:
                nearbyPlayerCheckBox.CheckedInstantly = true;
                break;
        }
        m_curFriendType = fType;
    }

    private void OnMyFriendClickEvent(bool isChecked)
    {
        // Each friend-type tab shows the shared title and list panel while checked and hides them
        // when unchecked.
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);

        if (isChecked)
        {
            // The friend list is redrawn from local data at once, with no server request.
            m_curFriendType = FriendType.FriendList;
            RefreshList(FriendType.FriendList);
        }
    }
    private void OnBlackFriendClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);

        if (isChecked)
        {
            m_curFriendType = FriendType.BlackList;

            // Blacklist online states come from the server; the reply reaches
            // OnUpdateCurFriendResult, which redraws while this tab is still current.
            GameMsg_C2S_GetBlackListOnlineInfo msg = new GameMsg_C2S_GetBlackListOnlineInfo();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(new[]
                                    {
                                        GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc
                                        ,GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail
                                    });
        }
    }
    private void OnChatFriendClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);

        if (isChecked)
        {
            m_curFriendType = FriendType.ChatFriend;

            // List type 1 is the one GetRefreshType maps back to ChatFriend when the reply
            // arrives.
            NetworkMgr.SendMsg(new GameMsg_C2S_GetTempListPlayerOnlineInfo() { m_nListType = 1 });
            MsgWaitMgr.StartWaiting(new[]
                                    {
                                        GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc
                                        ,GameMsgType.MSG_S2C_GetTempListPlayerInfoFail
                                    });
        }
    }
    private void OnPlayMateClickEvent(bool isChecked)
    {
        m_OtherTitle.SetActive(isChecked);
        m_FriendListDragPanel.SetActive(isChecked);

        if (isChecked)
        {
            m_curFriendType = FriendType.PlayerMate;
            GameMsg_C2S_GetTempListPlayerOnlineInfo msg = new GameMsg_C2S_GetTempListPlayerOnlineInfo();
            // List type 0 requests the play mate list; its reply is handled in OnTempPlayerSuc or
            // OnTempPlayerFail.
            msg.m_nListType = 0;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(new[]
                                        {
                                            GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc
                                            ,GameMsgType.MSG_S2C_GetTempListPlayerInfoFail
                                        });
        }
            
    }
    #endregion

    //---------------------------查找角色
    private void OnFindPlayer(bool isChecked)
    {
        // When the search tab is left after being shown once, each FSM whose "bool" variable is
        // false is sent "OnClick". Null entries are logged and skipped.
        if (!isChecked && isInitFindPlayer)
        {
            int nCount = m_FSMs.Count;
            for (int i = 0; i < nCount; ++i)
            {
                PlayMakerFSM fsm = m_FSMs[i];
                if (fsm != null)
                {
                    if(!fsm.FsmVariables.FindFsmBool("bool").Value)
                        fsm.SendEvent("OnClick");
                }
                else
                {
                    Debug.LogError("FriendUI_Ctrl OnFindPlayer failed.PlayMakerFSM can not be null.");
                }
            }
        }

        m_FindPlayerControl.SetActive(isChecked);

        if (isChecked)
        {
            if (!isInitFindPlayer)
            {
                isInitFindPlayer = true;
            }

            m_curFriendType = FriendType.FindPlayer;

            PlayerBase player = CommonLogicData.MainPlayer;
            // Shows the player's own role id so it can be shared.
            m_MyRoleID.text = player.RoleAttr.RoleID.ToString();

            PlayerAttr attr = player.RoleAttr;
            // The friend count uses the VIP level's limit for VIP players and FriendData's default
            // limit otherwise. For example, 12 friends with a limit of 50 shows "12/50". If no
            // privilege info is found, the label keeps its old text.
            if (attr.IsVIP)
            {
                CVIPPrivilegeInfo privilageInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel(attr.VIPLevel);
                if (privilageInfo != null)
                {
                    m_txtMyFriendSize.text = FriendData.m_FriendList.Count + "/" + privilageInfo.m_nMaxFriendCount.ToString();
                }
            }
            else
            {
                m_txtMyFriendSize.text = FriendData.m_FriendList.Count + "/" + FriendData.m_nMaxFriendCount.ToString();
            }

            // Broadcasts the named messenger event as the search tab opens.
            Messenger.Broadcast("Show_FriendSearchUI");
        }
    }

    private void OnClickFindPlayer()
    {
        // An empty box only shows a tip; nothing is sent.
        if (string.IsNullOrEmpty(m_FindPlayerText.text))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindTextEmpty"));
            return;
        }

        GameMsg_C2S_FindPlayer msg = new GameMsg_C2S_FindPlayer();
        if (FriendData.m_searchCurrentType == FindFriendType.RoleId)
        {
            uint roleId = 0;
            // Role id search needs the text to parse as an unsigned integer. For example, "abc" or
            // "-5" fails, shows an input error tip and clears the box.
            if (uint.TryParse(m_FindPlayerText.text, out roleId))
            {
                // Searching for one's own id is refused and the box cleared.
                if (CommonLogicData.IsMainPlayer(roleId))
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindNotOneSelf"));
                    m_FindPlayerText.text = string.Empty;

                    return;
                }
                msg.m_nFindFriendTypeIndex = (byte)FriendData.m_searchCurrentType;
                msg.m_nFindRoleID = roleId;
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(new[] { GameMsgType.MSG_S2C_FindPlayerFail, GameMsgType.MSG_S2C_FindPlayerResult });
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_FindInputErr"));
                m_FindPlayerText.text = string.Empty;
            }
        }
        else
        {
            msg.m_nFindFriendTypeIndex = (byte)FriendData.m_searchCurrentType;
            msg.m_strFindRoleName = m_FindPlayerText.text;

            // Name search also sends the four filter indexes that SetSearchItem stored in
            // FriendData, indexed by FindFriendNameType.
            msg.m_nFindLevelIndex = FriendData.m_searchCurrentItems[(byte)FindFriendNameType.Level];
            msg.m_nFindSexIndex = FriendData.m_searchCurrentItems[(byte)FindFriendNameType.Sex];
            msg.m_nFindAgeIndex = FriendData.m_searchCurrentItems[(byte)FindFriendNameType.Age];
            msg.m_nFindConstellationIndex = FriendData.m_searchCurrentItems[(byte)FindFriendNameType.Constellation];
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(new[] { GameMsgType.MSG_S2C_FindPlayerFail, GameMsgType.MSG_S2C_FindPlayerResult });
        }
    }

    public void SetSearchItem(FindFriendNameType nameType, byte index)
    {
        // Stores the chosen filter index in FriendData, where OnClickFindPlayer reads it when
        // sending a name search.
        FriendData.m_searchCurrentItems[(byte)nameType] = index;
    }

    public void SetSearchType(FindFriendType type)
    {
        // Switching search type clears the box, so text typed for one mode is not sent in the
        // other. Choosing the current type again changes nothing.
        if (FriendData.m_searchCurrentType != type)
        {
            m_FindPlayerText.text = string.Empty;
            FriendData.m_searchCurrentType = type;
            m_1_4chooseItems.SetActive(type == FindFriendType.Name);
        }
    }

    private void InitNearbyPlayerList()
    {
        // Does nothing unless the nearby tab is current, so filter toggles and late replies do not
        // touch the grid on other tabs.
        if (m_curFriendType == FriendType.NearPlayerList)
        {
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<NearbyPlayerUI_Item>(nearbyPlayerPrefab, recordNearPlayerGrid);
            }

            // The cache is reset before any item is occupied, so the grid is rebuilt from the
            // filtered list alone.
            m_ItemCache.ResetCache();

            if (nearbyPlayerPrefab != null)
            {
                List<NearbyPlayer> tempNearbyPlayerList = GetNearbyPlayerList();
                if (tempNearbyPlayerList != null)
                {
                    for (int i = 0; i < tempNearbyPlayerList.Count; i++)
                    {
                        NearbyPlayer info = tempNearbyPlayerList[i];
                        if (info == null)
                        {
                            Debug.LogError("FriendUI_Ctrl FriendItem friendInfo can not be null.");
                            continue;
                        }

                        NearbyPlayerUI_Item item = m_ItemCache.OccupyItem();
                        if (item != null)
                        {
                            item.Init(info, friendUI_OptionList, FriendType.NearPlayerList);
                        }
                    }
                    // Scrolls the panel back to its start after the rebuild.
                    m_NearPlayerListDragPanel.ResetPosition();
                }
            }
            else
            {
                Debug.LogError("FriendUI_Ctrl nearbyPlayer can not be null.");
            }
        }
    }

    private List<NearbyPlayer> GetNearbyPlayerList()
    {
        // Works on a copy. The loop reads the FriendData list and removes from the copy, so the
        // shared list is never changed. A player is dropped when any hidden category applies. For
        // example, with men hidden, a male stranger is removed even though strangers are shown.
        // Null entries stay in the copy and are skipped later by InitNearbyPlayerList.
        List<NearbyPlayer> tempNearbyPlayerList = new List<NearbyPlayer>(FriendData.m_nearbyPlayerList);
        var nearbyPlayerList = FriendData.m_nearbyPlayerList;
        int num = nearbyPlayerList.Count;
        for (int i = 0; i < num; ++i)
        {
            NearbyPlayer nearbyPlayer = nearbyPlayerList[i];
            if (nearbyPlayer != null)
            {
                if ((!showFriendBG.gameObject.activeSelf && !nearbyPlayer.isStranger) ||
                     (!showStrangerBG.gameObject.activeSelf && nearbyPlayer.isStranger) ||
                     (!showMenBG.gameObject.activeSelf && nearbyPlayer.m_nSex == (int)Sex.Male) ||
                     (!showWomenBG.gameObject.activeSelf && nearbyPlayer.m_nSex == (int)Sex.Female))
                {
                    tempNearbyPlayerList.Remove(nearbyPlayer);
                }
            }
        }

        return tempNearbyPlayerList;
    }

    private void OnNearPlayerClickEvent(bool isChecked)
    {
        // The nearby panel follows the checkbox; the rest runs only on check.
        m_NearbyPlayers.SetActive(isChecked);

        if (isChecked)
        {
            friendUI_OptionList.HideObject();

            m_curFriendType = FriendType.NearPlayerList;

            // Nothing more happens if PlayerSetting has no LBS entry. A zero value shows the
            // disabled tip instead of loading.
            if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)SomeSysSettingType.LBS))
            {
                if (PlayerSetting.m_SomePlayerSetting[(byte)SomeSysSettingType.LBS] != 0)
                {
                    // The first check within a cooldown window sends a request, starts the
                    // four-second timer and returns; OnGetNearbyPlayers builds the list when the
                    // reply arrives. Checks during the cooldown rebuild from the last received
                    // data instead.
                    if (isCoolDown)
                    {
                        isCoolDown = false;
                        StartCoroutine(CoolDown(4f));

                        GameMsg_C2S_GetNearbyPlayers msg = new GameMsg_C2S_GetNearbyPlayers();
                        msg.m_LBSGetInfoType = (byte)NearbyPlayerInfoType.GetList;
                        NetworkMgr.SendMsg(msg);

                        MsgWaitMgr.StartWaiting(new[]
                                        {
                                            GameMsgType.MSG_S2C_NearbyPlayers
                                        });
                        return;
                    }

                    InitNearbyPlayerList();
                }
                else
                {
                    string strTips = SystemTips.GetTipsContent("LBS_Disabled");
                    TipsBoxMgr.ShowOKTipsBox(strTips);
                }
            }
        }
    }

    private IEnumerator CoolDown(float time)
    {
        yield return new WaitForSeconds(time);
        isCoolDown = true;
    }

    #region 附近玩家

    private void InitNearbyPlayerCheckBox()
    {
        // Both members of a pair being off would hide everyone, so each pair is turned back on
        // together. This matches the rule kept by the toggle handlers below.
        if (!PlayerSetting.ShowFriends && !PlayerSetting.ShowStrangers)
        {
            PlayerSetting.ShowFriends = true;
            PlayerSetting.ShowStrangers = true;
        }

        if (!PlayerSetting.ShowMen && !PlayerSetting.ShowWomen)
        {
            PlayerSetting.ShowMen = true;
            PlayerSetting.ShowWomen = true;
        }

        showFriendBG.gameObject.SetActive(PlayerSetting.ShowFriends);
        showStrangerBG.gameObject.SetActive(PlayerSetting.ShowStrangers);

        showMenBG.gameObject.SetActive(PlayerSetting.ShowMen);
        showWomenBG.gameObject.SetActive(PlayerSetting.ShowWomen);
    }

    private void OnGetNearbyPlayers(GameMsgBase pMsg)
    {
        GameMsg_S2C_NearbyPlayers msg = pMsg as GameMsg_S2C_NearbyPlayers;
        if (msg != null)
        {
            // Only GetList replies rebuild the grid; other info types are ignored here.
            if (msg.m_LBSGetInfoType == (byte)NearbyPlayerInfoType.GetList)
            {
                InitNearbyPlayerList();
            }
        }
    }

    private void OnShowFriends()
    {
        // Friends can be toggled only while strangers are shown, so the two are never hidden
        // together. The same pairing guards strangers, and men with women.
        if (!showStrangerBG.gameObject.activeSelf) return;

        bool newVal = !showFriendBG.gameObject.activeSelf;
        // The new state is saved to PlayerSetting and shown on the sprite, which
        // GetNearbyPlayerList reads during the rebuild below.
        PlayerSetting.ShowFriends = newVal;
        showFriendBG.gameObject.SetActive(newVal);

        InitNearbyPlayerList();
    }

    private void OnShowStrangers()
    {
        if (!showFriendBG.gameObject.activeSelf) return;

        bool newVal = !showStrangerBG.gameObject.activeSelf;
        PlayerSetting.ShowStrangers = newVal;
        showStrangerBG.gameObject.SetActive(newVal);

        InitNearbyPlayerList();
    }

    private void OnShowWomen()
    {
        if (!showMenBG.gameObject.activeSelf) return;

        bool newVal = !showWomenBG.gameObject.activeSelf;
        PlayerSetting.ShowWomen = newVal;
        showWomenBG.gameObject.SetActive(newVal);

        InitNearbyPlayerList();
    }

    private void OnShowMen()
    {
        if (!showWomenBG.gameObject.activeSelf) return;

        bool newVal = !showMenBG.gameObject.activeSelf;
        PlayerSetting.ShowMen = newVal;
        showMenBG.gameObject.SetActive(newVal);

        InitNearbyPlayerList();
    }

    #endregion

    #region 解锁密码
    /// <summary>
    /// Sets the popup's title, explanation and hint texts from tips keys, with plain (non-password)
    /// input, and starts it hidden. This does nothing if the popup is missing.
    /// </summary>
    private void InitPasswordInput()
    {
        if (m_InputCtrl != null)
        {
            m_InputCtrl.Title = SystemTips.GetTipsContent("Fri_PasswordTitle");
            m_InputCtrl.Explain = SystemTips.GetTipsContent("All_Password");
            m_InputCtrl.Hint = SystemTips.GetTipsContent("Fri_PasswordHint");
            m_InputCtrl.IsPassword = false;
            m_InputCtrl.IsShow = false;
        }
    }

    /// <summary>
    /// Callback from the popup; data is the follow role id given to ShowInput in
    /// OnFriendFollowRequirePwd.
    /// </summary>
    private void OnInputPwd(string strPwd, object data)
    {
        // An empty entry shows a tip and leaves the popup open for another try.
        if (string.IsNullOrEmpty(strPwd))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_Follow_Empty_Pwd"));
            return;
        }

        if (m_InputCtrl != null)
        {
            m_InputCtrl.IsShow = false;
        }

        // Hides the popup and sends the password with the role id through FriendData.
        FriendData.SendFriendFollowEnterRoomMsg(strPwd, (uint)data);
    }
    #endregion
}
