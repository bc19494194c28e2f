/*
 * Routes the fairy land server messages into DanceGroupFairyData. Four messages have their own
 * handlers: the config, which also tries the switch to the fairy scene; the state notice, which
 * can reset the current level; the dance finish, which opens the score window; and the random
 * drop. The ten other answers share OnFairyAnswer, which picks the setter by the message's runtime
 * type, so a message whose class matches no branch there changes nothing.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// Keeps the dance group fairy land's answers in DanceGroupFairyData (config, state, levels,
    /// ranks, rules, storage, challenges, dance result and drop), before the fairy windows show
    /// them; the config, asked for on the way to the fairy land, takes the player there.
    /// </summary>
    public class DanceGroupFairyLogic : BaseLogic
    {
        public DanceGroupFairyLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static DanceGroupFairyLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupFairyLogic(netObserver);
        }

        private void OnFairyConfig(GameMsgBase msg)
        {
            GameMsg_S2C_FairyConfig config = msg as GameMsg_S2C_FairyConfig;
            if (config != null)
            {
                DanceGroupFairyData.SerializeFairyConfig(config);
                // The config is stored first and only then is the switch to the fairy scene tried;
                // a message of another type does neither.
                PrideLor.Client.Logic.Scene.SceneSwitchMgr.TrySwitch(new PrideLor.Client.Logic.Scene.FairySceneSwitch());
            }
        }

        /// <summary>
        /// State 1 (Start) also carries the level in progress and its max score.
        /// </summary>
        private void OnFairyStateNotify(GameMsgBase msg)
        {
            GameMsg_S2C_FairyStateNotify notify = msg as GameMsg_S2C_FairyStateNotify;
            if (notify != null)
            {
                // The state is stored for every value, before the Start check below.
                DanceGroupFairyData.m_FairyState = (FairyState)notify.m_nState;
                // The level fields reset only when the state is Start and the level id differs
                // from the kept one, so a repeated Start for the same level keeps its score.
                // Example: with level 3 kept, Start with level 4 sets level 4, score 0 and the new
                // max; Start with level 3 again changes only the state.
                if (notify.m_nState == (byte)FairyState.Start && DanceGroupFairyData.m_nCurLevelId != notify.m_nCurLevel)
                {
                    DanceGroupFairyData.m_nCurLevelId = notify.m_nCurLevel;
                    DanceGroupFairyData.m_nCurLevelScore = 0;
                    DanceGroupFairyData.m_nCurLevelMaxScore = notify.m_nCurLevelMaxScore;
                }
            }
        }

        /// <summary>
        /// The level score after the dance is kept and the fairy score window is shown with the
        /// result; it waits there for the random drop.
        /// </summary>
        private void OnFairyDanceFinish(GameMsgBase msg)
        {
            GameMsg_S2C_FairyDanceFinish finish = msg as GameMsg_S2C_FairyDanceFinish;
            if (finish != null && finish.m_DanceResult != null)
            {
                // Both kept scores follow the result before the window opens, so the data and the
                // window agree.
                DanceGroupFairyData.m_nCurLevelScore = (uint)finish.m_DanceResult.m_nLevelCurScore;
                DanceGroupFairyData.m_nCurLevelMaxScore = (uint)finish.m_DanceResult.m_nLevelMaxScore;
                // The window gets the result object itself as its parameter.
                UIMgr.ShowUISync(UIFlag.ui_dancegroup_fairy_score, finish.m_DanceResult);
            }
        }

        private void OnFairyRandomReward(GameMsgBase msg)
        {
            GameMsg_S2C_FairyRandomReward reward = msg as GameMsg_S2C_FairyRandomReward;
            if (reward != null)
            {
                DanceGroupFairyData.SerializeFairyRandomReward(reward);
            }
        }

        private void OnFairyAnswer(GameMsgBase msg)
        {
            // The checks run in a fixed order and stop at the first type that matches; a message
            // of none of these types changes nothing.
            if (msg is GameMsg_S2C_FairyRank)
            {
                DanceGroupFairyData.SerializeFairyRank((GameMsg_S2C_FairyRank)msg);
            }
            else if (msg is GameMsg_S2C_FairyLevelInfo)
            {
                DanceGroupFairyData.SerializeFairyLevelInfo(((GameMsg_S2C_FairyLevelInfo)msg).m_LevelInfo);
            }
            else if (msg is GameMsg_S2C_FairyRankRule)
            {
                DanceGroupFairyData.SetFairyRankRule(((GameMsg_S2C_FairyRankRule)msg).m_StrRankRule);
            }
            else if (msg is GameMsg_S2C_FairyStorageCount)
            {
                DanceGroupFairyData.SetFairyStorageCount(((GameMsg_S2C_FairyStorageCount)msg).m_nStorageCount);
            }
            else if (msg is GameMsg_S2C_FairyCheckReward)
            {
                DanceGroupFairyData.SetFairyCheckReward(((GameMsg_S2C_FairyCheckReward)msg).m_nLastRankScore);
            }
            else if (msg is GameMsg_S2C_FairyCurLevelNotify)
            {
                DanceGroupFairyData.SerializeFairyCurLevelNotify((GameMsg_S2C_FairyCurLevelNotify)msg);
            }
            else if (msg is GameMsg_S2C_FairyCurScoreNotify)
            {
                // Unlike most answers here, the running score and, below, the challenge count are
                // assigned directly rather than through a DanceGroupFairyData method.
                DanceGroupFairyData.m_nCurLevelScore = ((GameMsg_S2C_FairyCurScoreNotify)msg).m_nCurScore;
            }
            else if (msg is GameMsg_S2C_FairyChanllegeNotify)
            {
                DanceGroupFairyData.m_nChallengeCount = ((GameMsg_S2C_FairyChanllegeNotify)msg).m_nChanllegeCount;
            }
            else if (msg is GameMsg_S2C_FairyBugChallenge)
            {
                // Only the used buy count is passed on from this message.
                DanceGroupFairyData.SerializeFairyBugChallenge(((GameMsg_S2C_FairyBugChallenge)msg).m_nUsedBuyTimes);
            }
            else if (msg is GameMsg_S2C_FairyResetZero)
            {
                DanceGroupFairyData.SerializeFairyResetZero();
            }
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CONFIG, new NetMsgProcessor(this.OnFairyConfig));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandStateNotify, new NetMsgProcessor(this.OnFairyStateNotify));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_END_DANCE_INFO, new NetMsgProcessor(this.OnFairyDanceFinish));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_END_RANDOMREWARD, new NetMsgProcessor(this.OnFairyRandomReward));
            // Ten message ids all bound to OnFairyAnswer; an id added here also needs a matching
            // branch there, or its message arrives and changes nothing.
            GameMsgType[] answers = { GameMsgType.MSG_S2C_FAIRYLAND_RANK, GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO, GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG,
                GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO, GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK, GameMsgType.MSG_S2C_FAIRYLandCurrentChapterNotify,
                GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify, GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify, GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes,
                GameMsgType.MSG_S2C_FairyLandResetZero };
            foreach (GameMsgType answer in answers)
            {
                // Each id gets its own delegate to the same method.
                base.NetObserver.AddNetMsgProcessor(answer, new NetMsgProcessor(this.OnFairyAnswer));
            }
        }
    }
}
