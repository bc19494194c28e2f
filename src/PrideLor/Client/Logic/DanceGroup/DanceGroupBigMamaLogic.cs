/*
 * Handles the dance group BigMama event's server messages on the client. Each handler casts the
 * incoming message to its expected type, does nothing if the cast fails, and then either writes
 * the result into the static DanceGroupBigMamaData and RoomData or shows a tips box or reward
 * window. A successful fight response prepares the room and starts BigMamaToMatch on the main
 * coroutine runner. That coroutine moves from the loading screen through player teardown and room
 * player creation to match loading, one step after another. The handlers receive messages only
 * once RegistNetMessage has added them to the observer given at construction.
 */
namespace PrideLor.Client.Logic.DanceGroup
{
    using PrideLor.Client.Common;
    using PrideLor.Client.Data.Tips;
    using PrideLor.Client.Logic;
    using PrideLor.Client.Logic.Loading;
    using PrideLor.Client.Logic.MediaPlayer;
    using PrideLor.Client.Logic.Reward;
    using PrideLor.Client.Logic.Room;
    using PrideLor.Client.Logic.Tips;
    using PrideLor.Client.Loader;
    using PrideLor.Client.Network;
    using PrideLor.Client.Network.DanceGroup;
    using System.Collections;

    public class DanceGroupBigMamaLogic : BaseLogic
    {
        public DanceGroupBigMamaLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        /// <summary>
        /// Returns a new instance on every call, bound to the given observer.
        /// </summary>
        public static DanceGroupBigMamaLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupBigMamaLogic(netObserver);
        }

        /// <summary>
        /// Runs each sub-enumerator by calling MoveNext by hand and yields null once per step, so
        /// the nested steps run in a fixed order across frames and any values they yield are
        /// discarded. Each step starts only after the previous enumerator is exhausted.
        /// </summary>
        private IEnumerator BigMamaToMatch(byte[] stageInfo)
        {
            IEnumerator itor = null;
            IUnityLogic controlLogic = CommonLogicData.UnityLogic;
            MediaPlayerMgr.StopMusic();
            itor = LoadingStageMgr.Instance.ShowLoadingStage();
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The match flags are set before waiting on IsCreatingRoom, so they are already in
            // place while any room creation still in progress finishes.
            RoomData.HasInMatch = true;
            RoomData.HasInEquip = false;
            // Polls once per frame and continues only when the flag is false; if it stays true,
            // the coroutine never proceeds.
            while (RoomData.IsCreatingRoom)
            {
                yield return null;
            }
            // All UI is destroyed only after room creation has finished. The BigMama player and
            // room are then torn down before the match's room players are created.
            controlLogic.DestoryAllUI();
            itor = DanceGroupBigMamaData.DestroyBigMamaPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            DanceGroupBigMamaData.DestroyRoom();
            itor = RoomData.CreateAllRoomPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            WWWDownLoader.StopAll();
            LoadingMgr.RequestProgressMsg(10);
            itor = controlLogic.LoadMatch(stageInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The loading stage UI is removed only after LoadMatch's enumerator has run to
            // completion.
            LoadingStageMgr.Instance.OnDestroyUI();
        }

        private void OnGetBigMamaConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncBigMamaConfig config = msg as GameMsg_S2C_SyncBigMamaConfig;
            if (config != null)
            {
                // The state is always forwarded. State value 2 is the only case that also syncs
                // the beater type, role name and reward state sent with the config.
                DanceGroupBigMamaData.NoticeBigMamaState(config.m_nCurState);
                if (config.m_nCurState == 2)
                {
                    DanceGroupBigMamaData.SyncBigMamaSuccessInfo(config.m_nBeaterType, config.m_strRoleName, config.m_nRewardState);
                }
            }
        }

        private void OnGetBigMamaReward(GameMsgBase msg)
        {
            GameMsg_S2C_RequestGetBigMamaRewardRes res = msg as GameMsg_S2C_RequestGetBigMamaRewardRes;
            if (res != null)
            {
                if (res.m_nErrorType == 0)
                {
                    if (!res.m_bIsGuideReward)
                    {
                        // Ordinary and guide rewards are tracked separately: an ordinary claim
                        // sets the reward state to AlreadyGet, while a guide claim only sets its own
                        // flag and leaves the reward state alone.
                        DanceGroupBigMamaData.m_nRewardState = (byte)BigMamaRewardState.AlreadyGet;
                    }
                    else
                    {
                        DanceGroupBigMamaData.m_bGetGuideReward = true;
                    }
                    // Contribution is merged into the same reward info as a numerical reward only
                    // when it is positive, so a zero contribution adds no entry.
                    if (res.m_nContribution > 0)
                    {
                        res.m_RewardInfo.AddNumericalReward(ItemNumerical_Type.Contribution, (int) res.m_nContribution);
                    }
                    string title = SystemTips.GetTipsContent("RewardWithVip_Title");
                    string content = null;
                    // The guide-specific text is used only for a guide claim made while the guide
                    // was skipped. Every other successful claim, including a guide claim without
                    // the skip, gets the generic content.
                    if (res.m_bIsGuideReward && DanceGroupBigMamaData.m_bSkipGuide)
                    {
                        content = SystemTips.GetTipsContent("BigMama_GuideReward");
                    }
                    else
                    {
                        content = SystemTips.GetTipsContent("RewardWithVip_Content");
                    }
                    byte rewardType = 8;
                    RewardWithVipWndParam param = new RewardWithVipWndParam(title, content, rewardType);
                    // The window receives a single reward entry: the server's reward info, with
                    // any contribution already added.
                    param.m_ListRewards.Add(res.m_RewardInfo);
                    IUnityLogic logic = CommonLogicData.UnityLogic;
                    logic.ShowUISync(UIFlag.ui_rewardwithvip, param);
                }
                else
                {
                    // The tips key is built by appending the numeric error code, so error 3 looks
                    // up "BigMama_GetRewardRes_3". The fight response builds its key the same way.
                    string tips = SystemTips.GetTipsContent("BigMama_GetRewardRes_" + res.m_nErrorType);
                    TipsBoxMgr.ShowOKTipsBox(tips, null);
                }
            }
        }

        private void OnGetBigMamaRule(GameMsgBase msg)
        {
            GameMsg_S2C_BigMamaIntroduce introduce = msg as GameMsg_S2C_BigMamaIntroduce;
            if (introduce != null)
            {
                DanceGroupBigMamaData.m_strRule = introduce.m_strRule;
            }
        }

        private void OnGetBigMamaStageInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SyncBigMamaStageInfo info = msg as GameMsg_S2C_SyncBigMamaStageInfo;
            if (info != null)
            {
                // The all-lose flag decides between closing out the event and updating the current
                // round, mode and target score.
                if (info.m_bBigMamaAllLose)
                {
                    // The reward state becomes HasReward only if the event was IN_PROGRESS when the
                    // defeat arrived; otherwise the existing value is kept.
                    if (DanceGroupBigMamaData.m_nCurActivityState == (int)EBigMamaActivityState.IN_PROGRESS)
                    {
                        DanceGroupBigMamaData.m_nRewardState = (byte)BigMamaRewardState.HasReward;
                    }
                    // The reward-state check above runs before this notice, so it reads the
                    // activity state from before the change to SUCCEED.
                    DanceGroupBigMamaData.NoticeBigMamaState((byte)EBigMamaActivityState.SUCCEED);
                    // Passes whichever reward state remains after the check, whether that is
                    // HasReward or the value already stored.
                    DanceGroupBigMamaData.SyncBigMamaSuccessInfo(info.m_nBeaterType, info.m_strRoleName, DanceGroupBigMamaData.m_nRewardState);
                }
                else
                {
                    DanceGroupBigMamaData.SyncBigMamaStageInfo(info.m_nCurRound, info.m_nCurMode, info.m_nTargetScore);
                }
            }
        }

        private void OnGetBigMamaState(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeBigMamaState state = msg as GameMsg_S2C_NoticeBigMamaState;
            if (state != null)
            {
                DanceGroupBigMamaData.NoticeBigMamaState(state.m_nState);
            }
        }

        private void OnGetStartFightBigMama(GameMsgBase msg)
        {
            GameMsg_S2C_RequestFightBigMamaRes res = msg as GameMsg_S2C_RequestFightBigMamaRes;
            if (res != null)
            {
                if (res.m_nErrorType == 0)
                {
                    // On success, the current-stage win flag is reset, then the room is serialized
                    // and prepared from the server's room info. The same stage bytes go to both
                    // PrepareRoom and BigMamaToMatch.
                    DanceGroupBigMamaData.m_bCurStageWin = false;
                    RoomData.SerializeBigMamaRoom(res.m_RoomInfo);
                    RoomData.PrepareRoom(false, res.m_RoomInfo.m_nSceneID, res.m_RoomInfo.m_nSongID, (SongMode) res.m_RoomInfo.m_nMode, (SongLevel) res.m_RoomInfo.m_nLevel, res.m_strCheckKey, res.m_szStage, 0);
                    MainCoroutine.mainCoroutine.StartCoroutine(this.BigMamaToMatch(res.m_szStage));
                }
                else
                {
                    string tipsContent = SystemTips.GetTipsContent("BigMama_StartFightRes_" + res.m_nErrorType);
                    TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
                }
            }
        }

        public override void RegistNetMessage()
        {
            // Base registration runs first. Each of the six message types below is then mapped to
            // exactly one handler in this class.
            base.RegistNetMessage();
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBigMamaConfig, new NetMsgProcessor(this.OnGetBigMamaConfig));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBigMamaStageInfo, new NetMsgProcessor(this.OnGetBigMamaStageInfo));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeBigMamaState, new NetMsgProcessor(this.OnGetBigMamaState));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BigMamaIntroduce, new NetMsgProcessor(this.OnGetBigMamaRule));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestFightBigMamaRes, new NetMsgProcessor(this.OnGetStartFightBigMama));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes, new NetMsgProcessor(this.OnGetBigMamaReward));
        }
    }
}
