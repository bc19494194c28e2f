/********************************************************************
	created:	2014/07/31
	created:	2014:7:31   17:00
	file base:	CHeartBeatMatch
	file ext:	cs
	
	purpose:	match behaviour for heartbeat
*********************************************************************/
using UnityEngine;
using PrideLor.Client;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Setting;

/// <summary>
/// 心动配比赛
/// </summary>

public class CHeartBeatMatch : CMatchBase
{
    #region var
    /// <summary>
    /// Partner selection UI: ShowSelectBtn shows its items only while both selection flags are
    /// true. HideSelectBtn hides them, and ShowSelectEndEffect plays its effect once the dancers
    /// have been regrouped into teams.
    /// </summary>
    [SerializeField] private HeartBeatSelectControl m_SelectControl;
    /// <summary>
    /// Scene effects. It is told when select time and show time begin and end, and it receives the
    /// winning team as a byte when the room ends.
    /// </summary>
    [SerializeField] private HeartBeatEffectControl m_EffectControl;

    /// <summary>
    /// Advanced each frame only while the match has started. SetMatchEvent sets its TimeLineSpeed,
    /// and only for dancers.
    /// </summary>
    [SerializeField] private CHeartBeatTraAni m_TraAni;
    /// <summary>
    /// Advanced each frame only while the match has started. SetMatchEvent gives it a BallSpeed
    /// based on the horizontal distance from m_TGBeginPos to m_TGCheckPos.
    /// </summary>
    [SerializeField] private CHeartBeatTGAni m_TGAni;
    /// <summary>
    /// The dancer's input camera for the traditional phase; spectators never get it. Select time,
    /// show time and OnRoundOver all switch it off, as they do m_TGOperatorCam.
    /// </summary>
    [SerializeField] private GameObject m_TraOperatorCam;
    /// <summary>
    /// The dancer's input camera for the taigu phase. It starts off in OnMatchPrepare and is
    /// switched on only between the taigu begin and end events.
    /// </summary>
    [SerializeField] private GameObject m_TGOperatorCam;
    /// <summary>
    /// Disabled for the length of each select window and enabled again when the window ends.
    /// </summary>
    [SerializeField] private Camera m_SelectHideCam;
    [SerializeField] private HeartBeatMark m_HeartBeatMark;
    /// <summary>
    /// Played for the Ready countdown. The Go countdown hides its object before Go plays.
    /// </summary>
    [SerializeField] private Animation m_ReadyAni;
    [SerializeField] private Animation m_GoAni;
    [SerializeField] private CShowTimeFx m_ShowTimeFx;
    /// <summary>
    /// One copy is created for each partner-selection message that arrives while selection is open.
    /// The copy is destroyed at once if it lacks a HeartBeatSelectEffect.
    /// </summary>
    [SerializeField] private GameObject m_SelectEffectPrefab;

    /// <summary>
    /// Only the absolute horizontal gap between this point and m_TGCheckPos is used: it is the
    /// distance a taigu ball covers in one ball-travel time.
    /// </summary>
    [SerializeField] private Transform m_TGBeginPos;
    [SerializeField] private Transform m_TGCheckPos;
    /// <summary>
    /// SetMatchEvent reads the x positions of these markers to convert distances on the traditional
    /// timeline into seconds. The begin-to-end span counts as one beat.
    /// </summary>
    [SerializeField] private Transform m_TraTimeLineShow;
    [SerializeField] private Transform m_TraTimeLineBegin;
    [SerializeField] private Transform m_TraTimeLineEnd;
    [SerializeField] private Transform m_TraCheckLine;
    [SerializeField] private Transform m_TraCheckEdgeRight;
    /// <summary>
    /// Shown only to spectators (non-dancers). The click handler OnClick_QuitRoom leaves the room.
    /// </summary>
    [SerializeField] private GameObject m_btnQuitRoom;

    /// <summary>
    /// 收到服务器选择伙伴消息之后为真。
    /// </summary>
    bool m_bAfterSelect = false;
    //控制是否显示选伙伴时间
    bool m_bIsStartSelect = false;
    /// <summary>
    /// Set by the timeline's select-time events. OnSelectPartner and ShowSelectBtn also need
    /// m_bIsStartSelect, which the server sets, so both signals must agree. InFreeTime returns
    /// false while this flag is set.
    /// </summary>
    bool m_bIsSelectTime = false;
    /// <summary>
    /// Set by the taigu and traditional timeline events. OnSyncRoundMark picks a bonus formula only
    /// when exactly one of the two flags is true. Select time and show time clear both flags, so no
    /// bonus is shown in those windows.
    /// </summary>
    bool m_bIsTaiguTime = false;
    bool m_bIsTranditionTime = false;
    /// <summary>
    /// Set only when the main player is on the winning team at room end. After that InFreeTime
    /// stays false.
    /// </summary>
    bool m_bIsShowWinner = false;

    /// <summary>
    /// One instance serves both StageInfo and StageDatail. SetMatchEvent reads every timing value
    /// from it.
    /// </summary>
    private CHeartBeatStageInfo mStageInfo = new CHeartBeatStageInfo();
    /// <summary>
    /// Ticked each frame with DeltaTime while the match runs. Seats are set at match begin and
    /// rearranged into teams when selection ends.
    /// </summary>
    private HeartBeatDancerPos m_HeartBeatDancerPos = new HeartBeatDancerPos();

    /// <summary>
    /// The last bonus level sent to the main player. HandleBeatMark reports and displays a level
    /// only when it differs from this value.
    /// </summary>
    ContinuousBeatBonus m_OldBeatBonus = ContinuousBeatBonus.None;

    /// <summary>
    /// The bonus earned in the last traditional round. While the taigu combo is nonzero it is the
    /// lowest level HandleBeatMark will show. It is reset to None the first time the shown level
    /// changes.
    /// </summary>
    ContinuousBeatBonus m_TraBeatBonus = ContinuousBeatBonus.None;
    //玩家个数(不含观众)
    int m_nPlayernCount = 0;
    /// <summary>
    /// Set at match begin together with the dancer count. If there is only one dancer and no
    /// audience, HandleBeatMark does not report effect changes to the server.
    /// </summary>
    int m_nAudienceCount = 0;
    /// <summary>
    /// Incremented once for each round reported by HandleRoundMarkTG or HandleRoundMarkTra.
    /// </summary>
    int m_nValidRound = 0;
    
    #endregion

    #region property
    /// <summary>
    /// Returns the same object as StageDatail, but typed as the base-class stage info.
    /// </summary>
    public override CMatchStageInfo StageInfo
    {
        get
        {
            return mStageInfo;
        }
    }

    /// <summary>
    /// 比赛阶段信息
    /// </summary>
    public CHeartBeatStageInfo StageDatail
    {
        get
        {
            return mStageInfo;
        }
    }

    #endregion

    /// <summary>
    /// Base initialisation runs first. The seven network handlers are then registered once, for the
    /// life of this component.
    /// </summary>
    public override void OnAwake()
    {
        // ReSharper disable RedundantBaseQualifier
        base.OnAwake();
        // ReSharper restore RedundantBaseQualifier
        RegistHeartBeatModelMsg();
    }

    /// <summary>
    /// The timeline animators and dancer positions advance only after the match starts. The base
    /// update runs every frame whatever the state.
    /// </summary>
    public override void OnUpdate()
    {
        if (IsStart)
        {
            m_TraAni.OnUpdate();
            m_TGAni.OnUpdate();
            m_HeartBeatDancerPos.OnUpdate(DeltaTime);
        }
        // ReSharper disable RedundantBaseQualifier
        base.OnUpdate();
        // ReSharper restore RedundantBaseQualifier
    }

    #region 网络相关
    /// <summary>
    /// 注册网络消息
    /// </summary>
    private void RegistHeartBeatModelMsg()
    {
        // Round-mark sync, room end, effect state, select begin, select end, partner choice and
        // sweet-value updates each get their own handler below.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark,
                        new NetMsgProcessor(OnSyncRoundMark));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc,
                new NetMsgProcessor(OnRoomEnd));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState,
                new NetMsgProcessor(OnEffectState));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeginToSelectPartner,
                new NetMsgProcessor(OnStartSelectTime));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndToSelectPartner,
                new NetMsgProcessor(OnEndSelectTime));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectPartner,
                new NetMsgProcessor(OnSelectPartner));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateSweetValue,
                new NetMsgProcessor(OnRefreshHeartBeatMark));
    }

    #endregion

    #region 设置比赛timeline
    /// <summary>
    /// Turns stage timing into timeline events, all in seconds from the timeline start. btime_1 is
    /// one beat and btime_2 the song offset. Events are added out of order, so the method ends with
    /// SortEvent. m_bIsDancer must already be set, because ball, bar and round events exist only
    /// for dancers.
    /// </summary>
    private void SetMatchEvent()
    {
        //每拍间隔
        float btime_1 = mStageInfo.RoundTime;
        //timeline偏移时间
        float btime_2 = mStageInfo.mOffset;

        // An adjust event one beat before the offset.
        AddAdjustTime(btime_2 - btime_1);

        // When mKSpeed is not 1, the begin marker moves so the begin-to-end span scales by
        // mKSpeed. For example, with End.x 10, Begin.x 2 and mKSpeed 0.5, the new Begin.x is 10 -
        // 8*0.5 = 6. Later distance-to-time conversions use this moved marker.
        if (!Mathf.Approximately(mStageInfo.mKSpeed, 1))
        {
            Vector3 fromroundpos = m_TraTimeLineBegin.position;
            fromroundpos.x = m_TraTimeLineEnd.position.x - (m_TraTimeLineEnd.position.x - m_TraTimeLineBegin.position.x) * mStageInfo.mKSpeed;
            m_TraTimeLineBegin.position = fromroundpos;
        }

        //timeline上从开始到结束的距离
        float TimeLineLen = m_TraTimeLineEnd.position.x - m_TraTimeLineBegin.position.x;
        //timeline上考核线偏移了一拍的距离
        float btime_4 = m_TraTimeLineEnd.position.x - m_TraCheckLine.position.x + (m_TraTimeLineShow.position.x - m_TraTimeLineBegin.position.x);

        //offset前拍子的countdown数
        int nCountDown = (int)(btime_2 / btime_1) - 1;
        //如果前部拍子数量不是整数, 则倒计时数量多1
        float fStumpTime = btime_2 - btime_1 * nCountDown;
        //倒计时开始
        AddCountDown(btime_2 - btime_1, MatchCountDown.Ready);
        //开始跳 心动配前部拍子数量是4拍
        float sttime_2 = btime_1 * 4;

        //开始跳
        if (btime_2 >= sttime_2)
        {
            // An offset of at least four beats lets the prepare-dance event fire exactly four
            // beats before it. For example, a 0.5 s beat and a 3 s offset give 1.0 s.
            AddPrepareDance(btime_2 - sttime_2);
        }
        else
        {
            // A shorter lead-in uses fStumpTime instead. nCountDown is floor(offset/beat) - 1, so
            // fStumpTime falls in [beat, 2*beat). For example, a 0.5 s beat and a 1.2 s offset
            // give nCountDown 1 and fStumpTime 0.7.
            AddPrepareDance(fStumpTime);
        }

        // The check-line distance btime_4 becomes seconds, because TimeLineLen spans one beat. For
        // example, a 0.5 s beat, TimeLineLen 8 and btime_4 4 add 0.25 s. From here on, btime_2 is
        // the base time for Go and for every phase window.
        btime_2 += btime_4 * btime_1 / TimeLineLen;
        //比赛开始
        AddCountDown(btime_2 - 0.3f, MatchCountDown.Go);

        // Dance start and match end use the absolute times from stage info, not the shifted
        // btime_2.
        AddStartDance(mStageInfo.mDanceTime);
        AddMatchEnd(mStageInfo.mMatchTime);

        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);


        // Beat numbers are 1-based: beat N starts (N-1) beats after btime_2. The stop-miss event
        // comes one beat earlier, but never before btime_2. For example, BeginTime 1 gives -beat,
        // which is clamped to 0.
        foreach (var st in mStageInfo.SelectTimeList)
        {
            float ftimeOut = btime_1 * (st.BeginTime - 2);
            if (ftimeOut < 0)
            {
                ftimeOut = 0.0f;
            }
            AddStopMissForSelectTime(btime_2 + ftimeOut);

            AddSelectTimeBegin(btime_2 + btime_1 * (st.BeginTime - 1));
            // A select window ends at the start of its EndTime beat, so the EndTime beat itself is
            // not inside the window.
            AddSelectTimeEnd(btime_2 + btime_1 * (st.EndTime - 1));
        }
        foreach (var tt in mStageInfo.TranditionalTimeList)
        {
            // A traditional window opens at the start of its BeginTime beat.
            AddTranditionalTimeBegin(btime_2 + btime_1 * (tt.BeginTime - 1));
            // It closes at beat EndTime rather than EndTime-1, one beat later than the
            // select-window rule, so its last beat is included.
            AddTranditionalTimeEnd(btime_2 + btime_1 * (tt.EndTime));
        }
        foreach (var tg in mStageInfo.TaiguTimeList)
        {
            // Taigu begins one beat earlier than the traditional rule, at BeginTime-2, and ends at
            // EndTime like a traditional window.
            AddTaiguTimeBegin(btime_2 + btime_1 * (tg.BeginTime - 2));
            AddTaiguTimeEnd(btime_2 + btime_1 * (tg.EndTime));
        }

        // Spectators skip this block, so they get no timeline speed, bars, balls or round events.
        if (m_bIsDancer)
        {
            // The timeline first moves at a speed that covers one span in fStumpTime. At
            // fStumpTime the OnAdjustSpeed event switches it to one span per beat.
            float fPerfectSpeed = TimeLineLen / fStumpTime;
            m_TraAni.TimeLineSpeed = fPerfectSpeed;
            fPerfectSpeed = TimeLineLen / btime_1;
            AddAdjustSpeed(fStumpTime, fPerfectSpeed);

            float roundover = 0.0f;
            // btime_5 is how long a mark takes, at one span per beat, to travel from the show line
            // to the right check edge. Each perfect round ends that long after it begins.
            float btime_5 = (m_TraCheckEdgeRight.position.x - m_TraTimeLineShow.position.x) * btime_1 / TimeLineLen;

            float maxMoveLength = Mathf.Abs(m_TGCheckPos.position.x - m_TGBeginPos.position.x);
            // A ball needs beat/mKSpeed seconds to cross. For example, a 0.5 s beat and mKSpeed 2
            // give 0.25 s; over a distance of 5 the ball speed is 20 units per second.
            float ballEvadePerBeatTime = btime_1 / mStageInfo.mKSpeed;
            float ftg_speed = maxMoveLength / ballEvadePerBeatTime;
            m_TGAni.BallSpeed = ftg_speed;

            // btime_3 is the time at which the next taigu bar or ball is placed. It starts one
            // ball-travel time before mOffset_2, so the ball reaches the check point on the beat.
            float btime_3 = mStageInfo.mOffset_2 - ballEvadePerBeatTime;
            // Lead-in bars go back one beat at a time and stop once the time is no longer above
            // one beat. For example, btime_3 3.0 and a 0.5 s beat give bars at 2.5, 2.0, 1.5 and
            // 1.0.
            for (float barTime = btime_3 - btime_1; barTime > btime_1; barTime -= btime_1)
            {
                AddRoundBar(barTime);
            }
            float fAdjust = 0.5f;
            float fdelay = 0.1f;
            int nroundempty = 0;
            int nStep = 0;
            // Rounds are taken in the map's enumeration order, and each key is the round's beat
            // number. nStep counts every entry and is the value InShowTime compares against
            // show-time beats.
            foreach (var round in mStageInfo.RoundInfoMap)
            {
                if (round.Value.m_RoundType == (byte)PHSRoundType.HSRound_Perfect)
                {
                    // A perfect round begins at its beat and ends btime_5 later. btime_3 is then
                    // re-based on mOffset_2 for that beat, and the run of empty rounds is cleared.
                    roundover = btime_2 + btime_1 * (round.Key - 1);
                    AddRound(roundover, roundover + btime_5, round.Key);
                    btime_3 = mStageInfo.mOffset_2 + btime_1 * (round.Key - 1);
                    nroundempty = 0;
                }
                else if (round.Value.m_RoundType == (byte)PHSRoundType.HSRound_Taigu)
                {
                    // An all-empty taigu round places nothing. It only moves btime_3 forward one
                    // beat and extends the empty run.
                    if (round.Value.m_TaiguInfo.m_bAllEmpty)
                    {
                        btime_3 += btime_1;
                        nroundempty++;
                    }
                    else
                    {
                        // A long empty run hides the UI for the beats beyond AdjustRound, inset
                        // 0.1 s at each end, unless this step lies in a show time. It also adds an
                        // adjust event 0.5 s before the next bar. For example, AdjustRound 2, 5
                        // empties, a 0.5 s beat and btime_3 10 hide the UI from 8.6 to 9.9 and
                        // adjust at 9.5.
                        if (nroundempty >= SystemSetting.AdjustRound)
                        {
                            int nemptyround = nroundempty - SystemSetting.AdjustRound;
                            float emptybegin = btime_3 - nemptyround * btime_1;
                            if (!InShowTime(nStep, mStageInfo.ShowTimeList))
                            {
                                AddHideUIBegin(emptybegin + fdelay);
                                AddHideUIEnd(btime_3 - fdelay);
                            }
                            AddAdjustTime(btime_3 - fAdjust);
                        }
                        nroundempty = 0;
                        AddRoundBar(btime_3);
                        if (round.Value.m_TaiguInfo != null && round.Value.m_TaiguInfo.BallList.Count > 0)
                        {
                            // The first pass counts the valid ball types, so that the last valid
                            // ball can be marked as the key ball.
                            int nball = 0;
                            foreach (var ballType in round.Value.m_TaiguInfo.BallList)
                            {
                                if (ballType > TaiguBallType.TaiguBall_None && ballType < TaiguBallType.TaiguBall_Count)
                                {
                                    nball++;
                                }
                            }
                            int nCurball = 0;
                            // Every list slot, valid or not, takes an equal share of the beat, so
                            // invalid entries leave gaps. For example, 4 slots in a 0.5 s beat are
                            // 0.125 s apart. If only slots 2 and 3 are valid, balls fall at +0.125
                            // and +0.25, and the second is the key ball.
                            float ftimeoffset = btime_1 / round.Value.m_TaiguInfo.BallList.Count;
                            foreach (var balltype in round.Value.m_TaiguInfo.BallList)
                            {
                                if (balltype > TaiguBallType.TaiguBall_None && balltype < TaiguBallType.TaiguBall_Count)
                                {
                                    nCurball++;
                                    bool bkeyball = nCurball == nball ? true : false;
                                    AddRoundBall(btime_3, balltype, bkeyball, round.Key);
                                }
                                btime_3 += ftimeoffset;
                            }
                        }
                        // After a taigu round, roundover is the time just past its last slot, one
                        // beat after the bar.
                        roundover = btime_3;
                    }
                }
                nStep++;
            }
            // The final round-over event comes 0.5 s after the last round's end plus btime_5. If
            // no round set roundover, it falls at btime_5 + 0.5.
            float finalover = roundover + btime_5 + 0.5f;
            AddRoundOver(finalover);
        }

        // Show windows are scheduled for spectators and dancers alike, using the same beat rule as
        // select windows.
        foreach (var sh in mStageInfo.ShowTimeList)
        {
            float ftimeOut = btime_1 * (sh.BeginTime - 2);
            if (ftimeOut < 0)
            {
                ftimeOut = 0.0f;
            }
            AddStopMissForShowTime(btime_2 + ftimeOut);

            AddShowTimeBegin(btime_2 + btime_1 * (sh.BeginTime - 1));
            AddShowTimeEnd(btime_2 + btime_1 * (sh.EndTime - 1));
        }

        // Sorting must happen after every add, because the events above were added phase by phase
        // rather than in time order.
        SortEvent();
    }

    /// <summary>
    /// 在秀迪时间内
    /// </summary>
    /// <param name="round"></param>
    /// <param name="showTimeList"></param>
    /// <returns></returns>
    private bool InShowTime(int round, List<HeartBeatShowTime> showTimeList)
    {
        // Both ends are inclusive and null entries are skipped. An empty list gives false.
        bool bInshowtime = false;
        HeartBeatShowTime showTime = null;
        for (int i = 0; i < showTimeList.Count; ++i)
        {
            showTime = showTimeList[i];
            if (showTime != null && round >= showTime.BeginTime && round <= showTime.EndTime)
            {
                bInshowtime = true;
                break;
            }
        }
        return bInshowtime;
    }

    /// <summary>
    /// 添加心动配首部阶段考核线持续发光事件
    /// </summary>
    /// <param name="ftime"></param>
    private void AddStopMissForShowTime(float ftime)
    {
        // Each Add helper queues a TimeLineElement whose m_functionName is the name of a handler
        // method in this class, stamped with the given time.
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStopMissForShowTime";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配选择时间内考核线持续发光事件
    /// </summary>
    /// <param name="ftime"></param>
    private void AddStopMissForSelectTime(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStopMissForSelectTime";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配选择时间开始事件
    /// </summary>
    /// <param name="fbegin"></param>
    private void AddSelectTimeBegin(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnSelectTimeBegin";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配选择时间结束事件
    /// </summary>
    /// <param name="fbegin"></param>
    private void AddSelectTimeEnd(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnSelectTimeEnd";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配传统阶段开始事件
    /// </summary>
    /// <param name="fbegin"></param>
    private void AddTranditionalTimeBegin(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnTranditionalTimeBegin";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配传统阶段结束事件
    /// </summary>
    /// <param name="fbegin"></param>
    private void AddTranditionalTimeEnd(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnTranditionalTimeEnd";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配太古时间开始事件
    /// </summary>
    /// <param name="fbegin"></param>
    private void AddTaiguTimeBegin(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnTaiguTimeBegin";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配太古时间结束事件
    /// </summary>
    /// <param name="fbegin"></param>
    private void AddTaiguTimeEnd(float fbegin)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnTaiguTimeEnd";
        tle.m_Time = fbegin;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配隐藏不必要空拍事件
    /// </summary>
    /// <param name="ftime"></param>
    private void AddHideUIBegin(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnHideUIBegin";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配隐藏不必要空拍事件透明恢复事件
    /// </summary>
    /// <param name="ftime"></param>
    private void AddHideUIEnd(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnHideUIEnd";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配首部阶段球事件
    /// </summary>
    /// <param name="ftime"></param>
    /// <param name="ballType"></param>
    /// <param name="keyBall"></param>
    /// <param name="index"></param>
    private void AddRoundBall(float ftime, TaiguBallType ballType, bool keyBall, int index)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBall";
        tle.m_Time = ftime;
        // The parameters are pushed as ball type, key flag, round index; whoever reads them needs
        // that same order.
        tle.pushParam(ballType);
        tle.pushParam(keyBall);
        tle.pushParam(index);
        AddEvent(tle);
    }


    /// <summary>
    /// 添加心动配首部阶段节拍条事件
    /// </summary>
    /// <param name="ftime"></param>
    private void AddRoundBar(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBar";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    /// <summary>
    /// 添加心动配首部阶段速度调整事件
    /// </summary>
    /// <param name="ftime"></param>
    /// <param name="speed"></param>
    private void AddAdjustSpeed(float ftime, float speed)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnAdjustSpeed";
        tle.m_Time = ftime;
        tle.pushParam(speed);
        AddEvent(tle);
    }


    /// <summary>
    /// 添加心动配开始首部阶段事件
    /// </summary>
    /// <param name="fbegin"></param>
    /// <param name="fend"></param>
    /// <param name="index"></param>
    private void AddRound(float fbegin, float fend, int index)
    {
        // Two events are created. Only OnRoundBegin carries the round index.
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBegin";
        tle.m_Time = fbegin;
        tle.pushParam(index);
        AddEvent(tle);

        tle = new TimeLineElement();
        tle.m_functionName = "OnRoundEnd";
        tle.m_Time = fend;
        AddEvent(tle);
    }

    /// <summary>
    /// 首部阶段结束
    /// </summary>
    private void OnRoundOver()
    {
        // Both input cameras are switched off once the dancer's last round is over.
        m_TraOperatorCam.SetActive(false);
        m_TGOperatorCam.SetActive(false);
    }


    #endregion

    #region timeline event
    private void OnMatchPrepare(bool isDancer)
    {
        // The dancer flag must be set before SetMatchEvent runs, because it decides which events
        // are built. The selection and winner flags are reset for the new match.
        m_bIsDancer = isDancer;

        m_MarkBoard.InitBoard();
        m_bAfterSelect = false;
        m_bIsStartSelect = false;
        m_bIsShowWinner = false;
        m_TraOperatorCam.SetActive(m_bIsDancer);
        m_TGOperatorCam.SetActive(false);
        m_btnQuitRoom.SetActive(!m_bIsDancer);
        SetMatchEvent();
    }

    private void OnMatchBegin()
    {
        // The counts are taken once per match. HandleBeatMark uses them to decide whether others
        // need effect reports.
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
        mMatchOpen = true;
        m_HeartBeatDancerPos.InitDancerPos();
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="tle"></param>
    void OnStartCountDown(TimeLineElement tle)
    {
        // Parameter 0 holds the countdown kind as a byte. Ready shows and plays the ready
        // animation; Go hides it and plays the go animation.
        MatchCountDown enumCountDown = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (enumCountDown == MatchCountDown.Ready)
        {
            m_ReadyAni.gameObject.SetActive(true);
            m_ReadyAni.Play();
        }
        else if (enumCountDown == MatchCountDown.Go)
        {
            m_ReadyAni.gameObject.SetActive(false);
            m_GoAni.gameObject.SetActive(true);
            m_GoAni.Play();
        }
    }

    void OnPrepareDance(TimeLineElement tle)
    {
        // Seats 0 through DancerPos_D inclusive are visited and empty seats are skipped. The
        // per-seat handlers below follow the same pattern.
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                target.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnStartDance(TimeLineElement tle)
    {
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                target.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnStopMissForSelectTime(TimeLineElement tle)
    {
    }

    void OnSelectTimeBegin(TimeLineElement tle)
    {
        // Both phase flags are cleared, so OnSyncRoundMark sends a None bonus during selection.
        // Both input cameras are also switched off.
        m_bIsSelectTime = true;
        m_bIsTaiguTime = false;
        m_bIsTranditionTime = false;
        m_TGOperatorCam.SetActive(false);
        m_TraOperatorCam.SetActive(false);
        m_SelectHideCam.enabled = false;
        m_EffectControl.OnSelectTimeBegin();
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                // Each dancer's rank display is reset to None before it is told that selection
                // began.
                target.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
                target.gameObject.SendMessage("OnSelectTimeBegin", SendMessageOptions.DontRequireReceiver);
            }
        }
        // The scene camera is fixed only when the player setting has not already fixed it.
        // OnSelectTimeEnd releases it under the same condition.
        if (!PlayerSetting.FixedCamera && CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraFixed(true);
        }
        // The buttons appear only if the server's begin-select message has already arrived. If it
        // comes later, OnStartSelectTime shows them.
        ShowSelectBtn();
    }
    void OnSelectTimeEnd(TimeLineElement tle)
    {
        m_bIsSelectTime = false;
        m_SelectHideCam.enabled = true;
        m_EffectControl.OnSelectTimeEnd();
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                target.gameObject.SendMessage("OnSelectTimeEnd", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (!PlayerSetting.FixedCamera && CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraFixed(false);
        }
        // Clears any camera focus, then hides the select buttons.
        SetCamera(null);
        HideSelectBtn();
    }

    void OnStopMissForShowTime(TimeLineElement tle)
    {
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        // The phase flags and input cameras are cleared here too, but m_bIsSelectTime is left as
        // it is.
        m_bIsTaiguTime = false;
        m_bIsTranditionTime = false;
        m_TGOperatorCam.SetActive(false);
        m_TraOperatorCam.SetActive(false);
        if (m_ShowTimeFx != null)
        {
            m_ShowTimeFx.Play();
        }

        // Effect 2 is shown whenever the left team has not won, including when no team has.
        if (RoomData.IsHeartBeatWinner((byte)HeartBeatTeam.LEFT))
        {
            m_EffectControl.OnShowTimeBegin(1);
        }
        else
        {
            m_EffectControl.OnShowTimeBegin(2);
        }
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                // Each dancer is told whether its seat holds a top mark on the board.
                target.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
                target.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
        }
    }

    void OnShowTimeEnd(TimeLineElement tle)
    {
        m_EffectControl.OnShowTimeEnd();
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                // Unlike the other calls, this one uses RequireReceiver, so Unity reports an error
                // if no component on the dancer handles OnEndShowTime.
                target.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.SendMessage("OnEndShowTime");
        }
    }

    void OnTranditionalTimeBegin(TimeLineElement tle)
    {
        m_bIsTranditionTime = true;
        // Only dancers get the input camera; for spectators the flag is set without it.
        m_TraOperatorCam.SetActive(m_bIsDancer);
    }

    void OnTranditionalTimeEnd(TimeLineElement tle)
    {
        m_bIsTranditionTime = false;
        m_TraOperatorCam.SetActive(false);
    }

    void OnTaiguTimeBegin(TimeLineElement tle)
    {
        m_bIsTaiguTime = true;
        m_TGOperatorCam.SetActive(m_bIsDancer);
    }

    void OnTaiguTimeEnd(TimeLineElement tle)
    {
        m_bIsTaiguTime = false;
        m_TGOperatorCam.SetActive(false);
    }

    void OnPlayAnimation(TimeLineElement tle)
    {
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                // The whole timeline element is passed on, so each dancer reads the animation
                // parameters itself.
                target.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnBlendAnimation(TimeLineElement tle)
    {
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                target.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnRemoveAnimation(TimeLineElement tle)
    {
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                target.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    #endregion

    void ShowSelectEffect(Transform fromTrans, Transform toTrans)
    {
        // The effect spawns at the selector's position and is sent toward the partner's transform
        // through StartSpringPos.
        GameObject selectEffect = (GameObject)Instantiate(m_SelectEffectPrefab, fromTrans.position, Quaternion.identity);
        if (selectEffect != null)
        {
            HeartBeatSelectEffect effectControl = selectEffect.GetComponent<HeartBeatSelectEffect>();
            if (effectControl != null)
            {
                effectControl.StartSpringPos(toTrans);
            }
            else
            {
                Destroy(selectEffect);
            }
        }
    }

    void ShowSelectBtn()
    {
        // Both the timeline window and the server's go-ahead are needed. Either one, whichever
        // comes second, shows the buttons.
        if (m_bIsSelectTime && m_bIsStartSelect)
        {
            m_SelectControl.ShowSelectItem();
        }
    }

    void HideSelectBtn()
    {
        m_SelectControl.HideSelectItem();
    }

    void ShowSelectEndEffect()
    {
        m_SelectControl.ShowSelectEffect();
    }

    void SetCamera(Transform trans)
    {
        // A null transform drops the focus; any other transform focuses the scene camera on it.
        // Nothing happens without a current scene.
        if (CSceneBehaviour.Current != null)
        {
            if (trans != null)
            {
                CSceneBehaviour.Current.CameraInFocus(trans);
            }
            else
            {
                CSceneBehaviour.Current.CameraNoFocus();
            }
        }
    }

    #region 网络相关
    /// <summary>
    /// 第几拍 拍分数同步(大师等级同步)
    /// </summary>
    /// <param name="msgbase"></param>
    void OnSyncRoundMark(GameMsgBase msgbase)
    {
        // Messages of another type fail the cast and are ignored.
        GameMsg_S2C_SyncRoundMark msg = msgbase as GameMsg_S2C_SyncRoundMark;
        if (msg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
            // After selection ends, marks are shown on the heartbeat board instead of the normal
            // board.
            if (m_bAfterSelect)
            {
                m_MarkBoard.RefreshHeartBeatMark(msg.m_nDancerPos);
            }
            else
            {
                m_MarkBoard.RefreshMark(msg.m_nDancerPos);
            }
            PlayerBase target = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
            if (target != null)
            {
                ContinuousBeatBonus bonus = ContinuousBeatBonus.None;
                // m_nSpecial counts as a taigu combo or as a perfect count, depending on the
                // phase. If neither phase, or both, is active, a None bonus is sent.
                if (m_bIsTaiguTime && !m_bIsTranditionTime)
                {
                    bonus = CalcuTaiguComboBonus(msg.m_nSpecial);
                }
                else if (m_bIsTranditionTime && !m_bIsTaiguTime)
                {
                    bonus = CommonFunc.CalcuPerfectBonus(msg.m_nSpecial);
                }
                target.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// 比赛结束通知回调
    /// </summary>
    /// <param name="msgbase"></param>
    protected override void OnRoomEnd(GameMsgBase msgbase)
    {
        // For spectators the first room-end closes the match and stops the music. Dancers keep
        // mMatchOpen as it is.
        if (!m_bIsDancer && mMatchOpen)
        {
            mMatchOpen = false;
            ClearMusic();
        }

        // A player who has quit goes back to the lobby. Otherwise settlement runs only once the
        // match is closed.
        if (RoomData.HasQuit)
        {
            BackToLobby();
        }
        else if (!mMatchOpen)
        {
            {
                // Ends as the team of the last winning dancer found, or NONE if no dancer's team
                // has won.
                HeartBeatTeam nWinnerTeam = HeartBeatTeam.NONE;
                for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
                {
                    PlayerBase target = RoomData.GetRoomPlayerByPos(i);
                    if (target != null)
                    {
                        bool bWinner = false;
                        PrideLor.Client.Logic.Room.RoomPlayer roomplayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                        if (RoomData.IsHeartBeatWinner((byte)roomplayer.HBTeam))
                        {
                            bWinner = true;
                            nWinnerTeam = roomplayer.HBTeam;
                        }
                        ShowSettleDown(false);
                        target.gameObject.SendMessage("OnEndAction", bWinner, SendMessageOptions.DontRequireReceiver);
                        // Only the main player gets the win or lose clip, and only a winning main
                        // player sets m_bIsShowWinner.
                        if (PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(target.RoleAttr.RoleID))
                        {
                            AudioClip endClip = bWinner ? WinClip : LoseClip;
                            target.gameObject.SendMessage("OnEndCheer",
                           endClip, SendMessageOptions.DontRequireReceiver);
                            if (bWinner)
                            {
                                m_bIsShowWinner = true;
                            }
                        }
                    }
                }

                // The heartbeat UI is hidden before the winner effect plays for the team found
                // above.
                UIMgr.HideUI(UIFlag.ui_heartbeat);
                m_EffectControl.ShowWinnerEffect((byte)nWinnerTeam);
            }
        }
    }
    /// <summary>
    /// 收到拍变化通知
    /// </summary>
    /// <param name="msgbase"></param>
    private void OnEffectState(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncEffectState msg = msgbase as GameMsg_S2C_SyncEffectState;
        if (msg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
            if (m_bAfterSelect)
            {
                m_MarkBoard.RefreshHeartBeatMark(msg.m_nDancerPos);
            }
            else
            {
                m_MarkBoard.RefreshMark(msg.m_nDancerPos);
            }
            PlayerBase target = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
            if (target != null)
            {
                // Unlike OnSyncRoundMark, this handler always uses the taigu combo formula,
                // whatever the phase.
                ContinuousBeatBonus bonus = CalcuTaiguComboBonus(msg.m_nSpecial);
                target.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// 开始选伙伴时间
    /// </summary>
    /// <param name="msgbase"></param>
    void OnStartSelectTime(GameMsgBase msgbase)
    {
        // The server's go-ahead. If the timeline's select window is already open, the buttons
        // appear now.
        m_bIsStartSelect = true;
        ShowSelectBtn();
    }

    /// <summary>
    /// 结束选伙伴时间
    /// </summary>
    /// <param name="msgbase"></param>
    void OnEndSelectTime(GameMsgBase msgbase)
    {
        m_bIsStartSelect = false;
        // From here on, mark refreshes use the heartbeat board. ShowSelectEndEffect is handed to
        // HeartBeatTeamPos as its callback.
        m_bAfterSelect = true;
        HideSelectBtn();
        for (int i = 0; i <= (int)DancerPos.DancerPos_D; ++i)
        {
            PlayerBase target = RoomData.GetRoomPlayerByPos(i);
            if (target != null)
            {
                target.gameObject.SendMessage("OnSelectTimeEndMsg", SendMessageOptions.DontRequireReceiver);
            }
        }
        m_HeartBeatMark.InitHeartBeatMark();
        m_MarkBoard.InitHeartBeatMarkBoard();
        m_HeartBeatDancerPos.HeartBeatTeamPos(ShowSelectEndEffect);
    }

    /// <summary>
    /// 选伙伴
    /// </summary>
    /// <param name="msgbase"></param>
    void OnSelectPartner(GameMsgBase msgbase)
    {
        // The effect is shown only while both selection flags are set. Players whose IDs cannot be
        // found are ignored.
        if (m_bIsStartSelect && m_bIsSelectTime)
        {
            GameMsg_S2C_SelectPartner msg = msgbase as GameMsg_S2C_SelectPartner;
            if (msg != null)
            {
                PlayerBase p1 = RoomData.GetRoomPlayerByID(msg.m_SelectorID);
                PlayerBase p2 = RoomData.GetRoomPlayerByID(msg.m_PartnerID);
                if (p1 != null && p2 != null)
                {
                    ShowSelectEffect(p1.cachedTransform, p2.cachedTransform);
                }
            }
        }
    }

    void OnRefreshHeartBeatMark(GameMsgBase msgbase)
    {
        // The message content is not read; the mark is simply recomputed.
        m_HeartBeatMark.SetHeartBeatMark();
    }

    #endregion

    #region 公共操作

    public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
    {
        // The local mark is stored before the board refresh, so the refresh shows it.
        if (PrideLor.Client.Logic.Room.RoomData.Me != null)
        {
            PrideLor.Client.Logic.Room.RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
            if (m_bAfterSelect)
            {
                m_MarkBoard.RefreshHeartBeatMark(PrideLor.Client.Logic.Room.RoomData.Me.RolePos);
            }
            else
            {
                m_MarkBoard.RefreshMark(PrideLor.Client.Logic.Room.RoomData.Me.RolePos);
            }
        }

        // While the combo is nonzero, the shown level never drops below the last traditional
        // bonus. For example, combo 12 gives Lv2, but if m_TraBeatBonus is Lv3 the level is raised
        // to Lv3.
        ContinuousBeatBonus curBonus = CalcuTaiguComboBonus(comboCount.Value);
        if (comboCount.Value != 0 && curBonus < m_TraBeatBonus)
        {
            curBonus = m_TraBeatBonus;
        }
        // Only a change is acted on. The traditional floor is cleared, the server is told when
        // anyone else is in the room, and the main player's effect is updated.
        if (m_OldBeatBonus != curBonus)
        {
            m_TraBeatBonus = ContinuousBeatBonus.None;
            m_OldBeatBonus = curBonus;
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                GameMsg_C2S_ReportEffectChange req = new GameMsg_C2S_ReportEffectChange(
                    PrideLor.Client.Logic.Room.RoomData.Me.MarkInfo.Mark,
                    comboCount.Value, (byte)round, PrideLor.Client.Logic.Room.RoomData.CheckKey);
                PrideLor.Client.Network.NetworkMgr.SendMsg(req);
            }

            var mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                mainPlayer.gameObject.SendMessage("OnBonusEffect", curBonus, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("CHeartBeatMatch HandleBeatMark, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// Unlike the traditional handler, this one does not update the local mark. It only reports the
    /// round, with each rank sent as a byte.
    /// </summary>
    public void HandleRoundMarkTG(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
    {
        m_nValidRound++;
        GameMsg_C2S_ReportRoundMark req = new GameMsg_C2S_ReportRoundMark();
        req.m_nRound = (byte)round;
        req.m_nKeyRank = (byte)keyRank.Value;
        req.m_nMark = (uint)roundMark.Value;
        foreach (WrappedInt rank in roundRank)
        {
            req.m_lstRoundRank.Add((byte)rank.Value);
        }
        req.m_strMD5Code = PrideLor.Client.Logic.Room.RoomData.CheckKey;
        PrideLor.Client.Network.NetworkMgr.SendMsg(req);
    }

    public void HandleRoundMarkTra(int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount)
    {
        // The local mark is updated and the board refreshed before the round report is sent.
        m_nValidRound++;
        if (PrideLor.Client.Logic.Room.RoomData.Me != null)
        {
            PrideLor.Client.Logic.Room.RoomData.Me.MarkInfo.ObtainMark(round, (uint)roundMark.Value);
            if (m_bAfterSelect)
            {
                m_MarkBoard.RefreshHeartBeatMark(PrideLor.Client.Logic.Room.RoomData.Me.RolePos);
            }
            else
            {
                m_MarkBoard.RefreshMark(PrideLor.Client.Logic.Room.RoomData.Me.RolePos);
            }
        }
        GameMsg_C2S_ReportRoundMark req = new GameMsg_C2S_ReportRoundMark() { m_nRound = (byte)round, m_nKeyRank = (byte)rank.Value, m_nMark = (uint)roundMark.Value, m_lstRoundRank = { (byte)rank.Value }, m_strMD5Code = PrideLor.Client.Logic.Room.RoomData.CheckKey };
        PrideLor.Client.Network.NetworkMgr.SendMsg(req);

        var mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            ContinuousBeatBonus curBonus = CommonFunc.CalcuPerfectBonus(nContinuousPCount);
            // Both fields get the perfect bonus, so HandleBeatMark does not resend this level and
            // uses it as the lowest level while a combo lasts.
            m_TraBeatBonus = curBonus;
            m_OldBeatBonus = curBonus;
            mainPlayer.gameObject.SendMessage("OnBonusEffect", curBonus, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("CHeartBeatMatch HandleRoundMarkTra,PlayerBase can not be null.");
        }
    }

    /// <summary>
    /// Matches exact counts only. For example, 30 gives Lv3, but 31 gives None, so only the moment
    /// a threshold is reached counts.
    /// </summary>
    public static ContinuousBeatBonus CalcuTaiguComboStep(int comboCount)
    {
        ContinuousBeatBonus ret = ContinuousBeatBonus.None;
        if (comboCount == 80)
        {
            ret = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount == 50)
        {
            ret = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount == 30)
        {
            ret = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount == 10)
        {
            ret = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount == 5)
        {
            ret = ContinuousBeatBonus.Lv1;
        }
        return ret;
    }

    /// <summary>
    /// Returns the highest threshold reached. For example, 49 gives Lv3, 80 or more gives Lv5, and
    /// anything below 5, negatives included, gives None.
    /// </summary>
    public static ContinuousBeatBonus CalcuTaiguComboBonus(int comboCount)
    {
        ContinuousBeatBonus ret = ContinuousBeatBonus.None;
        if (comboCount >= 80)
        {
            ret = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount >= 50)
        {
            ret = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount >= 30)
        {
            ret = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount >= 10)
        {
            ret = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount >= 5)
        {
            ret = ContinuousBeatBonus.Lv1;
        }
        return ret;
    }


    /// <summary>
    /// 退出房间
    /// </summary>
    private void OnClick_QuitRoom()
    {
        // Hands the request to the inherited OnQuitRoom.
        OnQuitRoom();
    }


    public override bool InFreeTime()
    {
        // Free time means outside any select window and before a win is shown.
        return !m_bIsSelectTime && !m_bIsShowWinner;
    }

    #endregion
}
