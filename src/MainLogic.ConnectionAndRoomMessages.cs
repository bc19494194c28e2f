/*
 * Handles server messages and local events for connecting, disconnecting, logging out, creating a
 * role, refreshing the main player's currencies, and running a dance room from creation to
 * results. Each handler casts the incoming GameMsgBase to its concrete message type and does
 * nothing if the cast fails. It then writes into shared static state such as RoomData,
 * CommonLogicData.MainPlayer's attributes and ThirdData, or shows a dialog. Several flows are
 * split across callbacks. A successful connect sends the login, and a disconnect cleans up and
 * then defers ReconnectLogin. A server logout sets s_bSwitchPlayer so that the later disconnect
 * skips its dialog. Role creation clears old data, applies the new data and fires the initial data
 * requests.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Network.MonthCard;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.Guide;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Network.Visitor;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.SwitchLine;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Visitor;

public partial class MainLogic : NetMonoBehaviour {

    #region 需手动改回的代码
    /// <summary>
    /// Public entry for the Esc key; it sends the logout message first, and the exit dialog appears
    /// only in that message's callback.
    /// </summary>
    public static void OnPressEsc()
    {
        PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
    }

    /// <summary>
    /// Runs as the callback of the logout message and asks the player to confirm; only a yes answer
    /// reaches OnEscYes, and a no answer leaves the game running.
    /// </summary>
    static void LoginoutCallback()
    {
        string content = SystemTips.GetTipsContent("All_EscPressed");
        GameExitControl.ShowYesNoBox(content, OnEscYes, null);
    }

    static void OnEscYes()
    {
        // UCWeb, I4399 and SY37 send the logout message again with the same callback and then fall
        // through to Application.Quit; YYGAME does nothing extra and also falls through to quit.
        if (PCommonLogic.PlatformID == Platform_Type.UCWeb)
        {
            PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
        }
        else if (PCommonLogic.PlatformID == Platform_Type.I4399)
        {
            PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
        }
        else if (PCommonLogic.PlatformID == Platform_Type.ALIBABA)
        {
            // ALIBABA sends the logout, then calls "existGame" on the current Android activity
            // obtained through UnityPlayer, and returns, so Application.Quit is not reached on
            // this branch.
            PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
            // The using blocks dispose both JNI wrappers right after the call.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("existGame");
                }
            }
            return;
        }
        else if (PCommonLogic.PlatformID == Platform_Type.YYGAME)
        {
        }
        else if (PCommonLogic.PlatformID == Platform_Type.SY37)
        {
            //sy37手机登录版只能结束游戏 
            PCommonLogic.SendLoginOutMessage(new PCallback(LoginoutCallback));
        }
       
        // Reached on every platform except ALIBABA.
        Application.Quit();
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    private void OnDisconnect(GameMsgBase msg)
    {
        // Music, guide, guide arrow, the waiting indicator and the dynamic font cache are torn
        // down before deciding how to report the disconnect.
        MediaPlayerMgr.StopMusic();
        ProcGuideControl.HideGuide();
        DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        MsgWaitMgr.StopWaiting();
        UIFont.ClearDynamicFontImmediate();

        // A disconnect that arrives while the application is paused clears the pause flag and goes
        // straight to cleanup with no dialog. The same silent path is taken while s_bSwitchPlayer
        // is set, which MessageLogoutListener sets before it sends a logout.
        if (CommonLogicData.ApplicationPause)
        {
            CommonLogicData.ApplicationPause = false;
            OnDisconnOK();
        }
        else if (ThirdPlatformFlag.s_bSwitchPlayer)
        {
            OnDisconnOK();
        }
        else
        {
            // In every other case the player sees a one-button box, and cleanup runs only when it
            // is confirmed.
            string content = SystemTips.GetTipsContent("All_Disconnect");
            GameExitControl.ShowYesBox(content, OnDisconnOK);
        }
    }

    private void OnConnected(GameMsgBase msg)
    {
        // A message of any other type is ignored.
        GAMEMSG_SYSTEM_connect pPackage = msg as GAMEMSG_SYSTEM_connect;
        if (pPackage != null)
        {
            // On failure only a notice with no callback is shown, so no retry or login starts from
            // here.
            if (!pPackage.m_bSucceed)
            {
                string content = SystemTips.GetTipsContent("All_ConnectFail");

                GameExitControl.ShowYesBox(content, null);
            }
            else
            {
                //连接服务器成功后，进行登录
                NetworkMgr.SendLoginMessage();
            }
        }
    }

    /// <summary>
    /// Cleanup shared by every disconnect path: UI, quest static data, extra and main player data
    /// and the chat admin cache are dropped, and a running novice teaching in the current scene is
    /// stopped.
    /// </summary>
    private void OnDisconnOK()
    {
        //目前注销游戏已经和切换账号一样了
        UIMgr.DestoryAllUI();
        QuestData.ClearQuestStaticBinData();

        //角色被销毁
        DestroyExtraData();
        DestroyMainPlayerData();
        ChatData.ClearAdminCache();
        if (CSceneBehaviour.Current != null)
        {
            NoviceTeachScene tmpTeachScene = CSceneBehaviour.Current.GetComponent<NoviceTeachScene>();
            if (tmpTeachScene != null)
            {
                tmpTeachScene.StopNoviceTeach();
            }
        }
        // ReconnectLogin is not called directly; it is deferred until the switching wait ends.
        SwitchingControl.AttachWaitEnd(ReconnectLogin);
    }

    /// <summary>
    /// 30102 服务器通知的切换账户
    /// </summary>
    private void OnMessageLogout(string rt)
    {
        // The string argument is not used; the logout request goes out only once the switching
        // wait ends.
        SwitchingControl.AttachWaitEnd(MessageLogoutListener);
    }

    private void MessageLogoutListener()
    {
        // The flag is set before sending, so a disconnect that follows the logout skips the
        // confirmation box in OnDisconnect.
        ThirdPlatformFlag.s_bSwitchPlayer = true;
        GameMsg_C2S_PlayerLogout pMsg = new GameMsg_C2S_PlayerLogout();
        NetworkMgr.SendMsg(pMsg);
    }

    /// <summary>
    /// 创建角色成功
    /// </summary>
    private void OnCreateRole(GameMsgBase msg)
    {
        // Old UI, player data and the font cache are cleared before the server data is applied, so
        // the new role is built on empty state.
        Debug.Log("CreateRoleSuc step 1: receive server message.");
        UIMgr.DestoryAllUI();
        DestroyExtraData();
        DestroyMainPlayerData();
        UIFont.ClearDynamicFontImmediate();
        GameMsg_S2C_CreateRoleSuc pMsg = msg as GameMsg_S2C_CreateRoleSuc;
        if (pMsg != null)
        {
            //服务器同步一次数据，保证彻底同步
            _SyncExtraData(pMsg);
            //进入游戏世界 都在一个函数里
            string[] tmp = pMsg.m_strPayment.Split('_');
            // m_strPayment is split on '_' and only the first two parts are used. "1001_7" gives
            // account "1001" and server "7", and "1_2_3" gives "1" and "2". A string with no '_'
            // leaves the previous values unchanged.
            if (tmp.Length >= 2)
            {
                ThirdData.m_AccountId = tmp[0];
                ThirdData.m_ServerId = tmp[1];
            }

            // Stores ThirdData.m_LastServerId, not the server id parsed just above.
            SaveLastServer(ThirdData.m_LastServerId);
            
            // Entering the world runs as a coroutine on the shared MainCoroutine, so this method
            // returns before it has finished.
            MainCoroutine.mainCoroutine.StartCoroutine(_EnterTheWorld(pMsg));
        }
        // The initial requests and the new-item file load run even when the cast above failed.
        SendInitDataMsg();
        // The file name is built from m_AccountId, so this load must come after the payment string
        // has been parsed.
        ItemBagData.mItemBagNewItem.Load(CommonValue.ConfDir
            + "NewItem_" + ThirdData.m_AccountId);
       
    }

    private void SendInitDataMsg()
    {
        // A sign-info request with user type 50 is sent when the current user type is 50 or when a
        // visitor reward is waiting to be shown.
        if (ThirdData.CurUserType == 50 || VisitorRewardData.NeedShowReward)
        {
            GameMsg_C2S_GuestSignInfo visitorSignMsg = new GameMsg_C2S_GuestSignInfo { m_UserType = 50 };
            NetworkMgr.SendMsg(visitorSignMsg);
        }
        // The remaining requests are sent one after another without waiting for replies; each
        // reply is handled by its own message handler.
        GameMsg_C2S_GetCheckInfo pSignInfoMsg = new GameMsg_C2S_GetCheckInfo();
		NetworkMgr.SendMsg(pSignInfoMsg);
        //存档之后的初始化数据都应当在这里，发请求活动的消息，问服务端有没有可用的活动
        GameMsg_C2S_GetAllActivitiesInfo pActMsg = new GameMsg_C2S_GetAllActivitiesInfo();
        NetworkMgr.SendMsg(pActMsg);

        //发送获取新手任务的消息
        GameMsg_C2S_SendFresherQuest pGetMsg = new GameMsg_C2S_SendFresherQuest();
        NetworkMgr.SendMsg(pGetMsg);

        //发送获取月卡信息
        GameMsg_C2S_RequestMonthCard pMonthCardMsg = new GameMsg_C2S_RequestMonthCard();
        NetworkMgr.SendMsg(pMonthCardMsg);

        //发送获取兑换码信息
        GameMsg_C2S_GetCDKeyInfo pCDKeyMsg = new GameMsg_C2S_GetCDKeyInfo();
        NetworkMgr.SendMsg(pCDKeyMsg);

        //发送绑定邀请码的信息
        GameMsg_C2S_GetBindActivationInfo pBindCodeMsg = new GameMsg_C2S_GetBindActivationInfo();
        NetworkMgr.SendMsg(pBindCodeMsg);

        //发送限时充值活动的消息
        GameMsg_C2S_GetLongActingRechargeInfo pLongActingRechargeMsg = new GameMsg_C2S_GetLongActingRechargeInfo();
        NetworkMgr.SendMsg(pLongActingRechargeMsg);

        //发送体验卡恢复消息
        GameMsg_C2S_ExperienceCardInfo pExpCardMsg = new GameMsg_C2S_ExperienceCardInfo();
        NetworkMgr.SendMsg(pExpCardMsg);

        // Also requests the group dance chat history as part of the same initial batch.
        GameMsg_C2S_GroupDanceChatHistory pMsgGroupChat = new GameMsg_C2S_GroupDanceChatHistory();
        NetworkMgr.SendMsg(pMsgGroupChat);     

        // The tourist reward request depends only on the user type, not on NeedShowReward.
        if (ThirdData.CurUserType == 50)
        {
            GameMsg_C2S_TouristRewardInfo pTouristRewardMsg = new GameMsg_C2S_TouristRewardInfo();
            NetworkMgr.SendMsg(pTouristRewardMsg);
        }
    }

    /// <summary>
    /// Writes into PlayerSetting, so the value is kept for the next login.
    /// </summary>
    private void SaveLastServer(int serverId)
    {
        //存储上次登录ID
        PlayerSetting.LastServerID = serverId;
    }

    /// <summary>
    /// 请求创建角色
    /// </summary>
    private void OnRequireRole(GameMsgBase bMsg)
    {
        // Hides the loading screen. IsInCreatRole is set even if the cast fails, while the loading
        // ad is stored only for a valid message.
        LoadingMgr.ShowLoading(false);
        GameMsg_S2C_RequireCreateRole pMsg = bMsg as GameMsg_S2C_RequireCreateRole;
        VisitorRewardData.IsInCreatRole = true;
        if (pMsg != null)
        {
            SystemManager.SysMgr.m_LoadingAD = pMsg.m_LoadingAD;
        }
    }

    /// <summary>
    /// 被求婚
    /// </summary>
    private void OnBeAskedFor(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallBeAskedFor pMsg = msg as GameMsg_S2C_MallMallBeAskedFor;
        if (pMsg != null)
        {
            // Requests from a role on the local blacklist are dropped without any notice.
            bool bIsInBlackList = FriendData.IsInBlackList(pMsg.nAskForRoleID);
            if (bIsInBlackList)
            {
                return;
            }
                    
            // Otherwise the request is queued in the message box with the requester's name as its
            // text.
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_askforby, pMsg, pMsg.strAskForRoleName);
        }
    }

    private void OnRefreshPt(GameMsgBase msg)
    {
        // The refresh handlers share one pattern: cast, find the main player, write one attribute.
        // A missing main player logs an error, while a missing attribute object is skipped
        // silently here.
        if (msg == null)
        {
            return;
        }
        GameMsg_S2C_RefreshPt pPackage = msg as GameMsg_S2C_RefreshPt;
        if (pPackage != null)
        {
            PlayerBase me = CommonLogicData.MainPlayer;
            if (me != null)
            {
                PlayerAttr attribute = me.RoleAttr;
                if (attribute != null)
                {
                    // Pt and PtTotal are updated together from the same message.
                    attribute.Pt = pPackage.nPt;
                    attribute.PtTotal = pPackage.m_nMCoinCount;
                }
            }
            else
            {
                Debug.LogError("MainLogic OnRefreshPt, NewPlayer can not be null.");
            }
        }
    }

    /// <summary>
    /// 更新米币绑定
    /// </summary>
    /// <param name="bMsg"></param>
    private void OnRefreshPtBind(GameMsgBase bMsg)
    {
        GameMsg_S2C_RefreshPtBind pMsg = bMsg as GameMsg_S2C_RefreshPtBind;
        if (pMsg != null)
        {
            PlayerBase me = CommonLogicData.MainPlayer;
            if (me != null)
            {
                PlayerAttr attribute = me.RoleAttr;
                if (attribute != null)
                {
                    // Unlike the other refresh handlers, this one also logs an error when the
                    // attribute object is missing.
                    attribute.PtBind = pMsg.nPtBind;
                }
                else
                {
                    Debug.LogError("Refresh bind MB failed. PlayerAttr can not be null.");
                }
            }
            else
            {
                Debug.LogError("MainLogic OnRefreshPtBind, PlayerBase can not be null.");
            }
        }
    }

    private void OnRefreshMoney(GameMsgBase msg)
    {
        if (msg == null)
        {
            return;
        }
        GameMsg_S2C_RefreshMoney pPackage = msg as GameMsg_S2C_RefreshMoney;
        if (pPackage != null)
        {
            PlayerBase me = CommonLogicData.MainPlayer;
            if (me != null)
            {
                PlayerAttr attribute = me.RoleAttr;
                if (attribute != null)
                {
                    // Only Money is replaced; other currency fields are left as they are.
                    attribute.Money = pPackage.nMoney;
                }
            }
            else
            {
                Debug.LogError("MainLogic OnRefreshMoney, PlayerBase can not be null.");
            }
        }
    }

    private void OnRefreshChange(GameMsgBase msg)
    {
        if (msg == null)
        {
            return;
        }
        GameMsg_S2C_RefreshChange pPackage = msg as GameMsg_S2C_RefreshChange;
        if (pPackage != null)
        {
            PlayerBase me = CommonLogicData.MainPlayer;
            if (me != null)
            {
                PlayerAttr attribute = me.RoleAttr;
                if (attribute != null)
                {
                    // Only ChangeValue is replaced from the message.
                    attribute.ChangeValue = pPackage.nChange;
                }
            }
            else
            {
                Debug.LogError("MainLogic OnRefreshChange, NewPlayer can not be null.");
            }
        }
    }

    private void OnCreateRoom(GameMsgBase msg)
    {
        GameMsg_S2C_CreateRoomSuc pPackage = msg as GameMsg_S2C_CreateRoomSuc;
        if (pPackage != null)
        {
            // Runs FriendFollowQuitCheck before the scene switch into the newly created room.
            FriendFollowQuitCheck();
            // The scene switch is requested through SceneSwitchMgr with the Normal room type and
            // the room info from the server.
            SceneSwitchMgr.TrySwitch(new RoomSceneSwitch(CreateRoomType.Normal, pPackage.m_RoomInfo));
        }
    }

    private void OnAutoMatch(GameMsgBase msg)
    {
        GameMsg_S2C_PrepareMatch pPackage = msg as GameMsg_S2C_PrepareMatch;
        if (pPackage != null)
        {
            // Room info is stored into RoomData before PrepareRoom. Unlike OnPrepareRoom, this
            // call passes true and a countdown of 0.
            RoomData.Serialize(pPackage.m_RoomInfo);
            RoomData.PrepareRoom(true, pPackage.m_nPlayScene, pPackage.m_nPlayMusic,
                (SongMode)pPackage.m_nPlayMode, (SongLevel)pPackage.m_nPlayLevel,
                pPackage.m_strCheckKey, pPackage.m_szStage, 0);
            
            // The lobby-to-match transition runs as a coroutine and takes the stage bytes from the
            // message.
            MainCoroutine.mainCoroutine.StartCoroutine(LobbyUI_Ctrl.lobbycontrol.LobbyToMatch(pPackage.m_szStage));
        }
    }

    private void OnQuitRoom(GameMsgBase msg)
    {
        GameMsg_S2C_QuitRoomSuc pPackage = msg as GameMsg_S2C_QuitRoomSuc;
        if (pPackage != null)
        {

            // Leaving the room goes through a scene switch with QuitFromRoom as the action and the
            // server's quit info.
            SceneSwitchMgr.TrySwitch(QuitFromRoom, pPackage.m_QuitInfo);
        }

        // The VIP enter-room effect is unloaded even when the cast failed.
        PlayerBase playerbase = CommonLogicData.MainPlayer;
        if (playerbase != null)
        {
            playerbase.UnloadVIPEnterRoomEffect();
        }
        else
        {
            Debug.LogError("MainLogic OnQuitRoom, PlayerBase can not be null.");
        }
    }

    public void OnPlayerDownLoadProgress(GameMsgBase msg)
    {
        GameMsg_S2C_PlayerDownloading pPackage = msg as GameMsg_S2C_PlayerDownloading;
        if (pPackage != null)
        {
            // Records this role's download progress before checking whether the whole room has
            // finished.
            RoomData.SetPlayerDownLoadProgress(pPackage.m_nRoleID, pPackage.m_nProgress);
            // The transition to the match starts only when every download is finished and the room
            // is not already marked as in a match.
            if (RoomData.CheckIsAllDownLoadFinish() && !RoomData.HasInMatch)
            {
                //灯会多轮协议统一特殊处理
                if (RoomData.RoomType == CreateRoomType.Lantern && RoomData.IsTenTimes)
                {
                    // For Lantern ten-times rooms the free count is used first. With 1 free and 3
                    // paid, one start leaves 0 and 3, and the next leaves 0 and 2. With both at 0
                    // nothing changes.
                    if (LanternData.m_nFreeTenTimeCount > 0)
                        LanternData.m_nFreeTenTimeCount--;
                    else if (LanternData.m_nTenTimeCount > 0)
                        LanternData.m_nTenTimeCount--;
                }
                LoadingMgr.RequestProgressMsg(5);

                // The room-to-match coroutine is started with the stage bytes stored in RoomData.
                MainCoroutine.mainCoroutine.StartCoroutine(RoomToMatch(RoomData.byteStage));
            }
        }
    }

    private void OnPrepareRoom(GameMsgBase msg)
    {
        GameMsg_S2C_PrepareRoom pPackage = msg as GameMsg_S2C_PrepareRoom;
        if (pPackage != null)
        {
            // Passes false and the server's countdown time, unlike the auto-match path, then
            // starts the prepare-to-match coroutine.
            RoomData.PrepareRoom(false, pPackage.m_nScene, pPackage.m_nMusic,
            (SongMode)pPackage.m_nMode, (SongLevel)pPackage.m_nLevel,
            pPackage.m_strCheckKey, pPackage.m_szStage, pPackage.m_CountDownTime);
            MainCoroutine.mainCoroutine.StartCoroutine(PrepareRoomToMatch());
        }
    }

    private void OnStartRoom(GameMsgBase msg)
    {
        // The message content is not read; dancers are marked as started and the room start logic
        // runs.
        RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.Start);
        RoomData.RoomStart();
    }

    private void OnEndRoom(GameMsgBase msg)
    {
        GameMsg_S2C_EndRoomSuc pPackage = msg as GameMsg_S2C_EndRoomSuc;
        if (pPackage != null)
        {
            // Dancer state, per-dancer results, team marks and heart-beat marks are all stored
            // before RoomEnd runs.
            RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.End);
            RoomData.SyncMark(RoleRoomType.Dancer, pPackage.m_szDancerPlace,
                pPackage.m_szDancerGrade, pPackage.m_szDancerMark, pPackage.m_szDancerExp,
                pPackage.m_szDancerPerfect, pPackage.m_szDancerCool, pPackage.m_szDancerGood,
                pPackage.m_szDancerBad, pPackage.m_szDancerMiss, pPackage.m_szDancerSpecial);
            RoomData.SyncTeamMark(pPackage.m_szDanceTeamMark);
            RoomData.SyncHeartBeatMark(pPackage.m_HeartBeatMarkInfo);
            RoomData.RoomEnd();
        }
    }

    private void OnEnterPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_EnterPlayer pPackage = msg as GameMsg_S2C_EnterPlayer;
        if (pPackage != null)
        {
            // The new player's info is passed to RoomData unchanged.
            RoomData.EnterPlayer(pPackage.m_PlayerInfo);
        }
    }

    private void OnQuitPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_QuitPlayer pPackage = msg as GameMsg_S2C_QuitPlayer;
        if (pPackage != null)
        {
            // Removes the leaving player. The host is reassigned only when the message carries a
            // host type other than 0.
            RoomData.QuitPlayer((RoleRoomType)pPackage.m_nRoleRoomType,
                pPackage.m_nRoleRoomPos);
            if (pPackage.m_nHostRoomType != 0)
            {
                RoomData.ReassignHost((RoleRoomType)pPackage.m_nHostRoomType, pPackage.m_nHostRoomPos,
                (RoleRoomState)pPackage.m_nHostRoomState, pPackage.m_strRoomPwd);
            }
            // Passing an empty downloading message re-runs the all-downloaded check, so a player
            // leaving can let the remaining players move on to the match.
            if (!RoomData.HasInMatch)
            {
                GameMsg_S2C_PlayerDownloading simulateMsg = new GameMsg_S2C_PlayerDownloading();
                OnPlayerDownLoadProgress(simulateMsg);
            }
        }
    }
    private void OnQuitMany(GameMsgBase msg)
    {
        GameMsg_S2C_QuitMany pPackage = msg as GameMsg_S2C_QuitMany;
        if (pPackage != null)
        {
            // Every listed position is removed under the same role room type; an empty list
            // removes nobody.
            for (int i = 0; i < pPackage.m_lstRoleRoomPos.Count; i++)
            {
                RoomData.QuitPlayer((RoleRoomType)pPackage.m_nRoleRoomType,
                    pPackage.m_lstRoleRoomPos[i]);                
            }
            if (pPackage.m_nHostRoomType != 0)
            {
                RoomData.ReassignHost((RoleRoomType)pPackage.m_nHostRoomType, pPackage.m_nHostRoomPos,
                (RoleRoomState)pPackage.m_nHostRoomState, pPackage.m_strRoomPwd);
            }
            if (!RoomData.HasInMatch)
            {
                GameMsg_S2C_PlayerDownloading simulateMsg = new GameMsg_S2C_PlayerDownloading();
                OnPlayerDownLoadProgress(simulateMsg);
            }
        }
    }

    private void OnChangeRoomInfo(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomInfoSuc pPackage = msg as GameMsg_S2C_ChangeRoomInfoSuc;
        if (pPackage != null)
        {
            // Room name, password and the has-password flag are replaced together.
            RoomData.ChangeInfo(pPackage.m_strRoomName, pPackage.m_strRoomPwd,
                pPackage.m_bHasPwd);
        }
    }

    private void OnChangeMusicInfo(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMusicInfoSuc pPackage = msg as GameMsg_S2C_ChangeMusicInfoSuc;
        if (pPackage != null)
        {
            // Scene, music, mode and level are cast from their raw values before being stored as
            // the chosen song.
            RoomData.ChangeChoosedMusic(pPackage.m_nScene, pPackage.m_nMusic,
                (SongMode)pPackage.m_nMode, (SongLevel)pPackage.m_nLevel);
        }
    }

    private void OnChangeRoleType(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomTypeSuc pPackage = msg as GameMsg_S2C_ChangeRoleRoomTypeSuc;
        if (pPackage != null)
        {
            // Moves one role from its source type and position to its destination, with the new
            // state and team colour.
            RoomData.ChangeType(
                (RoleRoomType)pPackage.m_nSrcRoleRoomType, pPackage.m_nSrcRoleRoomPos,
                (RoleRoomType)pPackage.m_nDesRoleRoomType, pPackage.m_nDesRoleRoomPos,
                (RoleRoomState)pPackage.m_nRoleRoomState, (RoomTeamColor)pPackage.m_nRoleTeamColor);
        }
    }

    private void OnChangeRoleState(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoleRoomStateSuc pPackage = msg as GameMsg_S2C_ChangeRoleRoomStateSuc;
        if (pPackage != null)
        {
            // Updates the state of the role at the given type and position.
            RoomData.ChangeState((RoleRoomType)pPackage.m_nRoleRoomType,
                pPackage.m_nRoleRoomPos, (RoleRoomState)pPackage.m_nRoleRoomState);
        }
    }

    private void OnChangeRoomPosState(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeRoomPosStateSuc pPackage = msg as GameMsg_S2C_ChangeRoomPosStateSuc;
        if (pPackage != null)
        {
            // Updates the state of a room slot rather than of a role.
            RoomData.ChangeRoomPosState((RoleRoomType)pPackage.m_nRoleRoomType,
                pPackage.m_nRoleRoomPos, (RoomPosState)pPackage.m_nRoomPosState);
        }
    }

    private void OnSetHostSuc(GameMsgBase msg)
    {
        GameMsg_S2C_PromoteRoomOwnerSuc pPackage = msg as GameMsg_S2C_PromoteRoomOwnerSuc;
        // Both the new and old host types must be non-zero. The new host is assigned before the
        // old host is dismissed.
        if (pPackage != null && pPackage.m_nNewHostType != 0 && pPackage.m_nOldHostType != 0)
        {
            RoomData.ReassignHost((RoleRoomType)pPackage.m_nNewHostType,
                pPackage.m_nNewHostPos, (RoleRoomState)pPackage.m_nNewHostState, pPackage.m_strRoomPwd);
            RoomData.DismissOldHost((RoleRoomType)pPackage.m_nOldHostType,
                pPackage.m_nOldHostPos, (RoleRoomState)pPackage.m_nOldHostState);
        }
    }

    /// <summary>
    /// 响应服务端对切换选线的回复
    /// </summary>
    /// <param name="pMsgBase"></param>
    private void OnGetSwitchLineRes(GameMsgBase pMsgBase)
    {
        GameMsg_S2C_SwitchLineRes pMsg = pMsgBase as GameMsg_S2C_SwitchLineRes;

        // A successful result or a message of another type needs no handling here.
        if (pMsg != null && pMsg.m_Res != (byte)SwitchLineErrorType.SWITCH_SUCC)//不成功的处理
        {
            if (pMsg.m_Res == (byte)SwitchLineErrorType.NO_EXIST)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_NoExist"), null);
            }
            else if (pMsg.m_Res == (byte)SwitchLineErrorType.LIN_FULL)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_Full"), null);
            }
            else if (pMsg.m_Res == (byte)SwitchLineErrorType.PACK_ERO)
            {
                // On a package error, a New package type gets a yes/no box that shows PackageSize
                // and offers a download; any other package type only gets a notice.
                if (CommonValue.s_PackageType == Package_Type.New)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_NewToNormal",
                            new string[] { string.Empty, CommonValue.PackageSize }),
                     OnSwitchLineCallback, null);
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("UpdateResource_NormalToNew"), null);
                }
                
            }
            else
            {
                // Any error code not listed above shows a generic switch-line error.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_Error"), null);
            }
        }
    }

    private void OnSwitchLineCallback()
    {
        // The yes answer from the package-error box starts the package download.
        PAutoUpdateLogic.DownloadPackage();
    }

    private void OnSwitchRoomTeamModeSuc(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchRoomTeamModeSuc pPackage = msg as GameMsg_S2C_SwitchRoomTeamModeSuc;
        if (pPackage != null)
        {
            // The team type from the server is cast straight to the room dance mode.
            RoomData.SetDanceMode((RoomDanceMode)pPackage.m_TeamType);
        }
    }

    private void OnJoinRoomTeamSuc(GameMsgBase msg)
    {
        GameMsg_S2C_JoinRoomTeamSuc pPackage = msg as GameMsg_S2C_JoinRoomTeamSuc;
        if (pPackage != null)
        {
            // This message applies only to the local player, whose role id comes from RoomData.Me.
            RoomData.SetRoomPlayerTeamInfo(RoomData.Me.RoleID, (RoomTeamColor)pPackage.m_TeamType);
        }
    }

    /// <summary>
    /// 同步某个队员的队队染色信息
    /// </summary>
    private void OnUpdateRoleRoomTeamInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateRoleRoomTeamInfo pPackage = msg as GameMsg_S2C_UpdateRoleRoomTeamInfo;
        if (pPackage != null)
        {
            // Applies the colour to the role named in the message, which can be any room member.
            RoomData.SetRoomPlayerTeamInfo(pPackage.m_RoleTeamInfo.m_nRoleID, (RoomTeamColor)pPackage.m_RoleTeamInfo.m_eRoomTeamColor);
        }
    }

    /// <summary>
    /// 同步房间染色模式和队员染色信息
    /// </summary>
    private void OnUpdateWholeRoomTeamInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateWholeRoomTeamInfo pPackage = msg as GameMsg_S2C_UpdateWholeRoomTeamInfo;
        if (pPackage != null)
        {
            // The dance mode is set before the per-player team colours are replaced.
            RoomData.SetDanceMode((RoomDanceMode)pPackage.m_RoomDanceMode);
            RoomData.UpdateWholeRoomTeamInfo(pPackage.m_ListRoleRoomTeamInfo);
        }
    }
    #endregion
}
