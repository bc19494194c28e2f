/*
 * Runs the round display for a rhythm match: a timeline cursor advances toward m_TimeLineEnd and
 * wraps back to m_TimeLineBegin, each round lays out pooled balls that must be struck in order
 * with non-space beats, and a space beat closes the round and scores it by the cursor's distance
 * from the check line. Handlers that take a TimeLineElement read their parameters from it and
 * relay dance and animation events to every room player by SendMessage. Balls move from a per-type
 * pool into m_queueUsingBalls and m_QueueCurRoundBall, and CloseRound scores the round and returns
 * them. Scoring goes through AuditionResult and is reported to m_Match, and the rank display comes
 * back through SendMessage into OnBeatResult or OnBeatContinuousP.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Player;
using PrideLor.Client.Logic.Room;
using UnityEngine;
using Object = UnityEngine.Object;

public class AuditionAnimation : MonoBehaviour {
    #region inspector

    [SerializeField]
    private Camera	         m_Opeartor;

    [SerializeField]
    private AuditionMatch    m_Match;

    [SerializeField]
    private AuditionSound    m_Sound;

    [SerializeField]
    private GameObject       m_BallCaptain;             // 子弹父物体

    [SerializeField]
    private GameObject       []m_BallPreb;              // 子弹预设物

    [SerializeField]
    private Transform        m_TimeLine;                // 时间线游标

    [SerializeField]
    private Transform        m_TimeLineBegin;           // 时间线游标起点

    [SerializeField]
    private Transform        m_TimeLineEnd;             // 时间线游标终点

    [SerializeField]
    private Transform        m_TimeLineMark;            // 时间线游标印迹　

    [SerializeField]
    private Transform        m_CheckLine;               // 剑网落点判断线

    [SerializeField]
    private Transform        m_CheckEdgeRight;          // 击中判断边界右边线

    [SerializeField]
    private Animation        []m_RoundRankAni;          // 动作评价动画

    [SerializeField]
    private Animation        m_RoundReadyAni;           // 准备

    [SerializeField]
    private Animation        m_RoundGoAni;              // 开始

    [SerializeField]
    private CShowTimeFx      m_ShowTimeFx;              // SHOW TIME特效

    [SerializeField]
    private Transform        m_BallBg;                  // 子弹背景

    [SerializeField]
    private AuditionDrumBeat []m_BeatBtns;              // 击中判断按钮

    [SerializeField]
    private TranditionalContinuousP  m_BeatContinuousP; // 连击P动画

    [SerializeField]
    private GameObject       []m_EffectBeat;            // 评价特效

    #endregion

    /// <summary>
    /// Idle balls keyed by type; InitData adds one empty queue for each type from Up up to but
    /// excluding Max, and GetAuditionBall indexes it directly, so it relies on InitData having run
    /// in Start.
    /// </summary>
    private Dictionary<AuditionBallType, Queue<AuditionBall>> m_dicBallStorage = new Dictionary<AuditionBallType, Queue<AuditionBall>>(); // 子弹对象池.

    private float            mTimeLineSpeed;            // 时间线游标速度

    /// <summary>
    /// True from a round's ball layout until CloseRound; while it is false, Handle ignores all
    /// input and CalculateMark does nothing.
    /// </summary>
    private bool             mRoundOpen;                // 当前轮子弹是否开启

    /// <summary>
    /// Set only by a space beat; if it is still false when the round closes, CalculateMark scores
    /// the round as a miss.
    /// </summary>
    private bool             mBeatValid;                // 当前轮已判断

    /// <summary>
    /// Count of entries in the round's ball list; it is passed to AddRoundCheck along with the
    /// distance.
    /// </summary>
    private int              mRoundBallCount;           // 每轮子弹发射数据

    private int              mRoundIndex;

    private Animation        mPlayingRankAni;           // 当前动作评价动画

    private GameObject       mPlayingEffect;			// 当前动作评价特效

    /// <summary>
    /// Every ball shown this round, in layout order; RestartHandle rebuilds the expected sequence
    /// from it, and CloseRound recycles its balls.
    /// </summary>
    private Queue<AuditionBall> m_queueUsingBalls = new Queue<AuditionBall>();	 // 空才轮盘存储的子弹

    /// <summary>
    /// Balls still to be struck, front first; each correct beat dequeues the front, so an empty
    /// queue means the whole sequence was completed.
    /// </summary>
    private Queue<AuditionBall> m_QueueCurRoundBall = new Queue<AuditionBall>(); // 当前轮子弹

    private AuditionResult      mResult = new AuditionResult();

    /// <summary>
    /// Write-only; OnAdjustSpeed also replaces this value from the timeline.
    /// </summary>
    public float TimeLineSpeed
    {
        set { mTimeLineSpeed = value; }
    }

    void Start()
    {
        InitData();
    }
  
    void InitData()
    {
        for (AuditionBallType ballType = AuditionBallType.Up; ballType < AuditionBallType.Max; ballType++)
        {
            m_dicBallStorage.Add(ballType,new Queue<AuditionBall>());
        }
    }

    /// <summary>
    /// Called by the owner each frame; moves the cursor along world x by the match's delta time
    /// multiplied by the speed.
    /// </summary>
    public void OnUpdate()
    {
        float moveLen = m_Match.DeltaTime * mTimeLineSpeed;

        Vector3 pos = m_TimeLine.position;
        pos.x = m_TimeLine.position.x + moveLen;

        // 一圈结束
        if (pos.x > m_TimeLineEnd.position.x)
        {
            // The overshoot past the end carries over to the start: with begin at -5, end at 5 and
            // the cursor at 5.3, it lands at 5.3 - 5 + (-5) = -4.7.
            pos.x -= m_TimeLineEnd.position.x;
            pos.x += m_TimeLineBegin.position.x;

            // 音频调整
            m_Match.AdjustTimeFromAudioSourceTimeNextFrame();
        }

        m_TimeLine.position = pos;
    }

    private void OnMatchPrepare(bool isDancer)
    {
        // The horizontal distance from the check line to the right edge is handed to the result as
        // the hit-zone width used to grade distances; the ball background starts hidden.
        float distance = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckLine.position.x);
        mResult.InitResult(distance);

        m_BallBg.gameObject.SetActive(false);
    }

    private void OnMatchBegin()
    {
        // Slots with no player are skipped, and players without a matching receiver are ignored;
        // the handlers below use the same relay.
        for (int i = 0; i < (byte)PlayerPos.Max; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos((byte)i);
            if(null != player)
                player.gameObject.SendMessage("OnMatchBegin", null, SendMessageOptions.DontRequireReceiver);            
        }
    }

    private void OnRoundEnd(TimeLineElement tle)
    {
        if (mRoundOpen) // 间隔内未发现按键
        {
            // 关闭当前轮出球
            CloseRound();
        }
    }

    private void OnAdjustSpeed(TimeLineElement tle)
    {
        // Parameter 0 is the new cursor speed.
        mTimeLineSpeed = (float)tle.GetParamByIndex(0);
    }

    private void OnStartCountDown(TimeLineElement tle)
    {
        // Parameter 0 is cast through byte to the countdown step; any step other than Ready or Go
        // does nothing.
        MatchCountDown ready = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (ready == MatchCountDown.Ready)
        {
            m_RoundReadyAni.gameObject.SetActive(true);
            m_RoundReadyAni.Play();
        }
        else if (ready == MatchCountDown.Go)
        {
            m_RoundReadyAni.gameObject.SetActive(false);
            m_RoundGoAni.gameObject.SetActive(true);
            m_RoundGoAni.Play();
        }
    }

    private void OnPrepareDance(TimeLineElement tle)
    {
        for (int i = 0; i < (byte)PlayerPos.Max; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos((byte)i);
            if (null != player)
                player.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnStartDance(TimeLineElement tle)
    {
        for (int i = 0; i < (byte)PlayerPos.Max; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos((byte)i);
            if (null != player)
                player.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnPlayAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < (byte)PlayerPos.Max; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos((byte)i);
            if (null != player)
                player.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnBlendAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < (byte)PlayerPos.Max; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos((byte)i);
            if (null != player)
                player.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnRemoveAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < (byte)PlayerPos.Max; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos((byte)i);
            if (null != player)
                player.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 开始showtime回调
    /// </summary>
    /// <param name="tle"></param>
    private void OnShowTimeBegin(TimeLineElement tle)
    {
        //showtime,角色的连击P设置为不可见
        for (int i = 0; i < (byte)PlayerPos.Max;++i)
        {
            // Sending None clears each player's rank display for the show time.
            PlayerBase player = RoomData.GetRoomPlayerByPos((byte)i);
            if(null != player)
                player.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
        }

        if (mPlayingRankAni != null)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }

        if (m_ShowTimeFx != null)
            m_ShowTimeFx.Play();

        // The operator camera stays hidden until OnShowTimeEnd, which shows it again only when
        // m_Match.IsDancer is true.
        ShowOperatorCamera(false);

        // Showtime不显示判断按钮
        for (int i = 0; i < m_BeatBtns.Length; i++)
		{
			if( m_BeatBtns[i] != null)
				m_BeatBtns[i].OnShowTimeHide ();
		}

        if(null != mPlayingEffect)
            mPlayingEffect.SetActive(false);

        if (null != mPlayingRankAni)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }

        m_BeatContinuousP.StopEffect();
        m_BeatContinuousP.gameObject.SetActive(false);

        if (CSceneBehaviour.Current != null)
            CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
    }

    private void OnShowTimeEnd(TimeLineElement tle)
    {
        if(m_Match.IsDancer)
            ShowOperatorCamera(true);

        if (CSceneBehaviour.Current != null)
            CSceneBehaviour.Current.SendMessage("OnEndShowTime");
    }

    private void OnRoundBegin(TimeLineElement tle)
    {
        // Parameter 0 is the round index; an unknown index leaves mRoundIndex and all round state
        // unchanged, but the cursor is still shown.
        int roundIndex = (int)tle.GetParamByIndex(0);
        AuditionRoundInfo roundInfo = m_Match.StageDatail.GetRoundInfoByIndex(roundIndex);
        if (roundInfo != null)
        {
            mRoundIndex = roundIndex;
            // An all-empty round shows no balls and leaves mRoundOpen unchanged, so it takes no
            // input.
            if (roundInfo.m_bAllEmpty)
            {
                m_BallBg.gameObject.SetActive(false);
            }
            else
            {
                int ballCount = roundInfo.BallList.Count;
                m_BallBg.gameObject.SetActive(true);

                Vector3 targetPos = Vector3.zero;
                // This centres the row on x = 0; integer division is applied before the float
                // multiply. For 3 balls of diameter d the row starts at -1*d, giving -d, 0, d. For
                // 4 balls it starts at -2d + d/2, giving -1.5d, -0.5d, 0.5d, 1.5d.
                targetPos.x = ballCount / 2 * -1 * CAuditionMode.BallDiameter;
                if (ballCount % 2 == 0)
                    targetPos.x += (CAuditionMode.BallDiameter / 2);
                for (int j = 0; j < ballCount; j++)
                {
                    AuditionBallInfo ballInfo = roundInfo.BallList[j];
                    if (ballInfo != null)
                    {
                        AuditionBall ab = GetAuditionBall(ballInfo.m_BallType);
                        // A type that yields no ball is logged and skipped without advancing
                        // targetPos, so the balls after it shift one slot left.
                        if (ab != null)
                        {
                            ab.transform.localPosition = targetPos;
                            targetPos.x += CAuditionMode.BallDiameter;
                        }
                        else
                        {
                            Debug.Log("ball not exit :" + ballInfo.m_BallType.ToString());
                        }
                    }
                }

                // Only a round with at least one entry opens for input, and the previous round's
                // mark is hidden.
                if (ballCount > 0)
                {
                    mRoundOpen     = true;
                    mBeatValid     = false;
                    m_TimeLineMark.gameObject.SetActive(false);
                }

                // Counts list entries, including null entries and types that yielded no ball.
                mRoundBallCount = ballCount;
            }
        }

        m_TimeLine.gameObject.SetActive(true);
    }

    private void ShowOperatorCamera(bool show)
    {
        m_Opeartor.gameObject.SetActive(show);
    }

    /// <summary>
    /// CalculateMark must run before mRoundOpen and m_QueueCurRoundBall are cleared, because it
    /// returns early once the round is closed and it treats a non-empty queue as an unfinished
    /// sequence.
    /// </summary>
    private void CloseRound()
    {
        // Each shown ball goes back to its type's pool; the two queues are cleared only after the
        // loop, not during it.
        foreach (AuditionBall ball in m_queueUsingBalls)
        {
            ball.gameObject.SetActive(false);
            RecycleDrumBall(ball);
        }

        CalculateMark();

        mRoundOpen = false;
        mBeatValid = false;
        m_BallBg.gameObject.SetActive(false);
        m_queueUsingBalls.Clear();
        m_QueueCurRoundBall.Clear();
    }

    /// <summary>
    /// Reuses an idle ball or instantiates a new one, registers it in both round queues, activates
    /// it and resets its view; returns null when CAuditionBallType rejects the type or when
    /// creation fails.
    /// </summary>
    AuditionBall GetAuditionBall(AuditionBallType ballType)
    {
        if (!CAuditionBallType.IsValid(ballType))
            return null;

        AuditionBall ab = null;
        if (m_dicBallStorage[ballType].Count > 0)
        {
            ab = m_dicBallStorage[ballType].Dequeue();
        }
        else
        {
            ab = CreateAuditionBall(ballType);
        }

        if (null != ab)
        {
            m_queueUsingBalls.Enqueue(ab);
            m_QueueCurRoundBall.Enqueue(ab);
            ab.gameObject.SetActive(true);
            ab.ResetView();
        }

        return ab;
    }

    AuditionBall CreateAuditionBall(AuditionBallType ballType)
    {
        if (!CAuditionBallType.IsValid(ballType))
            return null;

        // Ball types count from 1 and prefabs from 0, so type 1 uses m_BallPreb[0].
        int ballTypeIdx = (byte)ballType - 1;

        GameObject ballPref = m_BallPreb[ballTypeIdx];
        GameObject ballObj = Instantiate(ballPref, ballPref.transform.position, ballPref.transform.rotation) as GameObject;
        if (null == ballObj)
            return null;

        // The ball is parented under m_BallCaptain with unit scale, so the localPosition values
        // set in OnRoundBegin are in that parent's space.
        ballObj.transform.parent = m_BallCaptain.transform;
        ballObj.transform.localScale = Vector3.one;
        ballObj.name = ballType.ToString();
        AuditionBall ab = ballObj.GetComponent<AuditionBall>();
        return ab;
    }

    void RecycleDrumBall(AuditionBall drumBall)
    {
        // Clears the key flag so a reused ball starts unflagged; a ball whose type has no pool
        // queue is destroyed instead of stored.
        drumBall.IsKeyBall = false;
		drumBall.gameObject.SetActive(false);

        AuditionBallType ballType = drumBall.BallType;
        if (m_dicBallStorage.ContainsKey(ballType))
        {
            m_dicBallStorage[ballType].Enqueue(drumBall);
        }
        else if (drumBall != null)
        {
            Destroy(drumBall.gameObject);
        }
    }

    public void OnDrumDown(AuditionBeatType beatType)
    {
        Handle(beatType);
    }

    /// <summary>
    /// Returns m_BeatBtns[(byte)beatType] when that index lies inside the array, otherwise null;
    /// for example, beat 2 gives the third button.
    /// </summary>
    AuditionDrumBeat GetBeatBtn(AuditionBeatType beatType)
    {
        for (int i = 0; i < m_BeatBtns.Length; i++)
        {
            if ((byte)beatType == i)
                return m_BeatBtns[i];
        }
        return null;
    }

    void Handle(AuditionBeatType beatType)
    {
        AuditionDrumBeat btn = GetBeatBtn(beatType);
        // Any beat outside an open round is ignored.
        if (!mRoundOpen)
            return;

        if (beatType == AuditionBeatType.Space)
        {
            OnDrumBeat();
        }
        else
        {
            // Once the queue is empty, further non-space beats do nothing until space is pressed
            // or the round ends.
            if (m_QueueCurRoundBall.Count > 0)
            {
                AuditionBallType ballType = m_QueueCurRoundBall.Peek().BallType;
                // Beat types are offset by one from ball types, so beat 0 matches ball type 1.
                AuditionBallType beatBallType = (AuditionBallType)((byte)beatType + 1);
                if (beatBallType == ballType) //点击成功
                {
                    // The struck ball leaves the pending queue but stays in m_queueUsingBalls
                    // until the round closes.
                    AuditionBall ab = m_QueueCurRoundBall.Dequeue();
                    ab.OnPressState(true);
                    if (btn != null)
                    {
                        btn.ShowEffect();
                    }

                    m_Sound.OnBeatDown(true);
                }
                else
                {
                    // A wrong beat requires the whole sequence again, starting from the first
                    // ball.
                    RestartHandle();
                    m_Sound.OnBeatDown(false);
                }
            }
        }
    }

    // 重新判断
    private void RestartHandle()
    {
        // Rebuilds the pending queue from m_queueUsingBalls in layout order and calls
        // OnPressState(false) on every ball.
        m_QueueCurRoundBall.Clear();

        foreach (AuditionBall ball in m_queueUsingBalls)
        {
            ball.OnPressState(false);
            m_QueueCurRoundBall.Enqueue(ball);
        }
    }

    // 打鼓
    void OnDrumBeat()
    {
        // Any space beat hides the cursor; OnRoundBegin shows it again.
        m_TimeLine.gameObject.SetActive(false);
        if (mRoundOpen)
        {
            // The beat is marked valid before closing so that CalculateMark scores the actual
            // cursor distance.
            mBeatValid = true;
            CloseRound();
        }
    }

	/**
	 * 计算分数
	 */
    void CalculateMark()
    {
        // The distance is signed: it is negative when the cursor is left of the check line and
        // positive when it is right of it, and it is replaced by float.MaxValue for a miss.
        if (!mRoundOpen)
			return;

		// 求计算的位置差
		float distance = m_TimeLine.position.x - m_CheckLine.position.x;

		// 未按空格或未完成按键序列，按失误处理
		if (!mBeatValid || m_QueueCurRoundBall.Count > 0)
			distance = float.MaxValue;

		// 得到深度值和本轮评级   
		mResult.AddRoundCheck(distance, mRoundBallCount);

        // The mark is left at the cursor's x, showing where this round was judged.
        Vector3 markPosition = m_TimeLineMark.position;
        markPosition.x = m_TimeLine.position.x;
        m_TimeLineMark.position = markPosition;
        m_TimeLineMark.gameObject.SetActive(true);

        // The round index, latest mark, rank and streak count are reported to the match after each
        // scored round.
        m_Match.HandleRoundMark(mRoundIndex, mResult.LatestRoundMark, mResult.LatestRoundRank , mResult.ContinuousPCount.Value);

        // A positive streak count routes to OnBeatContinuousP, otherwise the rank routes to
        // OnBeatResult; both arrive by SendMessage on this GameObject, which includes this
        // component.
        if (mResult.ContinuousPCount.Value > 0)
        {
            SendMessage("OnBeatContinuousP", mResult.ContinuousPCount.Value, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessage("OnBeatResult", (BeatResultRank)mResult.LatestRoundRank.Value, SendMessageOptions.DontRequireReceiver);
        }

        AuditionDrumBeat space = GetBeatBtn(AuditionBeatType.Space);
		if (space != null)
		{
			BeatResultRank rank = (BeatResultRank)mResult.LatestRoundRank.Value;
			// Good features
			if (rank > BeatResultRank.Miss)
			{
				space.ShowEffect ();
				// A rank above Miss picks its effect at slot rank - 1, and the previously shown
				// effect is hidden first.
				int index = (int)rank - 1;
				if (index < m_RoundRankAni.Length)
				{
                    if (null != mPlayingEffect)
                    {
						mPlayingEffect.SetActive(false);
                    }

                    mPlayingEffect = m_EffectBeat[index];
					
                    if (null != mPlayingEffect)
                    {
						mPlayingEffect.SetActive(true);
                    }
				}
			}
		}
    }

    /// <summary>
    /// Hides the streak display and shows the rank animation at rank - 1, stopping and hiding the
    /// one shown before; only the upper bound of the index is checked.
    /// </summary>
    void OnBeatResult(BeatResultRank rank)
    {
        m_BeatContinuousP.StopEffect();
        m_BeatContinuousP.gameObject.SetActive(false);

        int index = (int)rank - 1;
        if (index < m_RoundRankAni.Length)
        {
            if (null != mPlayingRankAni)
            {
                mPlayingRankAni.Stop();
                mPlayingRankAni.gameObject.SetActive(false);
            }

            mPlayingRankAni = m_RoundRankAni[index];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }

    void OnBeatContinuousP(int continuousPCount)
    {
        if (null != mPlayingRankAni)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }

        if (continuousPCount > 1)
        {
            // Turning the object off and on again restarts it before the new count is applied and
            // its effect is played.
            m_BeatContinuousP.gameObject.SetActive(false);
            m_BeatContinuousP.gameObject.SetActive(true);
            m_BeatContinuousP.ChangeCount(continuousPCount);
            m_BeatContinuousP.PlayEffect();
        }
        else
        {
            m_BeatContinuousP.StopEffect();
            m_BeatContinuousP.gameObject.SetActive(false);
            // A streak of 1 shows the fixed rank animation at index 4 instead of the streak
            // display.
            int index = 4;
            mPlayingRankAni = m_RoundRankAni[index];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }
}
