/*
 * Runs the rainbow rhythm match. When the match is prepared, it builds a timeline of countdown,
 * dance, round-bar, ball, hide-UI and show-time events from the stage info, each event naming its
 * handler by string, and then sorts that timeline. Local beat and round results arrive through
 * HandleBeatMark and HandleRoundMark, which update the mark board and lead and report to the
 * server. Server messages registered on wake update other dancers' marks and end the room or
 * challenge. Two flags raised by show-time events suppress rank reactions around show time.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using System.Collections.Generic;
using UnityEngine;

public class RainbowMatch : CMatchBase
{
    [SerializeField]
    private RainbowAnimation m_Animation;
    [SerializeField]
    private Camera m_OperatorCam;
    [SerializeField]
    private Camera m_EffectCam;

    [SerializeField]
    private Transform m_BeginPos;
    [SerializeField]
    private Transform m_CheckPos;

    [SerializeField]
    private GameObject m_btnQuitRoom;

    /// <summary>
    /// Set from show-time begin until show-time end. While this flag or the next one is set, rank
    /// reactions are not sent to players.
    /// </summary>
    private bool m_bIsShowTime = false;
    /// <summary>
    /// Raised by the stop-miss event, which is scheduled one round before show time begins unless
    /// clamped, and cleared together with the show-time flag.
    /// </summary>
    private bool m_bStopMissForShowTime = false;

    /// <summary>
    /// Last combo grade handled by HandleBeatMark; only a change of grade triggers a report and an
    /// effect.
    /// </summary>
    private ContinuousBeatBonus m_OldBeatBonus = ContinuousBeatBonus.None;

    private int m_nPlayernCount = 0;

    private int m_nAudienceCount = 0;

    private CRainbowStageInfo mStageInfo = new CRainbowStageInfo();
    private CMatchLeadDance mLeadDance = new CMatchLeadDance();
    public override CMatchStageInfo StageInfo
    {
        get
        {
            return mStageInfo;
        }
    }


    public override void OnAwake()
    {
        base.OnAwake();

        RegistAuditionMsg();
    }

    private void RegistAuditionMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, OnEffectState);

        // Lantern stage ends, single or multi, are handled the same way as a normal room end.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeStageEnd, OnGetChallengeStageEnd);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnRoomEnd);


    }

    private void OnSyncRoundMark(GameMsgBase msg)
    {
        GameMsg_S2C_SyncRoundMark resMsg = msg as GameMsg_S2C_SyncRoundMark;

        // Stores the other dancer's round mark, refreshes their row on the board, and makes them
        // the lead when their mark is now top.
        RoomData.ChangeMark(RoleRoomType.Dancer, resMsg.m_nDancerPos, resMsg.m_nRound, resMsg.m_nMark);
        m_MarkBoard.RefreshMark(resMsg.m_nDancerPos);

        bool isTopMark = m_MarkBoard.IsTopMark(resMsg.m_nDancerPos);
        if (isTopMark)
        {
            mLeadDance.UpdateLead(resMsg.m_nDancerPos);
        }

        PlayerBase player = RoomData.GetRoomPlayerByPos(resMsg.m_nDancerPos);
        if (null != player)
        {
            // The server's m_nSpecial value is graded like a combo count; for example, 50 gives
            // Lv4.
            ContinuousBeatBonus comboBonus = CalcComboBonus(resMsg.m_nSpecial);
            // Rank reactions are skipped from the stop-miss event until show-time end; the bonus
            // effect below is still sent.
            if (!m_bIsShowTime && !m_bStopMissForShowTime)
            {
                player.gameObject.SendMessage("OnRankAction", (BeatResultRank)resMsg.m_nRank, SendMessageOptions.DontRequireReceiver);
            }
            player.gameObject.SendMessage("OnBonusEffect", comboBonus, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnGetChallengeStageEnd(GameMsgBase msg)
    {
        if (DanceGroupChallengeData.m_ScoreInfo != null)
        {
            // Result type 0 is a normal end. Types 1, 2 and 3 each show their own tip before
            // leaving, and 1 also returns to the dance group window. Any other type shows an empty
            // tip.
            if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)
            {
                OnRoomEnd(msg);
            }
            else
            {
                string tipsText = string.Empty;
                BackToWorldData backToWorld = new BackToWorldData();

                //赛程中断，回到挑战主界面
                if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
                {
                    tipsText = SystemTips.GetTipsContent("Challenge_StageEndClose");
                    ChallengeSwitchInfo sInfo = new ChallengeSwitchInfo(UIFlag.ui_mydancegroup, null);
                    backToWorld.m_SecondFlagToWorld = sInfo;

                }
                //被踢出舞团，
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
                {
                    tipsText = SystemTips.GetTipsContent("Challenge_StageEndKickOut");

                }
                //解散舞团
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
                {
                    tipsText = SystemTips.GetTipsContent("Challenge_StageEndRemoved");

                }

                // The switch to the world happens only when the player confirms the tip box;
                // backToWorld is handed on to ChallengeToWorld.
                TipsBoxMgr.ShowOKTipsBox(tipsText, ChallengeToWorld, backToWorld);
            }
        }
        else
        {
            BackToWorldData backToWorld = new BackToWorldData();
            ChallengeToWorld(backToWorld);
        }

    }

    private void ChallengeToWorld(object ob)
    {
        BackToWorldData backToWorldData = (BackToWorldData)ob;

        RoomData.DestroyRoom();
        DanceGroupChallengeData.ClearChallengeScoreInfo();

        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backToWorldData));
    }

    private void OnEffectState(GameMsgBase msg)
    {
        // Performs the same mark, board and lead update as OnSyncRoundMark, but sends only the
        // bonus effect, never a rank reaction.
        GameMsg_S2C_SyncEffectState resMsg = msg as GameMsg_S2C_SyncEffectState;

        if (resMsg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, resMsg.m_nDancerPos, resMsg.m_nRound, resMsg.m_nMark);
            m_MarkBoard.RefreshMark(resMsg.m_nDancerPos);

            bool isTopMark = m_MarkBoard.IsTopMark(resMsg.m_nDancerPos);
            if (isTopMark)
            {
                mLeadDance.UpdateLead(resMsg.m_nDancerPos);
            }

            PlayerBase player = RoomData.GetRoomPlayerByPos(resMsg.m_nDancerPos);
            if (null != player)
            {
                ContinuousBeatBonus comboBonus = CalcComboBonus(resMsg.m_nSpecial);
                player.gameObject.SendMessage("OnBonusEffect", comboBonus, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public override void OnUpdate()
    {
        if (IsStart)
        {
            m_Animation.OnUpdate();

            mLeadDance.OnUpdate(DeltaTime);
        }

        base.OnUpdate();
    }

    /// <summary>
    /// Builds the whole event timeline from stage info. Times are in seconds, and roundTime is the
    /// length of one round. Balls are spawned kSpeed early, so matchOffset is the moment the first
    /// round's balls reach the check marker. Events are added out of time order, so the SortEvent
    /// call at the end is required.
    /// </summary>
    private void SetMatchEvent()
    {
        float roundTime = mStageInfo.RoundTime;
        float matchOffset = mStageInfo.mOffset;

        // Example with roundTime 2 and matchOffset 10: Ready and a time adjustment fire at 8, and
        // Go fires at 9.7.
        AddCountDown(matchOffset - roundTime, MatchCountDown.Ready);
        AddAdjustTime(matchOffset - roundTime);
        AddCountDown(matchOffset - 0.3f, MatchCountDown.Go);
        // With enough lead-in, the dance is prepared four rounds early (an offset of 10 is at
        // least 8, giving 2); otherwise it is prepared only one round early.
        float createBtnTime = roundTime * 4;//有剩余时间的比赛 提前创建的按钮时间
        if (matchOffset >= createBtnTime)
        {
            AddPrepareDance(matchOffset - createBtnTime);
        }
        else
        {
            AddPrepareDance(matchOffset - roundTime);
        }

        AddStartDance(mStageInfo.mDanceTime);

        AddMatchEnd(mStageInfo.mMatchTime);
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        if (m_bIsDancer)
        {
            // Balls travel from the begin marker to the check marker in kSpeed seconds. For
            // example, a 6-unit gap, roundTime 2 and mKSpeed 2 give a kSpeed of 1 and a speed of 6
            // units per second.
            float leftTime = Mathf.Abs(m_CheckPos.position.x - m_BeginPos.position.x);
            float kSpeed = roundTime / mStageInfo.mKSpeed;
            float ballSpeed = leftTime / kSpeed;
            m_Animation.BallSpeed = ballSpeed;

            // Spawning kSpeed early makes the first ball reach the check marker exactly at
            // matchOffset (10 - 1 = 9 in the example).
            float lastEndTime = matchOffset - kSpeed;
            // Fills the lead-in with bars one round apart, counting back from the first spawn: 7,
            // 5 and 3 in the example, with none at or below one round.
            for (float a = lastEndTime - roundTime; a > roundTime; a -= roundTime)
            {
                AddRoundBar(a);
            }

            // After a long gap, the adjust event is placed jellyTime before the next spawn, and
            // errTime trims both ends of the hide-UI window.
            float jellyTime = 0.5f;//果冻动画时间
            float errTime = 0.1f;//误差

            int emptyRoundCnt = 0;
            int round = 0;
            foreach (RainbowRoundInfo roundInfo in mStageInfo.RoundInfoList)
            {
                // An all-empty round spawns nothing but still advances the clock by one round and
                // counts toward a gap.
                if (roundInfo.m_bAllEmpty)
                {
                    lastEndTime += roundTime;
                    ++emptyRoundCnt;
                }
                else
                {
                    // After a gap of at least AdjustRound empty rounds, the UI is hidden for the
                    // final (empty count minus AdjustRound) rounds of the gap, unless this round
                    // falls in a show time. Example: AdjustRound 2, three empty rounds, roundTime
                    // 2 and a next spawn at 30 give a hide window from 28.1 to 29.9 and an adjust
                    // at 29.5.
                    if (emptyRoundCnt >= SystemSetting.AdjustRound)
                    {
                        int nAdjustCnt = emptyRoundCnt - SystemSetting.AdjustRound;
                        float showUITime = lastEndTime - nAdjustCnt * roundTime;
                        if (!InShowTime(round, mStageInfo.ShowTimeList))
                        {
                            AddHideUIBegin(showUITime + errTime);
                            AddHideUIEnd(lastEndTime - errTime);
                        }
                        AddAdjustTime(lastEndTime - jellyTime);
                    }
                    emptyRoundCnt = 0;

                    AddRoundBar(lastEndTime);
                    if (null != roundInfo && roundInfo.BallList.Count > 0)
                    {
                        // Only types after None up to RYB count as balls, and the last such ball
                        // in the round becomes the key ball.
                        int sumCount = 0;
                        foreach (RainbowBallType type in roundInfo.BallList)
                        {
                            if (type > RainbowBallType.None && type <= RainbowBallType.RYB)
                            {
                                sumCount++;
                            }
                        }

                        int index = 0;
                        // Slots split the round evenly, and every slot, ball or not, advances the
                        // clock. Example: roundTime 2 and [Red, None, Blue, RY] give spawns at t,
                        // t+1 and t+1.5, with RY as the key ball and the next round starting at
                        // t+2.
                        float offset = roundTime / roundInfo.BallList.Count;
                        foreach (RainbowBallType type in roundInfo.BallList)
                        {
                            if (type > RainbowBallType.None && type <= RainbowBallType.RYB)
                            {
                                ++index;
                                bool bKeyObj = (index == sumCount) ? true : false;
                                AddRoundBall(lastEndTime, type, bKeyObj);
                            }
                            lastEndTime += offset;
                        }
                    }
                }

                ++round;

            }

            // Round over comes after the last ball has had kSpeed to reach the check marker, plus
            // half a second.
            float overTime = lastEndTime + kSpeed + 0.5f;
            AddRoundOver(overTime);

        }

        // Show-time rounds are numbered from 1. Example: BeginTime 5, EndTime 7, roundTime 2 and
        // offset 10 give stop-miss at 16, begin at 18 and end at 22. The clamp keeps stop-miss
        // from falling before matchOffset.
        foreach (CRainbowShowTime showtime in mStageInfo.ShowTimeList)
        {
            int retardTime = showtime.BeginTime - 2;
            if (retardTime < 0)
            {
                retardTime = 0;
            }

            AddStopMissForShowTime(matchOffset + roundTime * retardTime);
            AddShowTimeBegin(matchOffset + roundTime * (showtime.BeginTime-1));
            AddShowTimeEnd(matchOffset + roundTime * (showtime.EndTime-1));
        }

        // Bars were added counting backwards and show times last, so the events must be sorted
        // before the timeline runs.
        SortEvent();
    }

    private bool InShowTime(int round, List<CRainbowShowTime> showTimeList)
    {
        bool bInshowTime = false;
        CRainbowShowTime showTime = null;
        for (int i = 0; i < showTimeList.Count; ++i)
        {
            showTime = showTimeList[i];
            if (null != showTime && round >= showTime.BeginTime && round <= showTime.EndTime)
            {
                bInshowTime = true;
                break;
            }
        }

        return bInshowTime;
    }

    /// <summary>
    /// Timeline events name their handler by string; this one matches OnStopMissForShowTime in this
    /// class, which receives the element.
    /// </summary>
    private void AddStopMissForShowTime(float ftime)
    {
        TimeLineElement ele = new TimeLineElement();
        ele.m_functionName = "OnStopMissForShowTime";
        ele.m_Time = ftime;
        AddEvent(ele);
    }

    private void AddRoundBall(float ftime, RainbowBallType ballType, bool keyBall)
    {
        TimeLineElement ele = new TimeLineElement();
        ele.m_functionName = "OnRoundBall";
        ele.m_Time = ftime;
        ele.pushParam(ballType);
        ele.pushParam(keyBall);
        AddEvent(ele);
    }

    private void AddRoundBar(float ftime)
    {
        TimeLineElement ele = new TimeLineElement();
        ele.m_functionName = "OnRoundBar";
        ele.m_Time = ftime;
        AddEvent(ele);
    }

    private void AddHideUIBegin(float ftime)
    {
        TimeLineElement ele = new TimeLineElement();
        ele.m_functionName = "OnHideUIBegin";
        ele.m_Time = ftime;
        AddEvent(ele);
    }

    private void AddHideUIEnd(float ftime)
    {
        TimeLineElement ele = new TimeLineElement();
        ele.m_functionName = "OnHideUIEnd";
        ele.m_Time = ftime;
        AddEvent(ele);
    }

    /// <summary>
    /// m_bIsDancer must be set before SetMatchEvent, which adds the ball and round events only for
    /// dancers. Spectators get no operator or effect camera but keep the quit button.
    /// </summary>
    private void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();

        m_OperatorCam.gameObject.SetActive(isDancer);
        m_EffectCam.gameObject.SetActive(isDancer);
        m_btnQuitRoom.SetActive(!m_bIsDancer);
        SetMatchEvent();
    }

    private void OnMatchBegin()
    {
        mMatchOpen = true;
        mLeadDance.InitLead();
    }

    private void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
        m_EffectCam.gameObject.SetActive(false);
    }

    private void OnStopMissForShowTime(TimeLineElement tle)
    {
        m_bStopMissForShowTime = true;
    }

    private void OnShowTimeBegin(TimeLineElement tle)
    {
        m_bIsShowTime = true;

        // Checks room positions 0 to 3, and each player present is told whether they hold the top
        // mark.
        for (int pos = 0; pos < 4; ++pos)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
            if (null != player)
            {
                player.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(pos), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int pos = 0; pos < 4; ++pos)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
            if (null != player)
            {
                player.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }

        m_bIsShowTime = false;
        m_bStopMissForShowTime = false;
    }

    /// <summary>
    /// Called with the local player's result for each beat: adds the beat mark to the round and
    /// refreshes the board, then acts further only when the combo grade changes. For example, a
    /// combo going from 9 to 10 moves Lv1 to Lv2.
    /// </summary>
    public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
    {
        if (RoomData.Me != null)
        {
            RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }

        ContinuousBeatBonus comboBonus = CalcComboBonus(comboCount.Value);
        if (m_OldBeatBonus != comboBonus)
        {
            m_OldBeatBonus = comboBonus;
            
            // Combo changes are reported only when someone else is watching, either another dancer
            // or any audience.
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount.Value,
                    (byte)round, RoomData.CheckKey) { m_nRoomType = (byte)RoomData.RoomType });
            }
            
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player)
            {
                player.gameObject.SendMessage("OnBonusEffect", comboBonus, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("RainbowMatch HandleBeatMark, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// Called once per round with the local results. The report is always sent, even during show
    /// time, and outside show time the key rank also drives the player's rank reaction.
    /// </summary>
    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
    {
        if (RoomData.Me != null)
        {
            bool isTopMark = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
            if (isTopMark)
            {
                mLeadDance.UpdateLead(RoomData.Me.RolePos);
            }
        }

        // Round, key rank and each per-ball rank are narrowed to byte and the mark to uint, and
        // the check key is sent along with them.
        GameMsg_C2S_ReportRoundMark resMsg = new GameMsg_C2S_ReportRoundMark();
        resMsg.m_nRound = (byte)round;
        resMsg.m_nKeyRank = (byte)keyRank.Value;
        resMsg.m_nMark = (uint)roundMark.Value;
        resMsg.m_nRoomType = (byte)RoomData.RoomType;

        foreach (WrappedInt rank in roundRank)
        {
            resMsg.m_lstRoundRank.Add((byte)rank.Value);
        }

        resMsg.m_strMD5Code = RoomData.CheckKey;

        NetworkMgr.SendMsg(resMsg);

        if (!m_bIsShowTime && !m_bStopMissForShowTime)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player)
            {
                player.gameObject.SendMessage("OnRankAction", (BeatResultRank)(byte)keyRank.Value, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("RainbowMatch HandleRoundMark, PlayerBase can not be null.");
            }
        }

    }

    private void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }

    /// <summary>
    /// Grades a combo count by the thresholds 5, 10, 30, 50 and 80 into Lv1 to Lv5; for example, 49
    /// gives Lv3, and 4 or a negative count gives None. The effect and sound components use this
    /// same grading.
    /// </summary>
    public static ContinuousBeatBonus CalcComboBonus(int comboCount)
    {
        ContinuousBeatBonus result = ContinuousBeatBonus.None;
        if (comboCount >= 80)
        {
            result = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount >= 50)
        {
            result = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount >= 30)
        {
            result = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount >= 10)
        {
            result = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount >= 5)
        {
            result = ContinuousBeatBonus.Lv1;
        }

        return result;
    }


    public override bool ShowGuide()
    {
        return false;
    }

    public override UIFlag WndID
    {
        get { return UIFlag.ui_rainbow; }
    }
}
