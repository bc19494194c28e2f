/*
 * Runs the traditional match screen on top of CMatchBase. It registers its server handlers on
 * awake. When the match is prepared, it turns the stage's offset, round time and speed factor into
 * timed events: countdowns, rounds and show-time windows, each naming the handler method that
 * receives it. Round results arrive in two ways: HandleRoundMark handles the local player and also
 * reports to the server, while OnSyncRoundMark handles other dancers' marks sent by the server.
 * Both update the mark board, the lead dancer and the player effects. Two show-time flags, set by
 * timeline events, hold back rank animations from one round before a show time until it ends.
 */
using HutongGames.PlayMaker;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.DanceGroup;

public class CTranditionalMatch : CMatchBase
{
    /// <summary>
    /// Created empty here and returned by both StageInfo and StageDatail. SetMatchEvent reads its
    /// offset, round time, speed factor, rounds and show times.
    /// </summary>
    private CTranditionalStageInfo mStageInfo = new CTranditionalStageInfo();

    [SerializeField]
    private CTranditionalAnimation m_Ani;

    [SerializeField]
    private Camera m_OperatorCam;

    [SerializeField]
    private Transform m_TimeLineShow;

    [SerializeField]
    private Transform m_TimeLineBegin;

    [SerializeField]
    private Transform m_TimeLineEnd;

    [SerializeField]
    private Transform m_CheckLine;

    [SerializeField]
    private Transform m_CheckEdgeRight;

    [SerializeField]
    private GameObject m_btnQuitRoom;

    /// <summary>
    /// mIsShowTime is true between OnShowTimeBegin and OnShowTimeEnd. bStopMissForShowTime is set
    /// one round earlier by OnStopMissForShowTime and cleared at the same end. While either flag is
    /// set, rank animations are not sent to players.
    /// </summary>
    private bool mIsShowTime = false;
    private bool bStopMissForShowTime = false;
    CMatchLeadDance mLeadDance = new CMatchLeadDance();

    private int m_nValidRound = 0;     //标记实际有操作的回合数

    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }

    public CTranditionalStageInfo StageDatail
    {
        get { return mStageInfo; }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        RegistTranditionalMsg();
    }

    /// <summary>
    /// The animation and the lead dance advance only after IsStart. The base update runs afterwards
    /// on every frame.
    /// </summary>
    public override void OnUpdate()
    {
        if (IsStart)
        {
            m_Ani.OnUpdate();
            mLeadDance.OnUpdate(DeltaTime);
        }
        base.OnUpdate();
    }

    /// <summary>
    /// Three end messages share OnRoomEnd. The challenge stage end goes through
    /// OnGetChallengeStageEnd, which may fall back to OnRoomEnd.
    /// </summary>
    private void RegistTranditionalMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChallengeStageEnd, OnGetChallengeStageEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageMultiEnd, OnRoomEnd);
    }

    /// <summary>
    /// Converts screen distances on the time line into seconds. The line crosses totalDis in one
    /// RoundTime, so a distance d takes d * RoundTime / totalDis seconds. m_bIsDancer must be set
    /// first, since only dancers get round and speed events.
    /// </summary>
    private void SetMatchEvent()
    {
        float RoundTime = mStageInfo.RoundTime;

        //初始化时间线
        float add = mStageInfo.mOffset;

        // A speed factor other than 1 moves the begin marker so the track becomes kSpeed times as
        // long. With begin at x 0, end at x 10 and kSpeed 0.5, begin moves to x 5.
        if (!Mathf.Approximately(mStageInfo.mKSpeed, 1f))
        {
            Vector3 pos = m_TimeLineBegin.position;
            pos.x = m_TimeLineEnd.position.x - (m_TimeLineEnd.position.x - m_TimeLineBegin.position.x) * mStageInfo.mKSpeed;
            m_TimeLineBegin.position = pos;
        }

        float totalDis = m_TimeLineEnd.position.x - m_TimeLineBegin.position.x;

        // Sum of the span from the check line to the end marker and the span from the begin marker
        // to the show marker. It is turned into a delay further down.
        float totalDisToBegin = m_TimeLineEnd.position.x - m_CheckLine.position.x + (m_TimeLineShow.position.x - m_TimeLineBegin.position.x);
        // PrepareDance is the offset minus all but one whole round, so for a non-negative offset
        // it lies between one and two rounds. Offset 11 with RoundTime 2 gives PrepareCount 4 and
        // PrepareDance 3. An offset below one round gives PrepareCount -1, so PrepareDance is the
        // offset plus one round.
        int PrepareCount = (int)(add / RoundTime) - 1;
        float PrepareDance = add - RoundTime * PrepareCount;

        // Ready sounds one round before the offset time.
        AddCountDown(add - RoundTime, MatchCountDown.Ready);

        // With at least four rounds of offset, the prepare dance starts four rounds before the
        // offset. Otherwise it starts at PrepareDance.
        float prepareTime = RoundTime * 4;
        if (add >= prepareTime)
        {
            AddPrepareDance(add - prepareTime);
        }
        else
        {
            AddPrepareDance(PrepareDance);
        }

        // From here, add is the time round 1 begins: the offset plus the travel time over
        // totalDisToBegin. With RoundTime 2, totalDis 10 and totalDisToBegin 5, that adds one
        // second. Go sounds 0.3 seconds earlier.
        add += totalDisToBegin * RoundTime / totalDis;
        AddCountDown(add - 0.3f, MatchCountDown.Go);
        AddStartDance(mStageInfo.mDanceTime);
        AddMatchEnd(mStageInfo.mMatchTime);
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);
        if (m_bIsDancer)
        {
            // The dancer's local line first crosses the whole track in PrepareDance seconds. That
            // crossing ends exactly when the OnAdjustSpeed event at PrepareDance sets the regular
            // speed of one track per round.
            float adjustSpeed = totalDis / PrepareDance;
            m_Ani.TimeLineSpeed = adjustSpeed;  //修改本地动画时间线

            adjustSpeed = totalDis / RoundTime;
            AddAdjustSpeed(PrepareDance, adjustSpeed);

            float lastBeginTime = 0;
            // delta is the time the line needs from the show marker to the right check edge, which
            // is how long each round stays open after it begins.
            float delta = (m_CheckEdgeRight.position.x - m_TimeLineShow.position.x) * RoundTime / totalDis;

            // Round k begins k - 1 rounds after add, so with add 3 and RoundTime 2, round 5 opens
            // at 11. RoundOver comes half a second after the end of the entry enumerated last.
            // With no rounds, it falls at delta plus 0.5.
            foreach (KeyValuePair<int, TranditionalRoundInfo> kv in mStageInfo.RoundInfoMap)
            {
                lastBeginTime = add + RoundTime * (kv.Key - 1);
                AddRound(lastBeginTime, lastBeginTime + delta, kv.Key);
            }
            float RoundOverTime = lastBeginTime + delta + 0.5f;
            AddRoundOver(RoundOverTime);
        } 
        
        //addShowTimeTideTime
        foreach (CTranditionShowTime time in mStageInfo.ShowTimeList)
        {
            // The miss stop starts one round before the show time, clamped to add for a show time
            // in round 1. BeginTime 5 puts the stop at add + 3 rounds and the show time at add + 4
            // rounds; EndTime 8 ends both at add + 7 rounds.
            int fixTimeMiss = time.BeginTime - 2;
            if (fixTimeMiss < 0)
            {
                fixTimeMiss = 0;
            }
            AddStopMissForShowTime(add + RoundTime * fixTimeMiss);
            AddShowTimeBegin(add + RoundTime * (time.BeginTime - 1));
            AddShowTimeEnd(add + RoundTime * (time.EndTime - 1));
        }

        // The events above are queued out of time order, with show-time events last, so sorting
        // happens once every event is in.
        SortEvent();
    }

    /// <summary>
    /// Each helper builds a TimeLineElement. Its function name is the handler that receives it, and
    /// that handler reads back the pushed params; the time is in the same seconds as add.
    /// </summary>
    private void AddAdjustSpeed(float ftime, float speed)
    {
        TimeLineElement element = new TimeLineElement();
        element.m_functionName = "OnAdjustSpeed";
        element.m_Time = ftime;
        element.pushParam(speed);
        AddEvent(element);
    }

    private void AddStopMissForShowTime(float ftime)
    {
        TimeLineElement element = new TimeLineElement();
        element.m_functionName = "OnStopMissForShowTime";
        element.m_Time = ftime;
        AddEvent(element);
    }

    /// <summary>
    /// The begin event carries the round index; the end event carries no parameter.
    /// </summary>
    private void AddRound(float fbegin, float fend, int index)
    {
        TimeLineElement element = new TimeLineElement();
        element.m_functionName = "OnRoundBegin";
        element.m_Time = fbegin;
        element.pushParam(index);
        AddEvent(element);

        element = new TimeLineElement();
        element.m_functionName = "OnRoundEnd";
        element.m_Time = fend;
        AddEvent(element);
    }

    /// <summary>
    /// Hides the operator camera, which OnMatchPrepare turned on only for dancers.
    /// </summary>
    private void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
    }

    /// <summary>
    /// m_bIsDancer is set before SetMatchEvent, which relies on it to decide whether round and
    /// speed events are queued. Dancers see the operator camera; non-dancers get the quit button.
    /// </summary>
    private void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_OperatorCam.gameObject.SetActive(isDancer);
        m_btnQuitRoom.SetActive(!m_bIsDancer);
        SetMatchEvent();
    }

    private void OnMatchBegin()
    {
        mMatchOpen = true;
        mLeadDance.InitLead();
    }

    /// <summary>
    /// Applies another dancer's round mark sent by the server; a message of any other type is
    /// ignored. The rank animation is held back during a show time or its lead-in, but the bonus
    /// effect from m_nSpecial is always sent.
    /// </summary>
    private void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = msgbase as GameMsg_S2C_SyncRoundMark;
        if (msg != null)
        {
            RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
            m_MarkBoard.RefreshMark(msg.m_nDancerPos);

            bool bTopMark = m_MarkBoard.IsTopMark(msg.m_nDancerPos);
            if (bTopMark)
            {
                mLeadDance.UpdateLead(msg.m_nDancerPos);
            }

            var player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
            if (player != null)
            {
                ContinuousBeatBonus bonus = CommonFunc.CalcuPerfectBonus(msg.m_nSpecial);
                if (!mIsShowTime && !bStopMissForShowTime) 
                {
                    player.gameObject.SendMessage("OnRankAction", (BeatResultRank)msg.m_nRank, SendMessageOptions.DontRequireReceiver);
                }
                player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// m_nResType 0 ends normally through OnRoomEnd. Types 1 to 3 each show their own tip, and only
    /// type 1 also routes the return to the dance group UI. Any other value shows the box with
    /// empty text. The box is given ChallengeToWorld and backToWorldData. Without score info, the
    /// player goes straight back to the world.
    /// </summary>
    private void OnGetChallengeStageEnd(GameMsgBase msg)
    {
        if (DanceGroupChallengeData.m_ScoreInfo != null)
        {
            if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)
            {
                OnRoomEnd(msg);
            }
            else
            {
                string strTips = string.Empty;
                BackToWorldData backToWorldData = new BackToWorldData();
                if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
                {
                    strTips = SystemTips.GetTipsContent("Challenge_StageEndClose");
                    ChallengeSwitchInfo switchInfo = new ChallengeSwitchInfo(UIFlag.ui_mydancegroup, null);
                    backToWorldData.m_SecondFlagToWorld = switchInfo;
                }
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
                {
                    strTips = SystemTips.GetTipsContent("Challenge_StageEndKickOut");
                }
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
                {
                    strTips = SystemTips.GetTipsContent("Challenge_StageEndRemoved");
                }
                TipsBoxMgr.ShowOKTipsBox(strTips, ChallengeToWorld, backToWorldData);
            }
        }
        else
        {
            BackToWorldData backToWorldData = new BackToWorldData();
            ChallengeToWorld(backToWorldData);
        }
    }

    /// <summary>
    /// The argument must be a BackToWorldData, or the cast throws. The room and the challenge score
    /// are cleared before the switch to the world scene.
    /// </summary>
    void ChallengeToWorld(object ob)
    {
        BackToWorldData backToWorldData = (BackToWorldData)ob;
        RoomData.DestroyRoom();
        DanceGroupChallengeData.ClearChallengeScoreInfo();
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backToWorldData));
    }

    /// <summary>
    /// Handles a round judged locally. It counts the round, records the mark, refreshes the board
    /// and lead, then reports to the server with the room check key. Round and rank are sent as
    /// bytes and the mark as uint.
    /// </summary>
    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt rank,int nContinuousPCount)
    {
        m_nValidRound++;

        RoomData.Me.MarkInfo.ObtainMark(round, (uint)roundMark.Value);
        m_MarkBoard.RefreshMark(RoomData.Me.RolePos);

        bool bTopMark = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
        if (bTopMark)
        {
            mLeadDance.UpdateLead(RoomData.Me.RolePos);
        }      

        // The rank fills m_nKeyRank and is also the only entry of m_lstRoundRank.
        GameMsg_C2S_ReportRoundMark reportAction = new GameMsg_C2S_ReportRoundMark();
        reportAction.m_nRound = (byte)round;
        reportAction.m_nKeyRank = (byte)rank.Value;
        reportAction.m_nMark = (uint)roundMark.Value;
        reportAction.m_lstRoundRank.Add((byte)rank.Value);
        reportAction.m_strMD5Code = RoomData.CheckKey;
        reportAction.m_nRoomType = (byte)RoomData.RoomType;
        NetworkMgr.SendMsg(reportAction);
        
        // The same show-time rule as OnSyncRoundMark applies: the rank animation is skipped, the
        // bonus effect is not.
        if (!mIsShowTime && !bStopMissForShowTime)
        {
            CommonLogicData.MainPlayer.gameObject.SendMessage("OnRankAction", (BeatResultRank)(byte)rank.Value, SendMessageOptions.DontRequireReceiver);
        }
        ContinuousBeatBonus bonus = CommonFunc.CalcuPerfectBonus(nContinuousPCount);
        CommonLogicData.MainPlayer.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
    }

    private void OnStopMissForShowTime(TimeLineElement tle)
    {
        bStopMissForShowTime = true;
    }

    /// <summary>
    /// Tells the players at positions 0 to 3 whether each holds the top mark; empty positions are
    /// skipped.
    /// </summary>
    private void OnShowTimeBegin(TimeLineElement tle)
    {
        mIsShowTime = true;
        for (int i = 0; i < 4; ++i)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            var player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                // RequireReceiver makes Unity log an error for a player with no OnEndShowTime
                // handler. Both flags clear together afterwards, ending the miss stop too.
                player.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }
        mIsShowTime = false;
        bStopMissForShowTime = false;
    }

    /// <summary>
    /// Handler for the quit button, which is shown only to non-dancers.
    /// </summary>
    void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }

    public override UIFlag WndID
    {
        get { return UIFlag.ui_tranditional; }
    }
}
