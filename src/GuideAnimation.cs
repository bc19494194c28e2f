/*
 * Runs the three rounds of a tutorial rhythm match. OnMatchPrepare must be called first: it
 * computes the hit ranges and builds twelve balls. FirstRound, SecondRound and ThirdRound each
 * reset the moving timeline, and rounds 1 and 3 also build a list of operators that enable one
 * another in order through OpStepOver. Update moves the timeline right each frame and ends the
 * round when it passes m_TimeLineEnd, while a drum press routes through OnDrumBeat to a graded or
 * missed result. CloseRound reports the rank through OnBeatResult, finishes the operators, returns
 * lines to the pool and starts the match's PlayerMiss or PlayerDone coroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class GuideAnimation : MonoBehaviour
{
    /// <summary>
    /// Balls per row; OnMatchPrepare builds one upper and one lower row, so mBallArr holds twice
    /// this.
    /// </summary>
    private const int MaxBallNum = 6;

    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private GuideMatch m_Match;
    [SerializeField]
    private GuideSound m_Sound;

    [SerializeField]
    //类
    private GameObject m_BallCaptain;
    //坐标
    [SerializeField]
    private Transform   m_BallPosLT;
    [SerializeField]
    private Transform   m_BallPosRB;
    //旋转
    [SerializeField]
    private Transform m_BallRotT2B;
    [SerializeField]
    private Transform m_BallRotB2T;
    [SerializeField]
    private Transform m_BallRotT2T;
    //Prefab
    [SerializeField]
    private GameObject     m_BallPreb;
    [SerializeField]
    private GameObject     m_LinePreb;
    [SerializeField]
    //响板
    private GameObject m_TimeLine;
    [SerializeField]
    //响板2
    private GameObject m_TimeLineSharp;
    [SerializeField]
    //响板特效
    private PlayMakerFSM m_TimeLineEffect;
    [SerializeField]
    //响板起始点
    private Transform m_TimeLineBegin;
    [SerializeField]
    //响板终点
    private Transform m_TimeLineEnd;
    [SerializeField]
    //检测点
    private Transform m_CheckLine;
    [SerializeField]
    //检测右边界
    private Transform m_CheckEdgeRight;
    [SerializeField]
    //按键
    private GuideDrumBeat m_DrumBeatBtn;
    [SerializeField]
    //回合评价
    private Animation[] m_RoundRankAni;
    [SerializeField]
    //回合结束成功特效
    private ParticleSystem m_EndSuccessPS;
    [SerializeField]
    //回合结束失败特效
    private ParticleSystem m_EndFailurePS;

    /// <summary>
    /// Current round, 1 to 3. In round 1 the end-of-timeline check grades by operator completion,
    /// and the rank animation and handle toggling are skipped.
    /// </summary>
    private int mRoundIndex = 0;
    private bool mRoundOpen = false;
    /// <summary>
    /// Set when the last operator of the round reports done through OpStepOver; SecondRound sets it
    /// at once because that round has no operators. A drum beat is only graded when this is true;
    /// otherwise the round is a miss.
    /// </summary>
    private bool mOpFinish = false;
    /// <summary>
    /// Half-widths around the check line, computed in OnMatchPrepare; each inner range is narrower
    /// than the next.
    /// </summary>
    private float mTotalRange;
    private float mPerfectRange;
    private float mCoolRange;
    private float mGoodRange;
    private Animation mPlayingRankAni = null;
    /// <summary>
    /// World units per second that the timeline moves right; at 60 frames per second that is 0.0125
    /// per frame.
    /// </summary>
    private float mTimeLineSpeed = 0.75f;
    private GuideBall[] mBallArr  = null;

    //优化有关
    private List<GuideLine> mUnuselines = new List<GuideLine>();             //空闲Line
    private List<GuideLine> mUsinglines = new List<GuideLine>();             //正在用的Line

    //回合中的操作
    private List<GuideOperator> mRoundOperators = new List<GuideOperator>();

    //未使用回合结束失败特效
    private List<ParticleSystem> mUnusedEndFailure = new List<ParticleSystem>();
    //正在使用回合结束失败特效
    private List<ParticleSystem> mUsingEndFailure = new List<ParticleSystem>();
    //未使用回合结束成功特效
    private List<ParticleSystem> mUnusedEndSuccess = new List<ParticleSystem>();
    //正在使用回合结束成功特效
    private List<ParticleSystem> mUsingEndSuccess = new List<ParticleSystem>();

    #region Unity

    /// <summary>
    /// Sets the orthographic size from the screen aspect as (800/width)/(480/height). A 1600x960
    /// screen gives 0.5/0.5 = 1.0; a 1920x1080 screen gives 0.4167/0.4444, about 0.94.
    /// </summary>
    private void Start()
    {
        if (m_Camera != null)
        {
            float _w = 800.0f / Screen.width;
            float _h = 480.0f / Screen.height;
            m_Camera.orthographicSize = 1.0f * _w / _h;
        }
    }

    private void Update()
    {
        if (mRoundOpen)
        {
            float dis = Time.deltaTime * mTimeLineSpeed;
            Vector3 pos = m_TimeLine.transform.position;
            pos.x = m_TimeLine.transform.position.x + dis;
            m_TimeLine.transform.position =pos;
            // Outside round 1 the drum handle is shown only while the timeline is within
            // mTotalRange of the check line on either side.
            if(mRoundIndex!=1)
            {
                float _c = m_TimeLine.transform.position.x - m_CheckLine.position.x;

                if (_c >= -mTotalRange && _c <= mTotalRange)
                {
                    m_DrumBeatBtn.Handle.gameObject.SetActive(true);
                }
                else
                {
                    m_DrumBeatBtn.Handle.gameObject.SetActive(false);
                }
            }

            //如果到达检测线末梢还未有反应,视为miss判定
            if (m_TimeLine.transform.position.x > m_TimeLineEnd.position.x)
            {
                // Round 1 keeps the drum disabled, so passing the end closes it: Perfect if every
                // operator finished, else Miss.
                if (mRoundIndex == 1)
                {
                    if (mOpFinish)
                    {
                        CloseRound(BeatResultRank.Perfect);
                    }
                    else
                    {
                        CloseRound(BeatResultRank.Miss);
                    }
                }
                else
                {
                    CloseRound(BeatResultRank.Miss);
                }
            }
        }
    }

    #endregion //Unity

    #region Line

    /// <summary>
    /// 获取方块
    /// </summary>
    /// <returns></returns>
    private GuideLine ObtainLine()
    {
        // Reuses the oldest free line when one exists; otherwise instantiates a new inactive one
        // under m_BallCaptain on layer 31. Either way the line counts as in use until the next
        // CloseRound.
        GuideLine _l = null;
        if (mUnuselines.Count > 0)
        {
            _l = mUnuselines[0];
            mUnuselines.RemoveAt(0);
            mUsinglines.Add(_l);
        }
        else
        {
            GameObject _o = (GameObject)Object.Instantiate(m_LinePreb);
            _o.name = "Line";
            _o.transform.parent = m_BallCaptain.transform;
            _o.transform.localScale = Vector3.one;
            _o.layer = 31;
            _o.SetActive(false);
            _l = _o.GetComponent<GuideLine>();
            mUsinglines.Add(_l);
        }
        return _l;
    }

    #endregion //Line

    #region Round

    private void AddRoundOperator(GuideOperator op)
    {
        if (op != null)
        {
            // OpStep is the operator's index in the list, which OpStepOver uses to enable the next
            // one.
            op.OpStep = mRoundOperators.Count;
            op.Prepare();
            mRoundOperators.Add(op);
        }
    }

    private void ClearRoundOperator(BeatResultRank rank)
    {
        // Every operator gets the round's rank through Finish before the list is emptied for the
        // next round.
        int _c = mRoundOperators.Count;
        for (int i = 0; i < _c; i++)
        {
            mRoundOperators[i].Finish(rank);
        }
        mRoundOperators.Clear();
    }


    private void CloseRound(BeatResultRank rank)
    {
        // SendMessage reaches every component on this GameObject, including this class's own
        // OnBeatResult, before the round state is torn down.
        SendMessage("OnBeatResult",rank,SendMessageOptions.DontRequireReceiver);
        if (m_DrumBeatBtn != null)
        {
            m_DrumBeatBtn.EnableClick = false;
        }

        ClearRoundOperator(rank);

        mRoundOpen = false;
        mOpFinish = false;
        // All lines used this round become free for the next SetMatchBall.
        mUnuselines.AddRange(mUsinglines);
        mUsinglines.Clear();
        m_TimeLine.SetActive(false);

        // Any rank other than Miss, including Bad, counts as done for the match.
        if (rank == BeatResultRank.Miss)
        {
            StartCoroutine(m_Match.PlayerMiss());
        }
        else
        {
            StartCoroutine(m_Match.PlayerDone());
        }
    }

    #endregion //Round

    #region DrumBeat

    //当敲鼓时
    private void OnDrumBeat()
    {
        // The timeline hides on every press, even when no round is open.
        m_TimeLine.SetActive(false);

        if (mRoundOpen == true)
        {
            if (m_DrumBeatBtn != null)
            {
                m_DrumBeatBtn.PlayDrumBeating();
                m_DrumBeatBtn.Handle.gameObject.SetActive(false);
            }

            // 点击特效
            if (m_TimeLineEffect != null)
            {
                Vector3 pos = m_TimeLineEffect.transform.position;
                pos.x = m_TimeLine.transform.position.x;
                m_TimeLineEffect.transform.position = pos;
                m_TimeLineEffect.gameObject.SetActive(true);
                m_TimeLineEffect.SendEvent("clickeffect");
            }

            // Pressing before all operators are finished is a miss regardless of timing.
            if (mOpFinish)
            {
                BeatResultRank result = CheckResult();

                CloseRound(result);
            }
            else
            {
                CloseRound(BeatResultRank.Miss);
            }
        }        
    }

    /// <summary>
    /// 击中判定
    /// </summary>
    private BeatResultRank CheckResult()
    {
        // Checks the timeline's signed offset from the check line against the ranges from
        // narrowest outward. With mTotalRange 1.3 the inner ranges are 0.3, 0.7 and 1.1, so an
        // offset of 0.5 gives Cool, -1.2 gives Bad and 1.4 gives Miss.
        BeatResultRank _r = BeatResultRank.None;
        float _c = m_TimeLine.transform.position.x - m_CheckLine.position.x;
        if (_c >= -mPerfectRange && _c <= mPerfectRange)
        {
            _r = BeatResultRank.Perfect;
        }
        else if (_c >= -mCoolRange && _c <= mCoolRange)
        {
            _r = BeatResultRank.Cool;
        }
        else if (_c >= -mGoodRange && _c <= mGoodRange)
        {
            _r = BeatResultRank.Good;
        }
        else if (_c >= -mTotalRange && _c <= mTotalRange)
        {
            _r = BeatResultRank.Bad;
        }
        else
        {
            _r = BeatResultRank.Miss;
        }
        return _r;
    }

    #endregion //DrumBeat

    #region Result

    private void OnBeatResult(BeatResultRank rank)
    {
        // The rank's integer value minus one indexes m_RoundRankAni, so the animations are ordered
        // by rank value starting at 1. Only one plays at a time; the previous one is stopped and
        // hidden first.
        int _r = (int)rank - 1;
        if ((_r < m_RoundRankAni.Length) && (mRoundIndex != 1))//注释为屏蔽新手教程第一关评分动画
        {
            if (mPlayingRankAni != null)
            {
                mPlayingRankAni.Stop();
                mPlayingRankAni.gameObject.SetActive(false);
            }

            mPlayingRankAni = m_RoundRankAni[_r];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }

    #endregion //Result

    #region MatchOperator

    //第二关的移动端坐标
    private void SetMatchBall()
    {
        //第一个单点操作
        GuideSingleOp _o = new GuideSingleOp();
        // Ball 1 is the lower ball of column 0 (even indices are upper, odd are lower, and index/2
        // is the column); the first operator is a single click on it.
        mBallArr[1].ClickCount = 1;
        _o.Ani = this;
        _o.Sound = m_Sound;
        _o.OpElement = mBallArr[1];
        _o.HasGuide = true;
        AddRoundOperator(_o);

        //第二个多点操作
        GuideMultiOp _p = new GuideMultiOp();
        // The second operator groups the upper ball of column 1 with a line placed at that ball.
        GuideBall _a = mBallArr[2];
        _a.ClickCount = 1;
        _p.AddElement(_a);

        GuideBall _b = mBallArr[5];
        _b.ClickCount = 1;

        Vector3 _bp = _b.transform.position;
        Vector3 _ap = _a.transform.position;

        GuideLine _l = ObtainLine();
        if (_l != null)
        {
            Quaternion _r = _l.transform.rotation;

            // Ball 5, the lower ball of column 2, only sets the line's direction: equal heights
            // pick m_BallRotT2T, ball 2 higher picks m_BallRotT2B, otherwise m_BallRotB2T.
            if (Mathf.Approximately(_ap.y, _bp.y))
            {
                _r = m_BallRotT2T.rotation;
            }
            else if (_ap.y > _bp.y)
            {
                _r = m_BallRotT2B.rotation;
            }
            else
            {
                _r = m_BallRotB2T.rotation;
            }

            _l.transform.position = _ap;
            _l.transform.rotation = _r;

            _p.AddElement(_l);
        }


        _p.Ani = this;
        _p.Sound = m_Sound;
        _p.HasGuide = true;
        AddRoundOperator(_p);

        // End effects played in the previous round return to their free pools here, at the next
        // round's setup.
        mUnusedEndFailure.AddRange(mUsingEndFailure);
        mUsingEndFailure.Clear();
        mUnusedEndSuccess.AddRange(mUsingEndSuccess);
        mUsingEndSuccess.Clear();
    }

    #endregion //MatchOperator

    #region MatchProtocol

    /// <summary>
    /// 准备数据
    /// </summary>
    public void OnMatchPrepare()
    {
        // mTotalRange is the distance from the check line to the right edge, and the other ranges
        // are 3, 7 and 11 thirteenths of it. For a distance of 2.6 they are 0.6, 1.4 and 2.2.
        float _c = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckLine.position.x);

        mTotalRange = _c;
        mPerfectRange = 3.0f * mTotalRange / 13.0f;/* 暂设固定 */
        mCoolRange = 7.0f * mTotalRange / 13.0f;/* 暂设固定 */
        mGoodRange = 11.0f * mTotalRange / 13.0f;/* 暂设固定 */

        m_DrumBeatBtn.EnableClick = false;

        // Index 2*i holds the upper ball and 2*i+1 the lower ball of column i.
        mBallArr = new GuideBall[MaxBallNum * 2];

        // Dividing by 5 spaces six columns so the first sits at m_BallPosLT and the last at
        // m_BallPosRB: with x from -2 to 3 the columns fall at -2, -1, 0, 1, 2 and 3.
        float _l = (m_BallPosRB.position.x - m_BallPosLT.position.x) / 5;
        for (int i = 0; i < MaxBallNum; i++)
        {
            Vector3 _p = m_BallPosLT.position;
            _p.z = -0.5f;
            int _i = 2 * i;
            _p.x += _l * i;
            GameObject _o = new GameObject();
            _o.name = "Up" + i;
            _o.transform.parent = m_BallCaptain.transform;
            _o.transform.position = _p;
            _o.transform.localScale = Vector3.one;
            _o.layer = 31;

            GameObject _b = (GameObject)Object.Instantiate(m_BallPreb);
            _b.name = "Ball";
            _b.transform.parent = _o.transform;
            _b.transform.localPosition = Vector3.zero;
            _b.transform.localScale = Vector3.one;
            _b.layer = 31;
            _b.SetActive(false);

            GuideBall _eb = _b.GetComponent<GuideBall>();
            mBallArr[_i] = _eb;
            // Each ball is offset along z under its holder by twice its index; index 5, for
            // example, gets z 10.
            mBallArr[_i].transform.localPosition = new Vector3(0, 0, _i * 2);

            _i = 2 * i + 1;
            // The lower holder shares the column's x and z but takes m_BallPosRB's y.
            _p.y = m_BallPosRB.position.y;
            _o = new GameObject();
            _o.name = "Down" + i;
            _o.transform.parent = m_BallCaptain.transform;
            _o.transform.position = _p;
            _o.transform.localScale = Vector3.one;
            _o.layer = 31;

            _b = (GameObject)Object.Instantiate(m_BallPreb);
            _b.name = "Ball";
            _b.transform.parent = _o.transform;
            _b.transform.localPosition = Vector3.zero;
            _b.transform.localScale = Vector3.one;
            _b.layer = 31;
            _b.SetActive(false);
            _eb = _b.GetComponent<GuideBall>();
            mBallArr[_i] = _eb;
            mBallArr[_i].transform.localPosition = new Vector3(0, 0, _i * 2);
        }
    }

    /// <summary>
    /// 第一回合开始
    /// </summary>
    public void FirstRound()
    {
        mRoundIndex = 1;

        //重置响板
        m_TimeLine.SetActive(true);
        m_TimeLineSharp.SetActive(false);
        Vector3 _p = m_TimeLine.transform.position;
        _p.x = m_TimeLineBegin.position.x;
        m_TimeLine.transform.position = _p;

        SetMatchBall();

        mRoundOpen = true;
        mOpFinish = false;
        // Only the first operator starts enabled; the rest are enabled one by one through
        // OpStepOver.
        mRoundOperators[0].Enable();

        m_DrumBeatBtn.EnableClick = false;
    }

    /// <summary>
    /// 第二回合开始
    /// </summary>
    public void SecondRound()
    {
        // Round 2 builds no operators and marks them finished at once, so its result depends only
        // on drum timing.
        mRoundIndex = 2;
        //重置响板
        m_TimeLine.SetActive(true);
        m_TimeLineSharp.SetActive(true);
        Vector3 _p = m_TimeLine.transform.position;
        _p.x = m_TimeLineBegin.position.x;
        m_TimeLine.transform.position = _p;

        mRoundOpen = true;
        mOpFinish = true;

        m_DrumBeatBtn.EnableClick = true;
    }

    /// <summary>
    /// 第三合合回开始
    /// </summary>
    public void ThirdRound()
    {
        mRoundIndex = 3;

        //--TimeLine
        m_TimeLine.SetActive(true);
        m_TimeLineSharp.SetActive(true);
        Vector3 _p = m_TimeLine.transform.position;
        _p.x = m_TimeLineBegin.position.x;
        m_TimeLine.transform.position = _p;

        // Round 3 needs both: the operators must be finished and the drum press is graded.
        SetMatchBall();

        mRoundOpen = true;
        mOpFinish = false;
        mRoundOperators[0].Enable();
        m_DrumBeatBtn.EnableClick = true;
    }

    /// <summary>
    /// 回合中一个操作完成
    /// </summary>
    /// <param name="opStep"></param>
    public void OpStepOver(int opStep)
    {
        // Out-of-range steps are ignored. With two operators, OpStepOver(0) enables operator 1 and
        // OpStepOver(1) marks the round finished.
        if (opStep >= 0 && opStep < mRoundOperators.Count)
        {
            if (opStep == mRoundOperators.Count - 1)
            {
                mOpFinish = true;
            }
            else
            {
                int _n = opStep + 1;
                mRoundOperators[_n].Enable();
            }
        }
    }

    #endregion //MatchProtocol

    #region ParticleSystem
    /// <summary>
    /// 得到回合结束成功特效
    /// </summary>
    /// <returns></returns>
    private ParticleSystem ObtainEndSuccess()
    {
        // Reuses the oldest free effect or instantiates a stopped one under m_BallCaptain; either
        // way it stays in the in-use list until SetMatchBall recycles it.
        ParticleSystem _ps = null;
        if (mUnusedEndSuccess.Count > 0)
        {
            _ps = mUnusedEndSuccess[0];
            mUnusedEndSuccess.RemoveAt(0);
            mUsingEndSuccess.Add(_ps);
        }
        else
        {
            ParticleSystem _o = (ParticleSystem)Object.Instantiate(m_EndSuccessPS);
            _o.name = "EndSuccess";
            _o.transform.parent = m_BallCaptain.transform;
            _o.transform.localScale = Vector3.one;
            _o.Stop();
            _ps = _o;
            mUsingEndSuccess.Add(_ps);
        }
        return _ps;
    }

    /// <summary>
    /// 得到回合结束失败特效
    /// </summary>
    /// <returns></returns>
    private ParticleSystem ObtainEndFailure()
    {
        // Pooled the same way as the success effects, in separate lists.
        ParticleSystem _ps = null;
        if (mUnusedEndFailure.Count > 0)
        {
            _ps = mUnusedEndFailure[0];
            mUnusedEndFailure.RemoveAt(0);
            mUsingEndFailure.Add(_ps);
        }
        else
        {
            ParticleSystem _o = (ParticleSystem)Object.Instantiate(m_EndFailurePS);
            _o.name = "EndFailure";
            _o.transform.parent = m_BallCaptain.transform;
            _o.transform.localScale = Vector3.one;
            _o.Stop();
            _ps = _o;
            mUsingEndFailure.Add(_ps);
        }
        return _ps;
    }

    /// <summary>
    /// 播放回合结束失败特效
    /// </summary>
    /// <returns></returns>
    public void PlayEndFailure(Vector3 pos)
    {
        ParticleSystem _ps = ObtainEndFailure();
        _ps.transform.position=pos;
        // Setting the parent after the world position keeps that position, because assigning
        // Transform.parent preserves world space.
        _ps.transform.parent = gameObject.transform.parent;
        _ps.Play();
    }

    /// <summary>
    /// 播放回合结束成功特效
    /// </summary>
    /// <returns></returns>
    public void PlayEndSuccess(Vector3 pos)
    {
        ParticleSystem _ps = ObtainEndSuccess();
        _ps.transform.position = pos;
        _ps.transform.parent = gameObject.transform.parent;
        _ps.Play();
    }

    #endregion
}
