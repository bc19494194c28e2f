/*
 * Runs the on-screen rhythm round for a drum-beat mode: a time line sweeps across a board of
 * twelve ball slots, timeline events build a chain of operators from each round's notes, and a
 * drum beat or the round's end closes the round, scores where the time line stands against the
 * check line and shows rank feedback. Timeline handlers take a TimeLineElement, and the dance and
 * animation events are forwarded to each room player in seats 0 to 3. Round state is set in
 * OnRoundBegin, advanced by OpStepOver as operators complete and reset by CloseRound. Connecting
 * lines and end-of-note particle effects are pooled in paired unused/using lists. OnUpdate is
 * public and not a Unity message, so the time line moves only when another object calls it.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data;

/// <summary>
/// Holds the scene references for the board, time line and rank feedback, plus the per-round state
/// shared by the timeline and operator handlers below.
/// </summary>
public class CTranditionalAnimation : MonoBehaviour
{
    /// <summary>
    /// Number of board columns; each column has an up and a down slot, so mBallArr holds 2 *
    /// MaxBallNum balls with the up ball at 2*i and the down ball at 2*i+1.
    /// </summary>
    private const int MaxBallNum = 6;

    /// <summary>
    /// Orthographic camera whose size is set once in Start from the screen aspect.
    /// </summary>
    [SerializeField]
    private Camera Opeartor;
    [SerializeField]
    private CTranditionalMatch m_Match;
    [SerializeField]
    private CTranditionalSound m_Sound;
    [SerializeField]
    private GameObject m_BallCaptain;
    /// <summary>
    /// Column spacing runs from this x to m_BallPosRB's x; the up row takes this y.
    /// </summary>
    [SerializeField]
    private Transform m_BallPosLT;
    /// <summary>
    /// The down row takes this y.
    /// </summary>
    [SerializeField]
    private Transform m_BallPosRB;
    /// <summary>
    /// The three rotations below are copied onto connecting lines, chosen by whether the next ball
    /// is lower, higher or level.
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
    [SerializeField]
    private GameObject m_TimeLineSharp;
    [SerializeField]
    private PlayMakerFSM m_TimeLineEffect;
    /// <summary>
    /// Begin and end bounds between which OnUpdate wraps the time line.
    /// </summary>
    [SerializeField]
    private Transform m_TimeLineBegin;
    [SerializeField]
    private Transform m_TimeLineEnd;
    /// <summary>
    /// Scoring reference: the round mark is taken from the time line's x offset from this
    /// transform.
    /// </summary>
    [SerializeField]
    private Transform m_CheckLine;
    /// <summary>
    /// Its distance from m_CheckLine is handed to mResult.InitResult when the match is prepared.
    /// </summary>
    [SerializeField]
    private Transform m_CheckEdgeRight;

    [SerializeField]
    private TranditionalDrumBeat m_DrumBeatBtn;
    [SerializeField]
    private TranditionalContinuousP m_BeatContinuousP;
    /// <summary>
    /// Indexed by rank value minus one in OnBeatResult; OnBeatContinuousP uses the fifth entry
    /// directly.
    /// </summary>
    [SerializeField]
    private Animation[] m_RoundRankAni;
    [SerializeField]
    private Animation m_RoundReadyAni;
    [SerializeField]
    private Animation m_RoundGoAni;
    [SerializeField]
    private CShowTimeFx m_ShowTimeFx;
    [SerializeField]
    private GameObject m_Panel;

    [SerializeField]
    private ParticleSystem m_EndSuccessPS;
    [SerializeField]
    private ParticleSystem m_EndFailurePS;

    /// <summary>
    /// True from OnRoundBegin creating at least one operator until CloseRound; gates both
    /// OnDrumBeat and OnRoundEnd so a round is scored once.
    /// </summary>
    bool mRoundOpen = false;
    /// <summary>
    /// Set by OpStepOver when the last operator of the round reports its step.
    /// </summary>
    bool mOpFinish = false;
    bool mBeatValid = false;
    int mRoundIndex = 0;
    /// <summary>
    /// Total clicks the round expects: one per ball, two for a double single note; handed to
    /// scoring.
    /// </summary>
    int mRoundBallCount = 0;
    float mTimeLineSpeed = 0;
    /// <summary>
    /// Rank animation currently shown, kept so the next result can stop and hide it first.
    /// </summary>
    Animation mPlayingRankAni = null;
    /// <summary>
    /// Built once in OnMatchPrepare; OnRoundBegin indexes it with Position[0] * 2 + Position[1].
    /// </summary>
    TranditionalBall[] mBallArr = null;
    TranditionalResult mResult = new TranditionalResult();

    /// <summary>
    /// A line sits in exactly one of these two lists; ObtainLine moves it to the using list and
    /// CloseRound returns the whole using list.
    /// </summary>
    List<TranditionalLine> mUnuselines = new List<TranditionalLine>();
    List<TranditionalLine> mUsinglines = new List<TranditionalLine>();

    /// <summary>
    /// End-effect pools: ObtainEndFailure/ObtainEndSuccess move an effect into the using list, and
    /// OnRoundBegin returns all using effects to the unused lists.
    /// </summary>
    List<ParticleSystem> mUnusedEndFailure = new List<ParticleSystem>();
    List<ParticleSystem> mUsingEndFailure = new List<ParticleSystem>();
    List<ParticleSystem> mUnusedEndSuccess = new List<ParticleSystem>();
    List<ParticleSystem> mUsingEndSuccess = new List<ParticleSystem>();

    /// <summary>
    /// Operators of the current round in creation order; an operator's OpStep equals its index
    /// here.
    /// </summary>
    List<TranditionalOperator> mRoundOperators = new List<TranditionalOperator>();

    /// <summary>
    /// Units per DeltaTime that OnUpdate moves the time line; OnAdjustSpeed also sets it.
    /// </summary>
    public float TimeLineSpeed { set { mTimeLineSpeed = value; } }

    void Start()
    {
        UpdataOpeartorSize();
    }

    private void UpdataOpeartorSize()
    {
        if (Opeartor != null)
        {
            // Size equals (800/width) / (480/height); for 1920x1080 that is 0.4167 / 0.4444 =
            // 0.9375, and for 1600x960 it is exactly 1.
            float a = 800f / Screen.width;
            float b = 480f / Screen.height;
            Opeartor.orthographicSize = 1f * a / b;
        }
    }

    public void OnUpdate()
    {
        // Distance for this step comes from the match's DeltaTime, not Unity's frame time.
        float xOffset = m_Match.DeltaTime * mTimeLineSpeed;

        Vector3 pos = m_TimeLine.transform.position;
        Vector3 pos2 = m_TimeLineEnd.position;
        pos.x += xOffset;
        // Past the end, the overshoot is carried to the begin bound: with end 5, begin -5 and pos
        // 5.2, the new x is 5.2 - 5 + (-5) = -4.8.
        if (pos.x > pos2.x)
        {
            pos.x -= pos2.x;
            pos.x += m_TimeLineBegin.position.x;

            // The time line is hidden on wrap and the match resynchronises its time from audio
            // next frame; the wrapped position is still written below.
            m_TimeLine.SetActive(false);
            m_Match.AdjustTimeFromAudioSourceTimeNextFrame();
        }
        m_TimeLine.transform.position = pos;
    }

    TranditionalLine ObtainLine()
    {
        TranditionalLine l = null;
        // Reuses the oldest free line before instantiating; either way the line ends in
        // mUsinglines so CloseRound can reclaim it.
        if (mUnuselines.Count > 0)
        {
            l = mUnuselines[0];
            mUnuselines.RemoveAt(0);
            mUsinglines.Add(l);
        }
        else
        {
            // New lines go under m_BallCaptain on layer 31, start inactive and keep unit local
            // scale.
            GameObject gameObject = GameObject.Instantiate(m_LinePreb) as GameObject;
            gameObject.name = "Line";
            gameObject.transform.parent = m_BallCaptain.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.layer = 31;
            gameObject.SetActive(false);
            l = gameObject.GetComponent<TranditionalLine>();
            mUsinglines.Add(l);
        }
        return l;
    }

    ParticleSystem ObtainEndSuccess()
    {
        ParticleSystem ps = null;
        // Same pool pattern as ObtainLine; a new instance is stopped so it waits for Play. Effects
        // obtained in a round return to the pool only at the next OnRoundBegin.
        if (mUnusedEndSuccess.Count > 0)
        {
            ps = mUnusedEndSuccess[0];
            mUnusedEndSuccess.RemoveAt(0);
            mUsingEndSuccess.Add(ps);
        }
        else
        {
            ParticleSystem newPS = GameObject.Instantiate(m_EndSuccessPS) as ParticleSystem;
            newPS.name = "EndSuccess";
            newPS.transform.parent = m_BallCaptain.transform;
            newPS.transform.localScale = Vector3.one;
            newPS.Stop();
            ps = newPS;
            mUsingEndSuccess.Add(ps);
        }
        return ps;
    }

    ParticleSystem ObtainEndFailure()
    {
        ParticleSystem ps = null;
        if (mUnusedEndFailure.Count > 0)
        {
            ps = mUnusedEndFailure[0];
            mUnusedEndFailure.RemoveAt(0);
            mUsingEndFailure.Add(ps);
        }
        else
        {
            ParticleSystem newPS = GameObject.Instantiate(m_EndFailurePS) as ParticleSystem;
            newPS.name = "EndFailure";
            newPS.transform.parent = m_BallCaptain.transform;
            newPS.transform.localScale = Vector3.one;
            newPS.Stop();
            ps = newPS;
            mUsingEndFailure.Add(ps);
        }
        return ps;
    }

    /// <summary>
    /// Takes a pooled failure effect, moves it to the world position given and starts it.
    /// </summary>
    public void PlayEndFailure(Vector3 pos)
    {
        ParticleSystem ps = ObtainEndFailure();
        ps.transform.position = pos;
        ps.Play();
    }

    /// <summary>
    /// Takes a pooled success effect, moves it to the world position given and starts it.
    /// </summary>
    public void PlayEndSuccess(Vector3 pos)
    {
        ParticleSystem ps = ObtainEndSuccess();
        ps.transform.position = pos;
        ps.Play();
    }

    void CalculateMarkNotAllCombo()
    {
        // Signed distance, positive when the time line is to the right of the check line; it is
        // scored together with the round's expected click count.
        float dis = m_TimeLine.transform.position.x - m_CheckLine.position.x;
        mResult.AddRoundCheck(dis, mRoundBallCount);
    }

    void CalculateMark()
    {
        CalculateMarkNotAllCombo();

        // Reports the round's mark, rank and continuous-P count to the match after AddRoundCheck
        // has updated them.
        m_Match.HandleRoundMark(mRoundIndex, mResult.LatestRoundMark, mResult.LatestRoundRank, mResult.ContinuousPCount.Value);

        // 连续P标
        if (mResult.ContinuousPCount.Value > 0)
        {
            base.SendMessage("OnBeatContinuousP", mResult.ContinuousPCount.Value, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            base.SendMessage("OnBeatResult", (BeatResultRank)mResult.LatestRoundRank.Value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void AddRoundOperator(TranditionalOperator op)
    {
        // Null operators are skipped. OpStep is the index the operator will get in the list, which
        // OpStepOver uses to find the next one.
        if (op != null)
        {
            op.OpStep = mRoundOperators.Count;
            op.Prepare();
            mRoundOperators.Add(op);
        }
    }

    void ClearRoundOperator(BeatResultRank rank)
    {
        // Each operator is finished with the round's rank, then the list is emptied for the next
        // round.
        foreach (TranditionalOperator op in mRoundOperators)
        {
            op.Finish(rank);
        }
        mRoundOperators.Clear();
    }

    void CloseRound()
    {
        // Clicking is turned off before scoring so no further beat reaches this round.
        if (m_DrumBeatBtn != null)
        {
            m_DrumBeatBtn.EnableClick = false;
        }
        // Scoring must come before ClearRoundOperator, which reads the rank it produces.
        CalculateMark();
        ClearRoundOperator((BeatResultRank)mResult.LatestRoundRank.Value);
        mRoundOpen = false;
        mOpFinish = false;
        mBeatValid = false;
        mRoundBallCount = 0;

        // All lines used this round go back to the free pool.
        mUnuselines.AddRange(mUsinglines);
        mUsinglines.Clear();
    }

    #region TimeLine

    void OnAdjustSpeed(TimeLineElement tle)
    {
        mTimeLineSpeed = (float)tle.GetParamByIndex(0);
    }

    void OnStartCountDown(TimeLineElement tle)
    {
        // The parameter is cast to byte before the enum; values other than Ready and Go are
        // ignored.
        MatchCountDown cd = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (cd == MatchCountDown.Ready)
        {
            m_RoundReadyAni.gameObject.SetActive(true);
            m_RoundReadyAni.Play();
        }
        else if (cd == MatchCountDown.Go)
        {
            // Go replaces the Ready animation rather than playing beside it.
            m_RoundReadyAni.gameObject.SetActive(false);
            m_RoundGoAni.gameObject.SetActive(true);
            m_RoundGoAni.Play();
        }
    }

    void OnPrepareDance(TimeLineElement tle)
    {
        // Seats 0 to 3 are visited; empty seats are skipped, and DontRequireReceiver lets a player
        // object without the handler ignore the message.
        for (int pos = 0; pos < 4; ++pos)
        {
            var player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnStartDance(TimeLineElement tle)
    {
        for (int pos = 0; pos < 4; ++pos)
        {
            var player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnPlayAnimation(TimeLineElement tle)
    {
        for (int pos = 0; pos < 4; ++pos)
        {
            var player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnBlendAnimation(TimeLineElement tle)
    {
        for (int pos = 0; pos < 4; ++pos)
        {
            var player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnRemoveAnimation(TimeLineElement tle)
    {
        for (int pos = 0; pos < 4; ++pos)
        {
            var player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnMatchPrepare(bool isDancer)
    {
        // Absolute distance, so the result does not depend on which side of the check line the
        // right edge lies.
        float disCheck = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckLine.position.x);
        mResult.InitResult(disCheck);

        // Time line, marker and drum button stay off until a round begins.
        m_TimeLine.SetActive(false);
        m_TimeLineSharp.SetActive(false);
        m_DrumBeatBtn.EnableClick = false;

        mBallArr = new TranditionalBall[MaxBallNum * 2];
        // Dividing by 5 makes the six columns span exactly from LT to RB: with LT.x -5 and RB.x 5
        // the step is 2 and columns sit at -5, -3, -1, 1, 3, 5.
        float disLTToRB = (m_BallPosRB.position.x - m_BallPosLT.position.x) / 5f;
        for (int i = 0; i < MaxBallNum; ++i)
        {
            Vector3 basePos = m_BallPosLT.position;
            // Holders share z -0.5; each holder is an empty object so the ball below can be offset
            // locally.
            basePos.z = -0.5f;

            int upIndex = 2 * i;
            basePos.x += disLTToRB * i;

            GameObject objUp = new GameObject();
            objUp.name = "Up" + i;
            objUp.transform.parent = m_BallCaptain.transform;
            objUp.transform.position = basePos;
            objUp.transform.localScale = Vector3.one;
            objUp.layer = 31;

            GameObject objBallUp = GameObject.Instantiate(m_BallPreb) as GameObject;
            objBallUp.name = "Ball";
            objBallUp.transform.parent = objUp.transform;
            objBallUp.transform.localPosition = Vector3.zero;
            objBallUp.transform.localScale = Vector3.one;
            objBallUp.layer = 31;
            objBallUp.SetActive(false);

            TranditionalBall ballUp = objBallUp.GetComponent<TranditionalBall>();
            mBallArr[upIndex] = ballUp;

            // Each ball's local z is twice its array index, so slot 0 is at 0 and slot 11 at 22,
            // giving every slot a distinct depth.
            mBallArr[upIndex].transform.localPosition = new Vector3(0, 0, upIndex * 2);


            int downIndex = 2 * i + 1;
            // The down holder reuses the column's x and takes the RB row's y.
            basePos.y = m_BallPosRB.position.y;

            GameObject objDown = new GameObject();
            objDown.name = "Down" + i;
            objDown.transform.parent = m_BallCaptain.transform;
            objDown.transform.position = basePos;
            objDown.transform.localScale = Vector3.one;
            objDown.layer = 31;

            GameObject objBallDown = GameObject.Instantiate(m_BallPreb) as GameObject;
            objBallDown.name = "Ball";
            objBallDown.transform.parent = objDown.transform;
            objBallDown.transform.localPosition = Vector3.zero;
            objBallDown.transform.localScale = Vector3.one;
            objBallDown.layer = 31;
            objBallDown.SetActive(false);

            TranditionalBall ballDown = objBallDown.GetComponent<TranditionalBall>();
            mBallArr[downIndex] = ballDown;

            mBallArr[downIndex].transform.localPosition = new Vector3(0, 0, downIndex * 2);
        }
    }

    void OnMatchBegin()
    {
        for (int pos = 0; pos < 4; ++pos)
        {
            var player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.gameObject.SendMessage("OnMatchBegin", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnRoundBegin(TimeLineElement tle)
    {
        // The round index parameter selects the round data from the match's stage detail; the time
        // line is shown below even when no round data is found.
        int roundIndex = (int)tle.GetParamByIndex(0);
        TranditionalRoundInfo roundInfo = m_Match.StageDatail.GetRoundInfoByIndex(roundIndex);
        if (roundInfo != null)
        {
            int clickCount = 0;
            mRoundIndex = roundIndex;
            foreach (TranditionalSubNote[] group in roundInfo.BallList)
            {
                // A single note becomes one operator on its ball; a double note sets ClickCount 2
                // and adds two to clickCount. Out-of-range positions create no operator.
                if (group.Length == 1) // single
                {
                    TranditionalSingleOp singleOp = new TranditionalSingleOp();
                    if (group[0].Position[0] < MaxBallNum 
                     && group[0].Position[0] >= 0
                     && group[0].Position[1] < MaxBallNum
                     && group[0].Position[1] >= 0)
                    {
                        int index = group[0].Position[0] * 2 + group[0].Position[1];
                        if (group[0].Double)
                        {
                            mBallArr[index].ClickCount = 2;
                            ++clickCount;
                        }
                        else
                        {
                            mBallArr[index].ClickCount = 1;
                        }
                        ++clickCount;

                        singleOp.Ani = this;
                        singleOp.Sound = m_Sound;
                        singleOp.OpElement = mBallArr[index];
                        AddRoundOperator(singleOp);
                    }
                }
                else if (group.Length > 1) // multi
                {
                    // A group of several notes becomes one operator: its first ball plus a line
                    // from each ball to the next.
                    TranditionalMultiOp multiOp = new TranditionalMultiOp();
                    TranditionalBall prevBall = null;
                    TranditionalBall currBall = null;
                    int lastIndex = 0;
                    foreach (TranditionalSubNote note in group)
                    {
                        if (note.Position[0] < MaxBallNum 
                         && note.Position[0] >= 0
                         && note.Position[1] < MaxBallNum
                         && note.Position[1] >= 0)
                        {
                            int index = note.Position[0] * 2 + note.Position[1];
                            currBall = mBallArr[index];
                            currBall.ClickCount = 1;
                            ++clickCount;
                        }

                        // A line is built only once a previous ball exists, so a group of n notes
                        // in range yields n - 1 lines.
                        if (prevBall != null && currBall != null)
                        {
                            Vector3 currPos = currBall.transform.position;
                            Vector3 prevPos = prevBall.transform.position;

                            TranditionalLine ctLine = ObtainLine();
                            if (ctLine != null)
                            {
                                Quaternion rotate = ctLine.transform.rotation;
                                // Level balls get T2T, a lower next ball T2B, a higher one B2T;
                                // for slot 0 (up, column 0) to slot 3 (down, column 1) the line is
                                // T2B when the up row sits higher than the down row.
                                if (Mathf.Approximately(prevPos.y, currPos.y))
                                {
                                    rotate = m_BallRotT2T.rotation;
                                }
                                else if (prevPos.y > currPos.y)
                                {
                                    rotate = m_BallRotT2B.rotation;
                                }
                                else
                                {
                                    rotate = m_BallRotB2T.rotation;
                                }
                                // The line starts at the previous ball and points with the chosen
                                // rotation.
                                ctLine.transform.position = prevPos;
                                ctLine.transform.rotation = rotate;

                                multiOp.AddElement(ctLine);
                            }
                        }
                        // Only the group's first ball is added as an element; later balls enter
                        // the operator through the lines.
                        if (lastIndex == 0)
                        {
                            multiOp.AddElement(currBall);
                        }
                        prevBall = currBall;

                        ++lastIndex;
                    }
                    multiOp.Ani = this;
                    multiOp.Sound = m_Sound;

                    AddRoundOperator(multiOp);
                }
            }
            // The round opens only when at least one operator was built; otherwise the marker
            // stays hidden and no click is enabled.
            if (mRoundOperators.Count > 0)
            {
                mRoundOpen = true;
                mOpFinish = false;
                mBeatValid = false;
                mRoundBallCount = clickCount;
                m_TimeLineSharp.SetActive(true);
                // Only the first operator is enabled now; each later one is enabled by OpStepOver
                // when its predecessor completes.
                mRoundOperators[0].HasGuide = m_Match.HasGuide;
                mRoundOperators[0].Enable();
                if (m_DrumBeatBtn != null)
                {
                    m_DrumBeatBtn.EnableClick = true;
                }
            }
            else
            {
                m_TimeLineSharp.SetActive(false);
            }
        }
        m_TimeLine.SetActive(true);

        // End effects from the previous round return to their pools here, not in CloseRound.
        mUnusedEndFailure.AddRange(mUsingEndFailure);
        mUsingEndFailure.Clear();

        mUnusedEndSuccess.AddRange(mUsingEndSuccess);
        mUsingEndSuccess.Clear();
    }

    void OnRoundEnd(TimeLineElement tle)
    {
        // If a drum beat already closed the round, this is a no-op, so the round is not scored
        // twice.
        if (mRoundOpen)
        {
            CloseRound();
        }
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        // 展示时间前端处理，特效、角色动作
        for (int pos = 0; pos < 4; ++pos)
        {
            var player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                player.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
            }
        }

        // all rank animation
        if (mPlayingRankAni != null)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }
        if (m_BeatContinuousP != null)
        {
            m_BeatContinuousP.StopEffect();
            m_BeatContinuousP.gameObject.SetActive(false);
        }

        // Warning: all the rank effect in BallCaptain
        foreach (var faliurePs in mUsingEndFailure)
        {
            faliurePs.Stop();
            faliurePs.Clear();
        }
        
        foreach (var successPs in mUsingEndSuccess)
        {
            successPs.Stop();
            successPs.Clear();
        }

        foreach (var faliurePs in mUnusedEndFailure)
        {
            faliurePs.Stop();
            faliurePs.Clear();
        }

        foreach (var successPs in mUnusedEndSuccess)
        {
            successPs.Stop();
            successPs.Clear();
        }

        m_Panel.SetActive(false);
        if (m_ShowTimeFx != null)
        {
            m_ShowTimeFx.Play();
        }
        if (CSceneBehaviour.Current != null)
        {
            // Sent without DontRequireReceiver, so the current scene object is expected to handle
            // OnBeginShowTime.
            CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
        }
    }

    void OnShowTimeEnd(TimeLineElement tle)
    {
        // Restores the panel hidden by OnShowTimeBegin and notifies the scene.
        m_Panel.SetActive(true);
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.SendMessage("OnEndShowTime");
        }
    }

    #endregion

    #region Operator

    void OnDrumBeat()
    {
        // The time line hides on every beat, even when no round is open.
        m_TimeLine.SetActive(false);
        if (mRoundOpen)
        {
            mBeatValid = true;
            if (m_DrumBeatBtn != null)
            {
                m_DrumBeatBtn.PlayDrumBeating();
            }

            if (m_TimeLineEffect != null)
            {
                // The click effect moves only in x to where the time line stands, keeping its own
                // y and z, then fires the FSM's "clickeffect" event.
                Vector3 pos = m_TimeLineEffect.gameObject.transform.position;
                pos.x = m_TimeLine.transform.position.x;

                m_TimeLineEffect.gameObject.transform.position = pos;
                m_TimeLineEffect.gameObject.SetActive(true);

                m_TimeLineEffect.SendEvent("clickeffect");
            }
             
            // Closing here scores the time line's position at the moment of the beat, before the
            // next OnUpdate moves it.
            CloseRound();
        }
    }

    void OnBeatResult(BeatResultRank rank)
    {
        // A plain rank result hides any continuous-P counter first.
        m_BeatContinuousP.StopEffect();
        m_BeatContinuousP.gameObject.SetActive(false);

        // Rank values start at 1 for the first animation: rank 1 plays element 0, rank 3 plays
        // element 2.
        int index = (int)rank - 1;
        if (index < m_RoundRankAni.Length)
        {
            if (mPlayingRankAni != null)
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
        if (mPlayingRankAni != null)
        {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }

        // Counts above 1 show the counter effect with the count; a count of 1 hides it and plays
        // the fifth rank animation instead.
        if (continuousPCount > 1)
        {
            m_BeatContinuousP.gameObject.SetActive(true);
            m_BeatContinuousP.ChangeCount(continuousPCount);
            m_BeatContinuousP.PlayEffect();
        }
        else
        {
            // wait finish
            m_BeatContinuousP.StopEffect();
            m_BeatContinuousP.gameObject.SetActive(false);

            int index = 4;
            mPlayingRankAni = m_RoundRankAni[index];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }

    public void OpStepOver(int opStep)
    {
        // Steps outside the operator list are ignored.
        if (opStep >= 0 && opStep < mRoundOperators.Count)
        {
            // With three operators, step 0 enables operator 1, step 1 enables operator 2 and step
            // 2 marks the round's operators finished.
            if (opStep == mRoundOperators.Count - 1)
            {
                mOpFinish = true;
            }
            else
            {
                int narrationOpStep = opStep + 1;
                mRoundOperators[narrationOpStep].HasGuide = m_Match.HasGuide;
                mRoundOperators[narrationOpStep].Enable();
            }
        }       
    }
    #endregion

}
