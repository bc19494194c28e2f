/*
 * Drives one player's side of a rhythm round. A time line sweeps left to right across a grid of
 * note balls, and the player taps a drum to stop it near a check line. Match timeline events
 * arrive by name: OnMatchPrepare builds the 6×2 ball grid, OnRoundBegin turns the round's note
 * list into an ordered chain of operators, and OnRoundEnd or OnDrumBeat closes the round. Each
 * close scores the time line's offset from the check line through mResult. Operators are enabled
 * one at a time through OpStepOver, lines and end particles are pooled between rounds, and the
 * outcome is shown by a rank animation or a continuous-P counter.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Room;

public class CHeartBeatTraAni : MonoBehaviour
{
    /// <summary>
    /// Number of grid columns. Each column holds an upper and a lower ball, so the grid has 12
    /// balls.
    /// </summary>
    private const int MaxBallNum = 6;

    /// <summary>
    /// Orthographic camera whose size UpdataOpeartorSize fits to the screen aspect at Start.
    /// </summary>
    [SerializeField]
    private Camera Opeartor;
    [SerializeField]
    private CHeartBeatMatch m_Match;
    [SerializeField]
    private CHeartBeatSound m_Sound;
    [SerializeField]
    private GameObject m_BallCaptain;
    /// <summary>
    /// Grid corners: LT gives the first column's x and the upper row's y, RB gives the last
    /// column's x and the lower row's y.
    /// </summary>
    [SerializeField]
    private Transform m_BallPosLT;
    [SerializeField]
    private Transform m_BallPosRB;
    /// <summary>
    /// Rotation copied onto a connecting line, chosen by whether the line runs from the upper row
    /// down, from the lower row up, or stays in one row.
    /// </summary>
    [SerializeField]
    private Transform m_BallRotT2B;
    [SerializeField]
    private Transform m_BallRotB2T;
    [SerializeField]
    private Transform m_BallRotT2T;
    [SerializeField]
    private GameObject m_BallPreb;
    [SerializeField]
    private GameObject m_LinePreb;
    [SerializeField]
    private GameObject m_TimeLine;
    /// <summary>
    /// Shown while a round with at least one operator is running, hidden otherwise.
    /// </summary>
    [SerializeField]
    private GameObject m_TimeLineSharp;
    [SerializeField]
    private PlayMakerFSM m_TimeLineEffect;
    [SerializeField]
    private Transform m_TimeLineBegin;
    [SerializeField]
    private Transform m_TimeLineEnd;
    /// <summary>
    /// Target x. A beat is scored by the time line's signed x distance from this point.
    /// </summary>
    [SerializeField]
    private Transform m_CheckLine;
    /// <summary>
    /// Together with the check line, this sets the scoring range handed to mResult.InitResult.
    /// </summary>
    [SerializeField]
    private Transform m_CheckEdgeRight;
    [SerializeField]
    private HeartBeatDrumBeat m_DrumBeatBtn;
    [SerializeField]
    private TranditionalContinuousP m_BeatContinuousP;
    /// <summary>
    /// Indexed by rank minus one in OnBeatResultTra. Element 4 is also played when the continuous-P
    /// count is exactly one.
    /// </summary>
    [SerializeField]
    private Animation[] m_RoundRankAni;

    [SerializeField]
    private ParticleSystem m_EndSuccessPS;
    [SerializeField]
    private ParticleSystem m_EndFailurePS;

    #region 轮相关
    /// <summary>
    /// True from a round start that built operators until CloseRound. This keeps a drum beat and
    /// OnRoundEnd from both scoring the same round.
    /// </summary>
    private bool mRoundOpen = false;
    private bool mOpFinish = false;
    private bool mBeatValid = false;
    private int mRoundIndex = 0;
    /// <summary>
    /// Clicks the round requires, with a double ball counting twice. Passed into the mark
    /// calculation.
    /// </summary>
    private int mRoundBallCount = 0;
    /// <summary>
    /// Holds scoring state across rounds, including the latest mark, rank and continuous-P count.
    /// </summary>
    private TranditionalResult mResult = new TranditionalResult();
    /// <summary>
    /// Time line speed in x units per unit of match delta time. Set through TimeLineSpeed or an
    /// OnAdjustSpeed timeline element.
    /// </summary>
    private float mTimeLineSpeed = 0f;
    #endregion

    #region 动画播放相关
    /// <summary>
    /// Rank animation currently shown, so the next result can stop and hide it first.
    /// </summary>
    private Animation mPlayingRankAni = null;
    #endregion

    #region 动作、音频上下文
    /// <summary>
    /// Filled by OnMatchPrepare. The ball at column c and row r sits at index c*2+r, where row 0 is
    /// upper and row 1 is lower.
    /// </summary>
    private TranditionalBall[] mBallArr = null;                                                    // 球
    /// <summary>
    /// Lines move from unused to using in ObtainLine and back in CloseRound, so they are reused
    /// across rounds.
    /// </summary>
    private List<TranditionalLine> mUnuselines = new List<TranditionalLine>();                     // 未使用连线
    private List<TranditionalLine> mUsinglines = new List<TranditionalLine>();                     // 正在使用连线
    /// <summary>
    /// End particles move to the using lists when played. They return to the unused lists only at
    /// the next OnRoundBegin.
    /// </summary>
    private List<ParticleSystem> mUnusedEndFailure = new List<ParticleSystem>();                   // 未使用失败终点特效
    private List<ParticleSystem> mUsingEndFailure = new List<ParticleSystem>();                    // 正在使用失败终点特效
    private List<ParticleSystem> mUnusedEndSuccess = new List<ParticleSystem>();                   // 未使用成功终点特效
    private List<ParticleSystem> mUsingEndSuccess = new List<ParticleSystem>();                    // 正在使用成功终点特效
    /// <summary>
    /// Ordered by OpStep. Only the first is enabled at round start, and each finished step enables
    /// the next.
    /// </summary>
    private List<TranditionalOperator> mRoundOperators = new List<TranditionalOperator>();        // 轮的所有音符（操作）
    #endregion

    #region 设置
    public float TimeLineSpeed
    {
        set
        {
            mTimeLineSpeed = value;
        }
    }
    #endregion

    #region 生命周期
    void Start()
    {
        UpdataOpeartorSize();
    }

    /// <summary>
    /// Scales the orthographic size by the ratio of the 800×480 aspect to the screen aspect. On
    /// 1920×1080 that gives 1.6667 / 1.7778 ≈ 0.9375, so the visible width stays 2 × 1.6667 ≈ 3.33
    /// units on any screen.
    /// </summary>
    void UpdataOpeartorSize()
    {
        if (Opeartor != null)
        {
            float Desired_Width = 800;
            float Desired_Height = 480;
            float Desired_Aspect_Ratio = Desired_Width / Desired_Height;

            float screen_Width = Screen.width;
            float screen_Height = Screen.height;
            float screen_Aspect_Ratio = screen_Width / screen_Height;

            Opeartor.orthographicSize = 1.0f * (Desired_Aspect_Ratio / (screen_Aspect_Ratio));
        }
    }

    /// <summary>
    /// Called by the match each frame, not from Update. Advances the time line by match delta time
    /// times mTimeLineSpeed.
    /// </summary>
    public void OnUpdate()
    {
        float deltaTm = m_Match.DeltaTime * mTimeLineSpeed;
        Vector3 pos = m_TimeLine.transform.position;
        pos.x = m_TimeLine.transform.position.x + deltaTm;
        // Past the end, the overshoot carries over from the begin point. With begin at -4, end at
        // 4 and a new x of 4.2, x becomes 4.2 - 4 - 4 = -3.8. The line stays hidden until the next
        // OnRoundBegin shows it.
        if (pos.x > m_TimeLineEnd.position.x)
        {
            pos.x -= m_TimeLineEnd.position.x;
            pos.x += m_TimeLineBegin.position.x;
            m_TimeLine.SetActive(false);
            m_Match.AdjustTimeFromAudioSourceTimeNextFrame();
        }
        m_TimeLine.transform.position = pos;
    }

    // 获取连线，保证当前使用的连线与准备使用的不冲突
    TranditionalLine ObtainLine()
    {
        // Takes the oldest idle line or instantiates a new one under m_BallCaptain. Either way the
        // line sits on the using list until CloseRound returns it. New lines start inactive.
        TranditionalLine line = null;
        if (mUnuselines.Count > 0)
        {
            line = mUnuselines[0];
            mUnuselines.RemoveAt(0);
            mUsinglines.Add(line);
        }
        else
        {
            GameObject obj = GameObject.Instantiate(m_LinePreb) as GameObject;
            obj.name = "Line";
            obj.transform.parent = m_BallCaptain.transform;
            obj.transform.localScale = Vector3.one;
            obj.layer = 31;
            obj.SetActive(false);
            line = obj.GetComponent<TranditionalLine>();
            mUsinglines.Add(line);
        }
        return line;
    }

    // 获取、隐藏、回收成功终点特效
    ParticleSystem ObtainEndSuccess()
    {
        // Same pooling as ObtainLine, except a new copy is stopped rather than deactivated, and
        // the pool is refilled in OnRoundBegin rather than CloseRound.
        ParticleSystem target = null;
        if (mUnusedEndSuccess.Count > 0)
        {
            target = mUnusedEndSuccess[0];
            mUnusedEndSuccess.RemoveAt(0);
            mUsingEndSuccess.Add(target);
        }
        else
        {
            ParticleSystem ps = GameObject.Instantiate(m_EndSuccessPS) as ParticleSystem;
            ps.name = "EndSuccess";
            ps.transform.parent = m_BallCaptain.transform;
            ps.transform.localScale = Vector3.one;
            ps.Stop();
            target = ps;
            mUsingEndSuccess.Add(target);
        }
        return target;
    }

    /// <summary>
    /// Mirror of ObtainEndSuccess for the failure effect and its two lists.
    /// </summary>
    ParticleSystem ObtainEndFailure()
    {
        ParticleSystem target = null;
        if (mUnusedEndFailure.Count > 0)
        {
            target = mUnusedEndFailure[0];
            mUnusedEndFailure.RemoveAt(0);
            mUsingEndFailure.Add(target);
        }
        else
        {
            ParticleSystem ps = GameObject.Instantiate(m_EndFailurePS) as ParticleSystem;
            ps.name = "EndFailure";
            ps.transform.parent = m_BallCaptain.transform;
            ps.transform.localScale = Vector3.one;
            ps.Stop();
            target = ps;
            mUsingEndFailure.Add(target);
        }
        return target;
    }

    /// <summary>
    /// Each call takes another effect out of the pool, so several can play within one round.
    /// </summary>
    public void PlayEndFailure(Vector3 pos)
    {
        ParticleSystem ep = ObtainEndFailure();
        ep.transform.position = pos;
        ep.Play();
    }

    public void PlayEndSuccess(Vector3 pos)
    {
        ParticleSystem ep = ObtainEndSuccess();
        ep.transform.position = pos;
        ep.Play();
    }

    /// <summary>
    /// Scores the round from the time line's signed x offset to the check line, which is negative
    /// before it and positive past it, plus the required click count. Reports the result to the
    /// match, then broadcasts it by SendMessage to every component on this GameObject, this one
    /// included.
    /// </summary>
    void CalculateMark()
    {
        float disX = m_TimeLine.transform.position.x - m_CheckLine.position.x;
        mResult.AddRoundCheck(disX, mRoundBallCount);
        m_Match.HandleRoundMarkTra(mRoundIndex, mResult.LatestRoundMark, mResult.LatestRoundRank, mResult.ContinuousPCount.Value);

        // 显示轮结果
        if (mResult.ContinuousPCount.Value > 0)
        {
            // A running continuous-P streak is shown instead of the plain rank.
            SendMessage("OnBeatContinuousP", mResult.ContinuousPCount.Value, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // The rank is narrowed to a byte before the enum cast, the same cast CloseRound uses.
            int _rank = (byte)mResult.LatestRoundRank.Value;
            SendMessage("OnBeatResultTra", (BeatResultRank)_rank, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 添加轮操作，定义在开头
    /// </summary>
    /// <param name="op">操作</param>
    void AddRoundOperator(TranditionalOperator op)
    {
        if (op != null)
        {
            // OpStep equals the operator's index in the list, which OpStepOver relies on to find
            // the next one.
            op.OpStep = mRoundOperators.Count;
            op.Prepare();
            mRoundOperators.Add(op);
        }
    }

    /// <summary>
    /// 清空轮操作，定义在结尾
    /// </summary>
    void ClearRoundOperator(BeatResultRank rank)
    {
        // Every operator is finished with the same round rank before the list is emptied.
        foreach (TranditionalOperator op in mRoundOperators)
        {
            op.Finish(rank);
        }
        mRoundOperators.Clear();
    }

    /// <summary>
    /// Order matters. The drum collider is disabled first. CalculateMark reads the time line
    /// position and mRoundBallCount before they are reset. ClearRoundOperator then uses the rank
    /// CalculateMark just produced.
    /// </summary>
    void CloseRound()
    {
        if (m_DrumBeatBtn != null)
        {
            m_DrumBeatBtn.EnableClick = false;
        }
        CalculateMark();
        ClearRoundOperator((BeatResultRank)(byte)mResult.LatestRoundRank.Value);
        mRoundOpen = false;
        mOpFinish = false;
        mBeatValid = false;
        mRoundBallCount = 0;
        // Lines return to the idle pool here, while end effects wait for the next OnRoundBegin.
        mUnuselines.AddRange(mUsinglines);
        mUsinglines.Clear();
    }
    #endregion

    #region 匹配房时间轴
    void OnAdjustSpeed(TimeLineElement tle)
    {
        // Parameter 0 of the timeline element is the new speed.
        mTimeLineSpeed = (float)tle.GetParamByIndex(0);
    }

    void OnMatchPrepare(bool isDancer)
    {
        // The scoring range is the absolute x distance between the check line and the right edge.
        float disX = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckLine.position.x);
        mResult.InitResult(disX);
        m_TimeLine.SetActive(false);
        m_TimeLineSharp.SetActive(false);
        m_DrumBeatBtn.EnableClick = false;

        // 初始化球 6*2个球
        mBallArr = new TranditionalBall[MaxBallNum * 2];
        // Columns are spread evenly between the corners. With LT at x = -5 and RB at x = 5, the
        // gap is 10 / 5 = 2, giving columns at -5, -3, -1, 1, 3 and 5.
        float ballGap = (m_BallPosRB.position.x - m_BallPosLT.position.x) / (MaxBallNum - 1);
        for (int i = 0; i < MaxBallNum; ++i)
        {
            Vector3 pos = m_BallPosLT.position;
            pos.z = -0.5f;
            int j = 2 * i;
            pos.x += ballGap * i;
            // 1 Up
            GameObject upObj = new GameObject();
            upObj.name = "Up" + i.ToString();
            upObj.transform.parent = m_BallCaptain.transform;
            upObj.transform.position = pos;
            upObj.transform.localScale = Vector3.one;
            upObj.layer = 31;
            GameObject obj = GameObject.Instantiate(m_BallPreb) as GameObject;
            obj.name = "Ball";
            obj.transform.parent = upObj.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.layer = 31;
            obj.SetActive(false);
            TranditionalBall ballUp = obj.GetComponent<TranditionalBall>();
            mBallArr[j] = ballUp;
            // Local z grows with the index (0, 2, 4 … 22), so every ball sits at a different depth
            // inside its holder.
            mBallArr[j].transform.localPosition = new Vector3(0f, 0f, j * 2);
            // 2 Down
            j = 2 * i + 1;
            // The lower ball keeps the column's x and z but takes the y of m_BallPosRB.
            pos.y = m_BallPosRB.position.y;
            GameObject downObj = new GameObject();
            downObj.name = "Down" + i.ToString();
            downObj.transform.parent = m_BallCaptain.transform;
            downObj.transform.position = pos;
            downObj.transform.localScale = Vector3.one;
            downObj.layer = 31;
            obj = GameObject.Instantiate(m_BallPreb) as GameObject;
            obj.name = "Ball";
            obj.transform.parent = downObj.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.layer = 31;
            obj.SetActive(false);
            TranditionalBall ballDown = obj.GetComponent<TranditionalBall>();
            mBallArr[j] = ballDown;
            mBallArr[j].transform.localPosition = new Vector3(0f, 0f, j * 2);
        }
    }

    void OnMatchBegin()
    {
        // 滚动条
        for (int i = 0; i < 4; ++i)
        {
            // Forwards OnMatchBegin to whichever player objects exist at room positions 0 to 3.
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnMatchBegin", null, SendMessageOptions.DontRequireReceiver);
            }
        }
        
    }

    void OnRoundBegin(TimeLineElement tle)
    {
        // Parameter 0 is the round index. Rounds of another type leave the balls alone but still
        // show the time line and recycle end effects.
        int idx = (int)tle.GetParamByIndex(0);
        HeartBeatRoundInfo roundInfo = m_Match.StageDatail.GetRoundInfoByIndex(idx);
        if (roundInfo != null && roundInfo.m_RoundType == (int)HeartBeatRoundType.Traditional)
        {
            int totalClickCount = 0;
            mRoundIndex = idx;
            foreach (TranditionalSubNote[] subNodes in roundInfo.m_TranditionalInfo.BallList)
            {
                if (subNodes.Length == 1)
                {
                    // A single note becomes one TranditionalSingleOp. Several notes become one
                    // TranditionalMultiOp chained by lines.
                    TranditionalSingleOp op = new TranditionalSingleOp();
                    #region 处理一个球
                    TranditionalSubNote subNode = subNodes[0];
                    // Notes outside the grid are skipped and add no operator.
                    if (subNode.Position[0] < MaxBallNum && subNode.Position[0] >= 0
                        && subNode.Position[1] < MaxBallNum && subNode.Position[1] >= 0)
                    {
                        // Position[0] is the column and Position[1] the row. For example, {3, 1}
                        // gives 3*2+1 = 7, the lower ball of column 3.
                        int indexBallCor = subNode.Position[0] * 2 + subNode.Position[1];
                        // A double ball needs two clicks and adds two to the round total.
                        if (subNode.Double)
                        {
                            mBallArr[indexBallCor].ClickCount = 2;
                            ++totalClickCount;
                        }
                        else
                        {
                            mBallArr[indexBallCor].ClickCount = 1;
                        }
                        ++totalClickCount;
                        op.Ani_HB = this;
                        op.Sound_HB = m_Sound;
                        op.OpElement = mBallArr[indexBallCor];
                        AddRoundOperator(op);
                    }
                    
                    #endregion
                }
                else if (subNodes.Length > 1)
                {
                    TranditionalMultiOp multiOp = new TranditionalMultiOp();
                    #region 处理多个球
                    TranditionalBall curBall = null;
                    TranditionalBall preBall = null;
                    int cnt = 0;
                    foreach (TranditionalSubNote subNode in subNodes)
                    {
                        if (subNode.Position[0] < MaxBallNum && subNode.Position[0] >= 0
                        && subNode.Position[1] < MaxBallNum && subNode.Position[1] >= 0)
                        {
                            // Every valid ball in a chain needs one click.
                            int indexBallCor = subNode.Position[0] * 2 + subNode.Position[1];
                            curBall = mBallArr[indexBallCor];
                            curBall.ClickCount = 1;
                            ++totalClickCount;
                        }
                        if (preBall != null && curBall != null)
                        {
                            // 操作节点之间的连线
                            Vector3 curPos = curBall.transform.position;
                            Vector3 prePos = preBall.transform.position;
                            TranditionalLine line = ObtainLine();
                            if (line != null)
                            {
                                Quaternion rotation = line.transform.rotation;
                                // Approximately keeps tiny float differences between same-row
                                // balls from counting as a row change.
                                if (Mathf.Approximately(prePos.y, curPos.y))
                                {
                                    rotation = m_BallRotT2T.rotation;
                                }
                                else if (prePos.y > curPos.y)
                                {
                                    rotation = m_BallRotT2B.rotation;
                                }
                                else
                                {
                                    rotation = m_BallRotB2T.rotation;
                                }
                                line.transform.position = prePos;
                                line.transform.rotation = rotation;
                                multiOp.AddElement(line);
                            }

                        }
                        // 操作节点
                        if (cnt == 0)
                        {
                            // Only the first ball is added as an element. After it, only the lines
                            // between balls are added, in order.
                            multiOp.AddElement(curBall);
                        }
                        preBall = curBall;
                        ++cnt;
                    }
                    multiOp.Ani_HB = this;
                    multiOp.Sound_HB = m_Sound;
                    AddRoundOperator(multiOp);
                    #endregion
                }
            }
            // The round opens only if at least one operator was built. Its click total then
            // becomes mRoundBallCount.
            if (mRoundOperators.Count > 0)
            {
                mRoundOpen = true;
                mOpFinish = false;
                mBeatValid = false;
                mRoundBallCount = totalClickCount;
                // 开始滚动
                m_TimeLineSharp.SetActive(true);
                // Only the first operator is enabled here. OpStepOver enables the rest one by one.
                mRoundOperators[0].HasGuide = m_Match.HasGuide;
                mRoundOperators[0].Enable();
                if (m_DrumBeatBtn != null)
                {
                    m_DrumBeatBtn.EnableClick = true;
                }
            }
            else
            {
                // 停止滚动
                m_TimeLineSharp.SetActive(false);
            }
        }
        // Runs for every round begin of any type, showing the time line again after OnUpdate or a
        // drum beat hid it.
        m_TimeLine.SetActive(true);
        // End effects played during the previous round go back to the idle pools only here.
        mUnusedEndFailure.AddRange(mUsingEndFailure);
        mUsingEndFailure.Clear();
        mUnusedEndSuccess.AddRange(mUsingEndSuccess);
        mUsingEndSuccess.Clear();
    }

    void OnRoundEnd(TimeLineElement tle)
    {
        // A drum beat may have closed the round already, and then the end does nothing.
        if (mRoundOpen)
        {
            CloseRound();
        }
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        // Hides any rank animation, the continuous-P display and all end effects.
        _HidePlayingRankAni();
        _HideHitAni();
    }

    void OnSelectTimeBegin(TimeLineElement tle)
    {
        _HidePlayingRankAni();
        _HideHitAni();
    }
    #endregion

    #region 事件
    void OnDrumBeat()
    {
        // Hidden on every press. Only an open round is scored, using the line's current x as the
        // hit position.
        m_TimeLine.SetActive(false);
        if (mRoundOpen)
        {
            mBeatValid = true;

            // 鼓的跳动
            if (m_DrumBeatBtn != null)
            {
                m_DrumBeatBtn.PlayDrumBeating();
            }

            // 播放时间线特效
            if (m_TimeLineEffect != null)
            {
                // The click effect keeps its own y and z and takes the time line's x.
                Vector3 pos = m_TimeLineEffect.gameObject.transform.position;
                pos.x = m_TimeLine.transform.position.x;
                m_TimeLineEffect.gameObject.transform.position = pos;
                m_TimeLineEffect.gameObject.SetActive(true);
                m_TimeLineEffect.SendEvent("clickeffect");
            }
            CloseRound();
        }

    }

    void OnBeatResultTra(BeatResultRank rank)
    {
        m_BeatContinuousP.StopEffect();
        m_BeatContinuousP.gameObject.SetActive(false);
        // Rank 1 maps to element 0. An index at or beyond the array length shows nothing.
        int idx = (byte)rank - 1;
        if (idx < m_RoundRankAni.Length)
        {
            if (mPlayingRankAni != null)
            {
                mPlayingRankAni.Stop();
                mPlayingRankAni.gameObject.SetActive(false);
            }
            mPlayingRankAni = m_RoundRankAni[idx];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }

    void OnBeatContinuousP(int continuousPCount)
    {
        if (mPlayingRankAni != null)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }

        // A streak above one shows the counter. A streak of exactly one hides it and plays rank
        // animation 4 instead.
        if (continuousPCount > 1)
        {
            m_BeatContinuousP.gameObject.SetActive(true);
            m_BeatContinuousP.ChangeCount(continuousPCount);
            m_BeatContinuousP.PlayEffect();
        }
        else
        {
            m_BeatContinuousP.StopEffect();
            m_BeatContinuousP.gameObject.SetActive(false);
            int idx = 4;
            mPlayingRankAni = m_RoundRankAni[idx];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }

    /// <summary>
    /// 完成一个操作步骤
    /// </summary>
    public void OpStepOver(int opStep)
    {
        // Out-of-range steps are ignored. The last step sets mOpFinish, and any earlier step
        // enables the following operator with the current guide flag.
        if (opStep >= 0 && opStep < mRoundOperators.Count)
        {
            if (opStep == mRoundOperators.Count - 1)
            {
                mOpFinish = true;
            }
            else
            {
                int next = opStep + 1;
                mRoundOperators[next].HasGuide = m_Match.HasGuide;
                mRoundOperators[next].Enable();
            }
        }
    }
    #endregion

    #region 动画显示  隐藏
    void _HidePlayingRankAni()
    {
        if (mPlayingRankAni != null)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }
    }

    void _HideHitAni()
    {
        if (m_BeatContinuousP != null)
        {
            m_BeatContinuousP.StopEffect();
            m_BeatContinuousP.gameObject.SetActive(false);
        }
        // Stops and clears pooled end effects, whether in use or idle.
        foreach (ParticleSystem ps in mUsingEndFailure)
        {
            ps.Stop();
            ps.Clear();
        }

        foreach (ParticleSystem ps in mUsingEndSuccess)
        {
            ps.Stop();
            ps.Clear();
        }

        foreach (ParticleSystem ps in mUnusedEndFailure)
        {
            ps.Stop();
            ps.Clear();
        }

        foreach (ParticleSystem ps in mUnusedEndSuccess)
        {
            ps.Stop();
            ps.Clear();
        }
    }
    #endregion
}
