using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

/// <summary>
/// The taigu mode's match. The balls of the stage's rounds run from the begin point to the check
/// point, one round in a round's time (faster by the stage's KSPEED), as the heart-beat mode's drum
/// rounds do (CHeartBeatTGAni): a drum beat (TaiguDrumBeat's OnDrumDown) judges the lead ball by its
/// distance from the check point, a wrong drum or a ball past the check area is a miss, and the last
/// ball of a round reports the round's mark to the server. The combo rules are shared with the
/// heart-beat mode's drum rounds.
/// </summary>
public class CTaiguMatch : CMatchBase
{
    [SerializeField]
    private Transform m_BeginPos;
    [SerializeField]
    private Transform m_CheckPos;
    [SerializeField]
    private Transform m_CheckEdgeRight;
    /// <summary>
    /// The balls' parent; it moves on with the music, carrying the balls.
    /// </summary>
    [SerializeField]
    private GameObject m_BallCaptain;
    /// <summary>
    /// Slot i is the ball of TaiguBallType i + 1.
    /// </summary>
    [SerializeField]
    private GameObject[] m_arrBallPrefab;
    [SerializeField]
    private TaiguCombo m_BeatCombo;

    private CTaiguStageInfo mStageInfo = new CTaiguStageInfo();
    private CTaiguBeatResult mBeatResult = new CTaiguBeatResult();
    private Queue<TaiguDrumBall> mUsingBalls = new Queue<TaiguDrumBall>();
    private float mBallSpeed = 0f;
    private ContinuousBeatBonus m_OldBeatBonus = ContinuousBeatBonus.None;
    private int m_nPlayernCount = 0;
    private int m_nAudienceCount = 0;

    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }

    public override UIFlag WndID
    {
        get { return UIFlag.ui_taigu; }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
    }

    /// <summary>
    /// The balls move with the clock; the lead ball past the check area is a miss.
    /// </summary>
    public override void OnUpdate()
    {
        base.OnUpdate();
        if (IsStart && m_bIsDancer)
        {
            Vector3 pos = m_BallCaptain.transform.position;
            pos.x = m_BeginPos.position.x + mBallSpeed * CurrentTime;
            m_BallCaptain.transform.position = pos;
            if (mUsingBalls.Count > 0 && mUsingBalls.Peek().transform.position.x > m_CheckEdgeRight.position.x)
            {
                HandleBeat(false, 0f);
            }
        }
    }

    private void SetMatchEvent()
    {
        float roundTime = mStageInfo.RoundTime;
        float offset = mStageInfo.mOffset;
        AddCountDown(offset - roundTime, MatchCountDown.Ready);
        AddAdjustTime(offset - roundTime);
        AddCountDown(offset - 0.3f, MatchCountDown.Go);
        AddPrepareDance(offset >= roundTime * 4 ? offset - roundTime * 4 : offset - roundTime);
        AddStartDance(mStageInfo.mDanceTime);
        AddMatchEnd(mStageInfo.mMatchTime);
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        if (m_bIsDancer)
        {
            // A ball leaves the begin point one travel time before its beat and reaches the check
            // point on it; the slots of a round share its time, an empty round passes in one.
            float travelTime = roundTime / mStageInfo.mKSpeed;
            mBallSpeed = Mathf.Abs(m_CheckPos.position.x - m_BeginPos.position.x) / travelTime;
            float time = offset - travelTime;
            for (int round = 1; round <= mStageInfo.RoundInfoList.Count; ++round)
            {
                List<TaiguBallType> balls = mStageInfo.RoundInfoList[round - 1].BallList;
                if (mStageInfo.RoundInfoList[round - 1].m_bAllEmpty)
                {
                    time += roundTime;
                    continue;
                }
                int keyBall = balls.FindLastIndex(ball => ball != TaiguBallType.Null);
                for (int i = 0; i < balls.Count; ++i, time += roundTime / balls.Count)
                {
                    if (balls[i] != TaiguBallType.Null)
                    {
                        TimeLineElement tle = new TimeLineElement();
                        tle.m_functionName = "OnRoundBall";
                        tle.m_Time = time;
                        tle.pushParam(balls[i]);
                        tle.pushParam(i == keyBall);
                        tle.pushParam(round);
                        AddEvent(tle);
                    }
                }
            }
        }

        foreach (CTaiguShowTime showTime in mStageInfo.ShowTimeList)
        {
            AddShowTimeBegin(offset + roundTime * (showTime.BeginTime - 1));
            AddShowTimeEnd(offset + roundTime * (showTime.EndTime - 1));
        }
        SortEvent();
    }

    #region time line events

    private void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        // A ball is judged up to the right edge of the check area, where it is missed.
        mBeatResult.InitResult(Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckPos.position.x));
        m_OldBeatBonus = ContinuousBeatBonus.None;
        SetMatchEvent();
    }

    private void OnMatchBegin()
    {
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
        mMatchOpen = true;
    }

    private void OnPrepareDance(TimeLineElement tle)
    {
        SendToDancers("OnPrepareDance");
    }

    private void OnStartDance(TimeLineElement tle)
    {
        SendToDancers("OnStartDance");
    }

    /// <summary>
    /// A ball of the round enters at the begin point, placed on as far as the clock has passed its time.
    /// </summary>
    private void OnRoundBall(TimeLineElement tle)
    {
        TaiguBallType ballType = (TaiguBallType)(byte)tle.GetParamByIndex(0);
        GameObject prefab = m_arrBallPrefab[(int)ballType - 1];
        TaiguDrumBall ball = ((GameObject)Instantiate(prefab)).GetComponent<TaiguDrumBall>();
        ball.IsKeyBall = (bool)tle.GetParamByIndex(1);
        ball.RoundIndex = (int)tle.GetParamByIndex(2);
        ball.transform.parent = m_BallCaptain.transform;
        Vector3 pos = m_BeginPos.position;
        pos.x = m_BallCaptain.transform.position.x - mBallSpeed * tle.m_Time;
        ball.transform.position = pos;
        mUsingBalls.Enqueue(ball);
    }

    #endregion

    #region beats

    /// <summary>
    /// A drum is hit: the lead ball within the check area is judged.
    /// </summary>
    private void OnDrumDown(TaiguBeatType beatType)
    {
        if (mUsingBalls.Count == 0)
        {
            return;
        }
        TaiguDrumBall ball = mUsingBalls.Peek();
        float offset = ball.transform.position.x - m_CheckPos.position.x;
        if (mBeatResult.InCheckRange(offset))
        {
            bool isValid = (ball.BallType == TaiguBallType.Red && beatType == TaiguBeatType.Left)
                || (ball.BallType == TaiguBallType.Blue && beatType == TaiguBeatType.Right)
                || (ball.BallType == TaiguBallType.RBMix && beatType == TaiguBeatType.LRMix);
            HandleBeat(isValid, offset);
        }
    }

    /// <summary>
    /// The lead ball's rank, mark and combo; its round's mark goes to the server with its last ball.
    /// </summary>
    private void HandleBeat(bool isValid, float checkOffset)
    {
        TaiguDrumBall ball = mUsingBalls.Dequeue();
        Destroy(ball.gameObject);
        if (isValid)
        {
            mBeatResult.AddBeatCheck(checkOffset);
        }
        else
        {
            mBeatResult.AddBeatMiss();
        }

        int comboCount = mBeatResult.ComnoCount.Value;
        if (RoomData.Me != null)
        {
            RoomData.Me.MarkInfo.ObtainMark(ball.RoundIndex, (uint)mBeatResult.LatestBeatMark.Value);
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
        }
        ContinuousBeatBonus bonus = CalcuTaiguComboBonus(comboCount);
        if (m_OldBeatBonus != bonus)
        {
            m_OldBeatBonus = bonus;
            // Only another dancer or the audience see the effect change.
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount,
                    (byte)ball.RoundIndex, RoomData.CheckKey) { m_nRoomType = (byte)RoomData.RoomType });
            }
            if (CommonLogicData.MainPlayer != null)
            {
                CommonLogicData.MainPlayer.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
            }
        }

        if (ball.IsKeyBall)
        {
            GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
            msg.m_nRound = (byte)ball.RoundIndex;
            msg.m_nKeyRank = (byte)mBeatResult.LatestBeatRank.Value;
            msg.m_nMark = (uint)mBeatResult.LatestRoundMark.Value;
            msg.m_nRoomType = (byte)RoomData.RoomType;
            foreach (WrappedInt rank in mBeatResult.LatestRoundRank)
            {
                msg.m_lstRoundRank.Add((byte)rank.Value);
            }
            msg.m_strMD5Code = RoomData.CheckKey;
            NetworkMgr.SendMsg(msg);
            mBeatResult.StartNewRound();
        }

        // The combo shows from its first bonus level on.
        m_BeatCombo.gameObject.SetActive(bonus != ContinuousBeatBonus.None);
        if (bonus != ContinuousBeatBonus.None)
        {
            m_BeatCombo.ChangeCount(comboCount);
            m_BeatCombo.PlayEffect();
        }
        BroadcastMessage("OnBeatResult", (BeatResultRank)(byte)mBeatResult.LatestBeatRank.Value, SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("OnBeatCombo", comboCount, SendMessageOptions.DontRequireReceiver);
    }

    #endregion

    #region room

    /// <summary>
    /// Another dancer's round mark.
    /// </summary>
    private void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = msgbase as GameMsg_S2C_SyncRoundMark;
        RoomData.ChangeMark(RoleRoomType.Dancer, msg.m_nDancerPos, msg.m_nRound, msg.m_nMark);
        m_MarkBoard.RefreshMark(msg.m_nDancerPos);
        PlayerBase player = RoomData.GetRoomPlayerByPos(msg.m_nDancerPos);
        if (player != null)
        {
            player.gameObject.SendMessage("OnRankAction", (BeatResultRank)msg.m_nRank, SendMessageOptions.DontRequireReceiver);
            player.gameObject.SendMessage("OnBonusEffect", CalcuTaiguComboBonus(msg.m_nSpecial), SendMessageOptions.DontRequireReceiver);
        }
    }

    private void SendToDancers(string message)
    {
        for (int pos = 0; pos < 4; ++pos)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    #endregion

    /// <summary>
    /// The bonus level a combo count is at (the heart-beat mode's drum rounds share it).
    /// </summary>
    public static ContinuousBeatBonus CalcuTaiguComboBonus(int comboCount)
    {
        return CHeartBeatMatch.CalcuTaiguComboBonus(comboCount);
    }

    /// <summary>
    /// The level reached exactly at this combo count, or None between the steps.
    /// </summary>
    public static ContinuousBeatBonus CalcuTaiguComboStep(int comboCount)
    {
        return CHeartBeatMatch.CalcuTaiguComboStep(comboCount);
    }
}
