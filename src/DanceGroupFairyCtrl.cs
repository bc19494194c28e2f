/*
 * Runs the dance group fairy window. On show it builds the two rule panels, hides every sub-panel
 * and sets up the scene's FairyOperation with the current and highest level. It then refreshes the
 * challenge count and reward markers, and starts the guide once the activity has begun. The server
 * message handlers registered in Start refresh the rank, stage, lobby, storage and challenge
 * displays, mostly from the static DanceGroupFairyData. Click handlers send requests through that
 * same data class. Room list replies are matched to the lobby unit stored in m_RequestRoomUnit,
 * and leaving clears the fairy data and switches to the world scene.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network.SystemSetting;

public class DanceGroupFairyCtrl : UIMenuWnd
{
    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_dancegroup_fairy;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The listener is added on enable and removed in OnDisable, so a guide-arrow broadcast
        // advances m_Guide only while this window is enabled.
        Messenger.AddListener("NewGuide_ShowGuideArrow", OnHideNewGuideDialog); 
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Messenger.RemoveListener("NewGuide_ShowGuideArrow", OnHideNewGuideDialog); 
    }

    //预加载rule面板
    void CreatePrefab()
    {
        // The rule panels are made at runtime and are null until the first show, which is why
        // every later use of them checks for null first.
        m_FairyRankRule              = m_PrefabRankRule.CreateItemPrefab<Glob_RuleCtrl>();
        m_FairyStorageRule           = m_PrefabStorageRule.CreateItemPrefab<Glob_RuleCtrl>();
    }

    public override void OnShowWnd(WndData wndData)
    {
        // CreatePrefab runs before _InitWnd so that HideOtherModule can find the freshly made rule
        // panels and hide them.
        CreatePrefab();
        _InitWnd();

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Clears the scene-level fairy data when the window hides; the full data clear only
        // happens in LeaveDanceGroupFairy.
        DanceGroupFairyData.ClearFairySceneData();

        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        // A refresh reruns the whole setup, so any open sub-panel is hidden again and the scene is
        // set up once more.
        _InitWnd();

        base.OnRefreshWnd();
    }

    void _InitWnd()
    {
        // Order matters: the panels are hidden first, the scene then gets its level callbacks, and
        // the main display and guide are drawn on top.
        HideOtherModule();

        InitScene();

        ShowFairyMain();
        // The guide is offered only while the activity state is Start; ShowFairyGuide also skips
        // it once the guide step reaches End.
        if (DanceGroupFairyData.m_FairyState == FairyState.Start)
        {
            ShowFairyGuide();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Unity calls Start once, before the first frame, after the component is enabled, so these
        // processors are registered a single time for this window.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_RANK, OnFairyRank);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO, OnFairyStorageCount);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_REWARD, OnFairyReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG, OnFairyRankRule);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO, OnFairyLevelInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFairyLandRoomListResult, OnGetFairyRoomListRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify, OnFairyChanllegeNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandCurrentChapterNotify, OnFairyCurLevelNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify, OnFairyCurScoreNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FairyLandResetZero, OnFairyLandResetZero);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes, OnFairyBugChallenge);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterRoomFail, OnEnterRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, OnGetBeKickOut);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, OnLeaveDanceGroup);
    }

    public void RequestLobby()
    {
        // Repeats the request for the last lobby unit; before any unit was given this passes null,
        // and the overload below only logs an error.
        RequestLobby(m_RequestRoomUnit);
    }

    public void RequestLobby(DanceGroupFairyLobbyUnit roomUnit)
    {
        if (roomUnit != null)
        {
            // The unit is kept so that OnGetFairyRoomListRes can hand it the reply and the refresh
            // button can ask for the same page again.
            m_RequestRoomUnit = roomUnit;
            DanceGroupFairyData.SendLobbyMsg(m_RequestRoomUnit.RoomPage, m_RequestRoomUnit.RoomCount);
        }
        else
        {
            Debug.LogError("DanceGroupFairyCtrl.RequestLobby roomUnit can not be null");
        }
    }

    public void FinishGuide(FairyGuideStep fairyGuideStep)
    {
        // Advances only when the finished step is the current one. For example, if the current
        // step is OpenLevel, clicking storage calls FinishGuide(OpenStorage) and nothing happens,
        // so steps cannot be skipped out of order.
        if (DanceGroupFairyData.m_CurGuideStep == fairyGuideStep)
        {
            if (fairyGuideStep == FairyGuideStep.OpenStorage)
            {
                // The storage step is treated as the last one: it broadcasts the closing NPC
                // dialog before moving the guide on.
                Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_4", SystemTips.GetTipsContent("FairyGuide_DialogEnd"));
            }
            m_Guide.GoToNextGuide();
        }
    }

    public void QueryWhetherNeedCharge()
    {
        string sContent = SystemTips.GetTipsContent("Goods_AskForCharge");
        string sTitle = SystemTips.GetTipsContent("All_Recharge");

        // AskForCharge is handed to the yes/no box as its callback.
        TipsBoxMgr.ShowYesNoTipsBox(sContent, sTitle, AskForCharge);
    }
    #region show
    void ShowFairyGuide()
    {
        if (DanceGroupFairyData.m_CurGuideStep != FairyGuideStep.End)
        {
            m_Guide.ShowGuide();
        }
    }

    void ShowFairyMain()
    {
        RefreshChallengeCount();
        ShowRewardTips(DanceGroupFairyData.m_HasLastReward);
    }

    void ShowRewardTips(bool isShow)
    {
        GameObject goTip = null;
        // Null entries in the serialized array are skipped, so unassigned slots do no harm.
        for (int i = 0; i < m_GoRewardTips.Length; i++)
        {
            goTip = m_GoRewardTips[i];
            if (goTip != null)
            {
                goTip.SetActive(isShow);
            }
        }
    }

    void ShowReturnCurLevel(bool isShow)
    {
        if (m_ReturnCurLevelTween != null)
        {
            // The collider follows the visibility at once, so a fading-out button cannot be
            // clicked while it is still partly visible.
            Collider collider = m_ReturnCurLevelTween.collider;
            if (collider != null)
            {
                collider.enabled = isShow;
            }
            // The fade starts from the current alpha, so reversing halfway through a fade
            // continues from where it is instead of jumping.
            m_ReturnCurLevelTween.from = m_ReturnCurLevelTween.alpha;
            m_ReturnCurLevelTween.to = isShow ? 1 : 0;
            m_ReturnCurLevelTween.Reset();
            m_ReturnCurLevelTween.Play(true);
        }
    }

    #endregion

    #region init
    void HideOtherModule()
    {
        // These six panels are used without a null check, so each must be assigned in the
        // inspector.
        m_FairyCurRank.gameObject.SetActive(false);
        m_FairyLastRank.gameObject.SetActive(false);
        m_FairyStage.gameObject.SetActive(false);
        m_FairyLobby.gameObject.SetActive(false);
        m_FairyStorage.gameObject.SetActive(false);
        m_FairyInput.gameObject.SetActive(false);

        if (m_FairyRankRule != null)
        {
            m_FairyRankRule.gameObject.SetActive(false);
        }
        if (m_FairyStorageRule != null)
        {
            m_FairyStorageRule.gameObject.SetActive(false);
        }
    }  

    void InitScene()
    {
        if (CSceneBehaviour.Current != null)
        {
            FairyOperation fairyScene = CSceneBehaviour.Current.gameObject.GetComponent<FairyOperation>();
            if (fairyScene != null)
            {
                // The level id is clamped to at least 1, so a current level of 0 shows as level 1.
                // The scene gets OnClickLevelItem for level taps and ShowReturnCurLevel to toggle
                // the return button.
                fairyScene.Init(Mathf.Max(1, DanceGroupFairyData.m_nCurLevelId), DanceGroupFairyData.m_nMaxLevel, OnClickLevelItem, ShowReturnCurLevel);
            }
            else
            {
                Debug.LogError("DanceGroupFairyCtrl.InitScene. scence can not be null");
            }
        }
        else
        {
            Debug.LogError("DanceGroupFairyCtrl.InitScene. CSceneBehaviour.Current can not be null");
        }
    }

    void OnHideNewGuideDialog()
    {
        m_Guide.GoToNextGuide();
    }

    void ShowRankRule(string rule)
    {
        if (m_FairyRankRule != null)
        {
            m_FairyRankRule.SetRule(rule);
            m_FairyRankRule.gameObject.SetActive(true);
        }
    }

    void RefreshScene()
    {
        if (CSceneBehaviour.Current != null)
        {
            FairyOperation fairyScene = CSceneBehaviour.Current.gameObject.GetComponent<FairyOperation>();
            if (fairyScene != null)
            {
                // Moves the existing scene to the new current level without passing the callbacks
                // again; it relies on InitScene having run first.
                fairyScene.Refresh(DanceGroupFairyData.m_nCurLevelId);
            }
            else
            {
                Debug.LogError("DanceGroupFairyCtrl.InitScene. scence can not be null");
            }
        }
        else
        {
            Debug.LogError("DanceGroupFairyCtrl.InitScene. CSceneBehaviour.Current can not be null");
        }
    }

    void RefreshChallengeCount()
    {
        string title = null;
        // The remaining and maximum counts are turned into strings for the tip template; title
        // stays null and is passed as the first format argument.
        string challengeTimes = DanceGroupFairyData.GetLeftChallege().ToString();
        string maxChallenges = DanceGroupFairyData.GetMaxChallenge().ToString();

        m_LblChallengeCount.text = SystemTips.GetTipsContent("Fairy_ChallengeTimes", title, challengeTimes, maxChallenges);
    }
    #endregion

    #region on receive msg
    void OnEnterRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterRoomFail Msg = msg as GameMsg_S2C_EnterRoomFail;
        if (Msg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(Msg.m_strError));
        }
    }

    void OnCreateRoomFail(GameMsgBase Msg)
    {
        GameMsg_S2C_CreateRoomFail CreateRoomFailMsg = Msg as GameMsg_S2C_CreateRoomFail;
        if (CreateRoomFailMsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(CreateRoomFailMsg.m_strError));
            Debug.LogError("DanceGroupFairyCtrl. create room fail : " + CreateRoomFailMsg.m_strError);
        }
    }

    void OnFairyRank(GameMsgBase msg)
    {
        GameMsg_S2C_FairyRank rankMsg = msg as GameMsg_S2C_FairyRank;
        if (rankMsg != null)
        {
            // Only a finished list updates the rank panels; a partial one starts the waiting
            // indicator until the rest arrives.
            if (rankMsg.m_IsFinishList)
            {
                DanceGroupFairyRankType rankType = (DanceGroupFairyRankType)rankMsg.m_nType;
                // The last-score view hides the current-score panel. The current-score view only
                // shows its own panel and leaves the last-score panel as it was.
                if (rankType == DanceGroupFairyRankType.LastScore)
                {
                    m_FairyCurRank.gameObject.SetActive(false);
                    m_FairyLastRank.gameObject.SetActive(true);
                    m_FairyLastRank.Init();
                    m_FairyLastRank.RefreshRankList(rankType);
                }
                else if (rankType == DanceGroupFairyRankType.CurScore)
                {
                    m_FairyCurRank.gameObject.SetActive(true);
                    m_FairyCurRank.Init();
                    m_FairyCurRank.RefreshRankList(rankType);
                }
            }
            else
            {
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_FairyRank);
            }
        }
        else
        {
            // The message did not cast to GameMsg_S2C_FairyRank, so it is only logged and no panel
            // changes.
            Debug.Log("DanceGroupFairyCtrl.OnFairyRank GameMsg_S2C_FairyRank parse failed");
        }
    }

    void OnFairyStorageCount(GameMsgBase msg)
    {
        // The message itself is not read; the storage panel fills itself when shown.
        m_FairyStorage.Show();
    }

    void OnFairyReward(GameMsgBase msg)
    {
        GameMsg_S2C_FairyReward fairyRewardMsg = msg as GameMsg_S2C_FairyReward;
        // Only reward type 0 clears the pending reward: the flag, the last-rank reward state and
        // the reward markers are all reset together so they stay in step.
        if (fairyRewardMsg != null && fairyRewardMsg.m_RewardType == 0)
        {
            DanceGroupFairyData.m_HasLastReward = false;
            m_FairyLastRank.RefreshRewardState(false);
            ShowRewardTips(false);
        }
    }

    void OnFairyRankRule(GameMsgBase msg)
    {
        // The rule text is read from DanceGroupFairyData rather than from the message.
        ShowRankRule(DanceGroupFairyData.m_StrRankRule);
    }

    void OnFairyLevelInfo(GameMsgBase msg)
    {
        GameMsg_S2C_FairyLevelInfo fairyLvInfoMsg = msg as GameMsg_S2C_FairyLevelInfo;
        if (fairyLvInfoMsg != null)
        {
            // The stage runs as a coroutine on this window, so it stops if this GameObject is
            // deactivated.
            StartCoroutine(m_FairyStage.ShowStage(fairyLvInfoMsg.m_LevelInfo));
        }
    }

    void OnGetFairyRoomListRes(GameMsgBase msg)
    {
        // Without a requested unit there is nowhere to put the list, so the reply is dropped.
        if (m_RequestRoomUnit == null)
        {
            Debug.LogError("DanceGroupFairyCtrl.OnGetFairyRoomListRes m_RequestRoomUnit can not be null");
            return;
        }

        GameMsg_S2C_GetFairyRoomListRes fairyRoomListMsg = msg as GameMsg_S2C_GetFairyRoomListRes;
        // Replies for a different page are ignored. For example, after asking for page 2, a late
        // reply for page 1 will not overwrite the list.
        if (fairyRoomListMsg != null && m_RequestRoomUnit.RoomPage == fairyRoomListMsg.m_nCurPage)
        {
            m_RequestRoomUnit.InitRoomList(fairyRoomListMsg.m_nCurPage, fairyRoomListMsg.m_nRoomNum, fairyRoomListMsg.m_RoomInfoList);
        }
    }

    void OnFairyCurScoreNotify(GameMsgBase Msg)
    {
        m_FairyStage.RefreshScore();
    }

    void OnFairyLandResetZero(GameMsgBase Msg)
    {
        RefreshChallengeCount();
    }

    void OnFairyBugChallenge(GameMsgBase msg)
    {
        GameMsg_S2C_FairyBugChallenge fairyBugChallenge = msg as GameMsg_S2C_FairyBugChallenge;
        if (fairyBugChallenge != null)
        {
            // The result code is cast to FairyBugChallengeRes, and its name is added to the tip
            // key, giving one tip per result; an undefined value adds its number instead.
            FairyBugChallengeRes res = (FairyBugChallengeRes)fairyBugChallenge.m_Res;
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_AddCount_" + res));
            // Both the main window's counter and the stage panel's counter are refreshed, because
            // each shows the count on its own.
            RefreshChallengeCount();
            m_FairyStage.RefreshChallengeCount();
        }
    }

    void OnFairyCurLevelNotify(GameMsgBase Msg)
    {
        RefreshScene();
    }

    void OnFairyChanllegeNotify(GameMsgBase msg)
    {
        RefreshChallengeCount();
        m_FairyStage.RefreshChallengeCount();
    }
    #endregion

    #region click response
    void OnClickBack()
    {
        LeaveDanceGroupFairy();
    }

    void LeaveDanceGroupFairy()
    {
        // The fairy data is cleared before the scene switch, so the next visit starts from fresh
        // data.
        DanceGroupFairyData.ClearFairyData();
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, null));
    }

    void OnClickLevelItem(int levelId)
    {
        // Any level tap completes the OpenLevel guide step, whatever the level or activity state.
        FinishGuide(FairyGuideStep.OpenLevel);
        if (DanceGroupFairyData.m_FairyState == FairyState.Start)
        {
            // A lower level than the current one is already done and only shows a tip. The current
            // level or a higher one opens the stage and asks for its info, and a higher one also
            // warns that earlier levels are not complete.
            if (levelId < DanceGroupFairyData.m_nCurLevelId)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_CompleteLevel"));
            }
            else
            {
                m_FairyStage.gameObject.SetActive(true);
                DanceGroupFairyData.SendLevelInfoMsg(levelId);
                if (levelId > DanceGroupFairyData.m_nCurLevelId)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_UnCompleteLevel"));
                }
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_NotStart"));
        }
    }

    void OnClickRank()
    {
        DanceGroupFairyData.SendRankMsg(DanceGroupFairyRankType.CurScore);
    }

    void OnClickLastRank()
    {
        DanceGroupFairyData.SendRankMsg(DanceGroupFairyRankType.LastScore);
    }

    void OnClickRankRule()
    {
        string rule = DanceGroupFairyData.m_StrRankRule;
        // The rule is cached in DanceGroupFairyData: the first click asks the server, and
        // OnFairyRankRule shows it when the reply arrives. Later clicks show the cached text right
        // away.
        if (string.IsNullOrEmpty(rule))
        {
            DanceGroupFairyData.SendRankRuleMsg();
        }
        else
        {
            ShowRankRule(rule);
        }
    }

    void OnClickCloseRankRule()
    {
        if (m_FairyRankRule != null)
        {
            m_FairyRankRule.gameObject.SetActive(false);
        }
    }

    void OnClickStorage()
    {
        FinishGuide(FairyGuideStep.OpenStorage);
        // This only sends the request; the storage panel appears when OnFairyStorageCount handles
        // the reply.
        DanceGroupFairyData.SendStorageCountMsg();
    }

    void OnClickGuide()
    {
        if (DanceGroupFairyData.m_FairyState == FairyState.Start)
        {
            // ReGuide resets the guide progress in the data, and ShowFairyGuide then shows it
            // again unless the step is End.
            DanceGroupFairyData.ReGuide();
            ShowFairyGuide();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_NotStart"));
        }
    }

    void OnClickChat()
    {
        ChatWndParam chatParam = new ChatWndParam();
        chatParam.m_Channel = ChatChannel.DanceGroup;

        UIMgr.ShowUISync(UIFlag.ui_chat, chatParam);
    }

    void OnClickAddCount()
    {
        // Extra challenges can only be bought once the remaining count is zero.
        // QueryWhetherNeedCharge is passed to the purchase as the callback for offering a
        // recharge.
        if (DanceGroupFairyData.GetLeftChallege() > 0)
        {
            string tips = SystemTips.GetTipsContent("Fairy_AddCount_HaveRemained");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
        else
        {
            DanceGroupFairyData.BuyChallengeTimes(QueryWhetherNeedCharge);
        }
    }

    void OnClickAward()
    {
        if (DanceGroupFairyData.m_HasLastReward)
        {
            DanceGroupFairyData.SendAwardMsg();
        }
        else
        {
            string tips = SystemTips.GetTipsContent("FairyRank_NoReward");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }
    void OnClickStartFairy()
    {
        FinishGuide(FairyGuideStep.Challenge);
        // Starting a challenge swaps the stage panel for the lobby, which is set up again on every
        // opening.
        m_FairyStage.gameObject.SetActive(false);
        m_FairyLobby.Init();
        m_FairyLobby.gameObject.SetActive(true);
    }

    void OnClickCreateRoom()
    {
        // The guide flag is worked out before FinishGuide moves the step on, and the same value is
        // passed along with the create-room message.
        bool isGuide = DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.CreateTeam;
        if (isGuide)
        {
            FinishGuide(FairyGuideStep.CreateTeam);
        }
        DanceGroupFairyData.SendCreateRoomMsg(isGuide);
    }
       
    void OnClickRefreshLobby()
    {
        RequestLobby(m_RequestRoomUnit);
    }

    void OnClickFindRoom()
    {
        m_FairyInput.ShowInput(SystemTips.GetTipsContent("FairyLobby_FindRoomTitle"),
            SystemTips.GetTipsContent("FairyLobby_FindRoomContent"),   SystemTips.GetTipsContent("FairyLobby_FindRoomDefault"), FindRoom);
    }

    void OnClickCloseHelp()
    {
        if (m_FairyRankRule != null)
        {
            m_FairyRankRule.gameObject.SetActive(false);
        }
    }

    void OnClickReturnCurLevel()
    {
        if (CSceneBehaviour.Current != null)
        {
            FairyOperation fairyScene = CSceneBehaviour.Current.gameObject.GetComponent<FairyOperation>();
            if (fairyScene != null)
            {
                fairyScene.ReturnCurLevel();
            }
            else
            {
                Debug.LogError("DanceGroupFairyCtrl.OnClickReturnCurLevel scence can not be null");
            }

            ShowReturnCurLevel(false);
        }
        else
        {
            Debug.LogError("DanceGroupFairyCtrl.OnClickReturnCurLevel CSceneBehaviour.Current can not be null");
        }
    }
    #endregion 

    #region logic
    void FindRoom(string input)
    {
        uint roomID = 0;
        // TryParse fails on empty input, signs, letters or values above uint.MaxValue; in those
        // cases the input box stays open and a tip is shown.
        bool isNum = uint.TryParse(input, out roomID);
        if (isNum)
        {
            DanceGroupFairyData.SendEnterRoom(roomID);
            // The input panel is closed only after a valid id has been sent.
            m_FairyInput.gameObject.SetActive(false);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FairyLobby_FindRoomNotNum"));
        }
    }

    /// <summary>
    /// 提示玩家充值
    /// </summary>
    void AskForCharge()
    {
        // A recharge is requested only when both the function switch and the system setting allow
        // it; otherwise the player is told that recharge is closed.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }
    #endregion

    #region group relation
    void OnGetBeKickOut(GameMsgBase msg)
    {
        // The tip takes two arguments; slot 0 is left null and slot 1 holds the player's dance
        // group name.
        string[] args = new string[2]; 
        args[1] = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
        string tips = SystemTips.GetTipsContent("DanceGroup_BeKickOut", args);
        // LeaveDanceGroupFairy runs from the OK box, so the player leaves the fairy scene only
        // after seeing the tip.
        TipsBoxMgr.ShowOKTipsBox(tips, LeaveDanceGroupFairy);
    }

    void OnLeaveDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult resMsg = msg as GameMsg_S2C_ExitDanceGroupResult;
        if(resMsg != null)
        {
            // Only a successful exit shows the tip and leaves the scene; other results are ignored
            // here.
            if(resMsg.m_nResult == (byte)eExitDanceGroupRes.Succ)
            {
                string tips = SystemTips.GetTipsContent("DanceGroup_QuitAlready");
                TipsBoxMgr.ShowOKTipsBox(tips, LeaveDanceGroupFairy);
            }
        }
    }
    #endregion

    [SerializeField]
    TweenAlpha m_ReturnCurLevelTween;
    [SerializeField]
    UILabel m_LblChallengeCount;
    [SerializeField]
    GameObject[] m_GoRewardTips;

    [SerializeField]
    DanceGroupFairyRank  m_FairyCurRank;
    [SerializeField]
    DanceGroupFairyRank  m_FairyLastRank;
    [SerializeField]
    DanceGroupFairyStage m_FairyStage;
    [SerializeField]
    DanceGroupFairyLobby m_FairyLobby;
    [SerializeField]
    DanceGroupFairyStorage m_FairyStorage;
    [SerializeField]
    DanceGroupFairyInput m_FairyInput;

    [SerializeField]
    DanceGroupFairyGuide m_Guide; 

    [SerializeField]
    CreatePrefab m_PrefabRankRule;
    [SerializeField]
    CreatePrefab m_PrefabStorageRule;

    /// <summary>
    /// The lobby unit whose page was last requested; room list replies are matched against its
    /// RoomPage.
    /// </summary>
    DanceGroupFairyLobbyUnit m_RequestRoomUnit;

    /// <summary>
    /// Made by CreatePrefab from m_PrefabRankRule and shown by ShowRankRule.
    /// </summary>
    Glob_RuleCtrl m_FairyRankRule;
    Glob_RuleCtrl m_FairyStorageRule;
}
