/*
 * Drives a two-drum rhythm lane: balls and round bars are children of one captain transform that
 * OnUpdate slides right along the timeline, and each drum press is judged against the oldest
 * ball's distance from the check line. Timeline callbacks (OnRoundBall, OnRoundBar) pull objects
 * from per-type pools into FIFO "using" queues. Those objects return to the pools when hit, missed
 * or pushed past the right edge. Every judged ball feeds CTaiguBeatResult, whose marks go to
 * CHeartBeatMatch and, through SendMessage, to the rank and combo handlers of this component. A
 * left or right press on a mixed ball is held briefly so that a press of the other side can join
 * it into one mixed hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data;

public class CHeartBeatTGAni : MonoBehaviour {

    [SerializeField]
    private float m_ThresholdTime = 0.1f; // 用于"左右"判定连击"交击"时,超过该时间间隔的连击则判为"交击"
    [SerializeField]
    private Camera cameraOpeartor;
    [SerializeField]
    private CHeartBeatMatch m_Match;
    [SerializeField]
    private Transform m_BeginPos;
    [SerializeField]
    private Transform m_CheckPos;
    [SerializeField]
    private Transform m_CheckEdgeRight;
    [SerializeField]
    private GameObject m_BallCaptain;
    [SerializeField]
    private GameObject m_BallCache;
    [SerializeField]
    private TaiguCombo m_BeatCombo;
    [SerializeField]
    private GameObject m_RedDrumUp;
    [SerializeField]
    private GameObject m_RedDrumDown;
    [SerializeField]
    private GameObject m_BlueDrumUp;
    [SerializeField]
    private GameObject m_BlueDrumDown;
    [SerializeField]
    private GameObject m_RoundBarPreb;
    [SerializeField]
    private GameObject m_RedBallPreb;
    [SerializeField]
    private GameObject m_BlueBallPreb;
    [SerializeField]
    private GameObject m_MixBallPreb;
    [SerializeField]
    private Animation m_HitRedAni;
    [SerializeField]
    private Animation m_HitBlueAni;
    [SerializeField]
    private Animation m_HitMixAni;
    [SerializeField]
    private Animation[] m_BeatRankAni;
    [SerializeField]
    private GameObject m_SpecialParticle;

    /// <summary>
    /// World units per second of match time that the captain moves; OnUpdate, the round-bar
    /// lateness shift and ball placement all scale by it.
    /// </summary>
    private float mBallSpeed;
    /// <summary>
    /// Counts every ball obtained; each new ball sits 0.001 further along z than the one before it.
    /// </summary>
    private int mBallDepth;

    private bool m_bIsInShowTime;
    private bool m_bIsInSelectTime;

    /// <summary>
    /// Accumulates per-beat and per-round scoring; its check range comes from InitResult in
    /// OnMatchPrepare.
    /// </summary>
    private CTaiguBeatResult mBeatResult = new CTaiguBeatResult();
    private Queue<GameObject> mUnuseRoundBar = new Queue<GameObject>();
    /// <summary>
    /// Round bars in spawn order, so Peek always returns the one nearest the right edge.
    /// </summary>
    private Queue<GameObject> mUsingRoundBar = new Queue<GameObject>();
    private Queue<TaiguDrumBall> mUnuseRedBalls = new Queue<TaiguDrumBall>();
    private Queue<TaiguDrumBall> mUnuseBlueBalls = new Queue<TaiguDrumBall>();
    private Queue<TaiguDrumBall> mUnuseMixBalls = new Queue<TaiguDrumBall>();
    /// <summary>
    /// Balls in spawn order. The head is the only ball that can be judged, because earlier balls
    /// are further right.
    /// </summary>
    private Queue<TaiguDrumBall> mUsingBalls = new Queue<TaiguDrumBall>();

    #region 控制判定"交击"用的临时数据

    /// <summary>
    /// Realtime of a pending first press on a mixed ball; 0 means nothing is pending, which is the
    /// value OnUpdate tests against.
    /// </summary>
    private float mLastBeatTime;
    private TaiguBeatType mLastBeatType;

    #endregion

    /// <summary>
    /// Write-only; the value should be set before the match starts moving, since positions are
    /// derived from it and not stored.
    /// </summary>
    public float BallSpeed {
        set { mBallSpeed = value; }
    }

    /// <summary>
    /// Must be called each frame by its owner; it recomputes the captain's x from match time
    /// instead of adding deltas. For example, with speed 2 and CurrentTime 3 the captain sits 6
    /// units right of m_BeginPos.
    /// </summary>
    public void OnUpdate() {
        // 更新鼓球 X 坐标
        Vector3 captainPos = m_BallCaptain.transform.position;
        captainPos.x = m_BeginPos.position.x + mBallSpeed * m_Match.CurrentTime;
        m_BallCaptain.transform.position = captainPos;

        // Runs after the move so that objects pushed past the edge this frame are retired at once;
        // only the head bar and the head ball are checked per frame.
        CheckExceed();

        // 超过阈值的交击判定判为左右击打
        if (!Mathf.Approximately(mLastBeatTime, 0) &&
            mLastBeatTime + m_ThresholdTime < Time.realtimeSinceStartup) {
            // Drops the pending half of a mixed hit once the window has passed; the swallowed
            // press is not re-judged.
            mLastBeatTime = 0;
            mLastBeatType = TaiguBeatType.Nothing;
        }
    }

    #region 处理"交击"/"左右"

    /// <summary>
    /// Turns left/right presses on an in-range mixed ball into a two-step handshake. The first
    /// press is stored and returned as Ignore. A later press of the other side becomes LRMix and
    /// clears the state. A repeat of the same side passes through unchanged, so CheckBeat judges
    /// Left against RBMix as invalid and the ball counts as a miss.
    /// </summary>
    private TaiguBeatType FixBeatType(TaiguBeatType beatType) {
        // 打着同基准线同时按下"左右"做为交击处理
        if (beatType == TaiguBeatType.Left ||
            beatType == TaiguBeatType.Right) {
            var ball = CurrentLeadBall();
            if (ball != null &&
                ball.BallType == TaiguBallType.RBMix) {
                float offset = ball.transform.position.x - m_CheckPos.position.x;
                if (mBeatResult.InCheckRange(offset)) {
                    if (mLastBeatType == TaiguBeatType.Nothing) {
                        mLastBeatTime = Time.realtimeSinceStartup;
                        mLastBeatType = beatType;
                        beatType = TaiguBeatType.Ignore;
                    } else if (mLastBeatType != beatType) {
                        mLastBeatTime = 0;
                        mLastBeatType = TaiguBeatType.Nothing;
                        beatType = TaiguBeatType.LRMix;
                    }
                }
            }
        }

        return beatType;
    }

    #endregion

    #region 判断击打是否成功

    /// <summary>
    /// Only three pairings count as hits: Red with Left, Blue with Right, and RBMix with LRMix;
    /// anything else, including LRMix on a single-colour ball, is invalid.
    /// </summary>
    private bool IsBeatValid(TaiguBallType ballType, TaiguBeatType beatType) {
        if (ballType == TaiguBallType.Red && beatType == TaiguBeatType.Left) {
            return true;
        } else if (ballType == TaiguBallType.Blue && beatType == TaiguBeatType.Right) {
            return true;
        } else if (ballType == TaiguBallType.RBMix && beatType == TaiguBeatType.LRMix) {
            return true;
        }
        return false;
    }

    #endregion

    #region 回合分隔球(debug)

    /// <summary>
    /// Reuses a parked bar when one exists, or else clones the prefab on layer 31. Either way the
    /// bar is placed at the start x, one unit deeper in z than the captain, under the captain, so
    /// it moves with it.
    /// </summary>
    private GameObject ObtainRoundBar() {
        GameObject result = null;
        if (mUnuseRoundBar.Count > 0) {
            result = mUnuseRoundBar.Dequeue();
            result.SetActive(true);
        } else {
            result = (GameObject)Instantiate(m_RoundBarPreb,
                                               m_RoundBarPreb.transform.position,
                                               m_RoundBarPreb.transform.rotation);
            result.layer = 31;
            result.name = "RoundBar";
        }

        Vector3 containerPos = m_BallCaptain.transform.position;
        containerPos.x = m_BeginPos.position.x;
        containerPos.z += 1;
        result.transform.parent = m_BallCaptain.transform;
        result.transform.localScale = Vector3.one;
        result.transform.position = containerPos;

        return result;
    }

    /// <summary>
    /// Parks the bar inactive under the cache object so ObtainRoundBar can hand it out again.
    /// </summary>
    private void RecycleRoundBar(GameObject roundBar) {
        roundBar.transform.parent = m_BallCache.transform;
        roundBar.transform.localPosition = Vector3.zero;
        roundBar.SetActive(false);

        mUnuseRoundBar.Enqueue(roundBar);
    }

    #endregion

    #region 击打球

    /// <summary>
    /// The three Create methods differ only in prefab and name; each clone goes on layer 31 and
    /// must carry a TaiguDrumBall component, which is what the pools hold.
    /// </summary>
    private TaiguDrumBall CreateRedBall() {
        GameObject prefabObj = null;
        prefabObj = (GameObject)Instantiate(m_RedBallPreb,
                                              m_RedBallPreb.transform.position,
                                              m_RedBallPreb.transform.rotation);
        prefabObj.layer = 31;
        prefabObj.name = "Red";
        TaiguDrumBall result = prefabObj.GetComponent<TaiguDrumBall>();
        return result;
    }

    private TaiguDrumBall CreateBlueBall() {
        GameObject prefabObj = null;
        prefabObj = (GameObject)Instantiate(m_BlueBallPreb,
                                             m_BlueBallPreb.transform.position,
                                             m_BlueBallPreb.transform.rotation);
        prefabObj.layer = 31;
        prefabObj.name = "Blue";
        TaiguDrumBall result = prefabObj.GetComponent<TaiguDrumBall>();
        return result;
    }

    private TaiguDrumBall CreateMixBall() {
        GameObject prefabObj = null;
        prefabObj = (GameObject)Instantiate(m_MixBallPreb,
                                             m_MixBallPreb.transform.position,
                                             m_MixBallPreb.transform.rotation);
        prefabObj.layer = 31;
        prefabObj.name = "Mix";
        TaiguDrumBall result = prefabObj.GetComponent<TaiguDrumBall>();
        return result;
    }

    /// <summary>
    /// Picks the pool by type: Red and Blue have their own, and every other type strictly between
    /// Nothing and End uses the mixed pool. Pooled balls are reactivated, and new ones are created
    /// only when their pool is empty.
    /// </summary>
    private TaiguDrumBall ObtainDrumBall(TaiguBallType ballType) {
        TaiguDrumBall result = null;
        if (ballType > TaiguBallType.Nothing &&
            ballType < TaiguBallType.End) {
            if (ballType == TaiguBallType.Red) {
                if (mUnuseRedBalls.Count > 0) {
                    result = mUnuseRedBalls.Dequeue();
                    result.gameObject.SetActive(true);
                } else
                    result = CreateRedBall();
            } else if (ballType == TaiguBallType.Blue) {
                if (mUnuseBlueBalls.Count > 0) {
                    result = mUnuseBlueBalls.Dequeue();
                    result.gameObject.SetActive(true);
                } else
                    result = CreateBlueBall();
            } else {
                if (mUnuseMixBalls.Count > 0) {
                    result = mUnuseMixBalls.Dequeue();
                    result.gameObject.SetActive(true);
                } else
                    result = CreateMixBall();
            }
        }

        Vector3 containerPos = m_BallCaptain.transform.position;
        containerPos.x = m_BeginPos.position.x; // 起始X位置就从起点开始
        // Staggers depth so that overlapping balls draw in a stable order; the third ball obtained
        // gets +0.002.
        containerPos.z += mBallDepth * 0.001f;
        result.transform.parent = m_BallCaptain.transform;
        result.transform.localScale = Vector3.one;
        result.transform.position = containerPos;
        ++mBallDepth;
        return result;
    }

    /// <summary>
    /// Clears IsKeyBall so a reused ball does not end a round by mistake, then parks it by its own
    /// BallType. Types without a pool are destroyed rather than queued.
    /// </summary>
    private void RecycleDrumBall(TaiguDrumBall drumBall) {
        drumBall.IsKeyBall = false;
        drumBall.transform.parent = m_BallCache.transform;
        drumBall.transform.localPosition = Vector3.zero;
        drumBall.gameObject.SetActive(false);
        TaiguBallType ballType = drumBall.BallType;
        switch (ballType) {
            case TaiguBallType.Red:
                mUnuseRedBalls.Enqueue(drumBall);
                break;
            case TaiguBallType.Blue:
                mUnuseBlueBalls.Enqueue(drumBall);
                break;
            case TaiguBallType.RBMix:
                mUnuseMixBalls.Enqueue(drumBall);
                break;
            default:
                if (drumBall != null)
                    Destroy(drumBall.gameObject);
                break;
        }
    }

    #endregion 

    /// <summary>
    /// Returns null on an empty queue, which lets CheckExceed skip the bar step.
    /// </summary>
    private GameObject CurrentLeadRoundBar() {
        if (mUsingRoundBar.Count > 0) {
            GameObject go = mUsingRoundBar.Peek();
            return go;
        }
        return null;
    }

    private TaiguDrumBall CurrentLeadBall() {
        if (mUsingBalls.Count > 0) {
            TaiguDrumBall drumBall = mUsingBalls.Peek();
            return drumBall;
        }
        return null;
    }

    /// <summary>
    /// Judges only the head ball and only when it is inside the result's check range; presses
    /// outside that range change nothing, and the ball is later retired as a miss by CheckExceed. A
    /// judged press also clears any pending mixed-hit state.
    /// </summary>
    private void CheckBeat(TaiguBeatType beatType) {
        var ball = CurrentLeadBall();
        if (ball != null) // 如果没有可击打的鼓球则忽略击打操作
        {
            float offset = ball.transform.position.x - m_CheckPos.position.x;
            if (mBeatResult.InCheckRange(offset)) {
                bool isValid = IsBeatValid(ball.BallType, beatType);
                HandleBeat(isValid, offset);
                mLastBeatTime = 0;
                mLastBeatType = TaiguBeatType.Nothing;
            }
            // 其余情况下击打走击空或者错过判定,通用走击空/错过的检查
        }
    }

    /// <summary>
    /// A ball that passes the right edge without a judged hit is scored as a miss through
    /// HandleBeat with isValid false.
    /// </summary>
    private void CheckExceed() {
        GameObject roundBar = CurrentLeadRoundBar();
        if (roundBar != null) {
            if (roundBar.transform.position.x > m_CheckEdgeRight.position.x) {
                mUsingRoundBar.Dequeue();
                RecycleRoundBar(roundBar);
            }
        }

        var ball = CurrentLeadBall();
        if (ball != null) {
            if (ball.transform.position.x > m_CheckEdgeRight.position.x) {
                float offset = ball.transform.position.x - m_CheckPos.position.x;
                HandleBeat(false, offset);
            }
        }
    }

    /// <summary>
    /// Dequeues unconditionally, so callers must first confirm through CurrentLeadBall that a ball
    /// exists. Key flag, type and position are read before recycling because RecycleDrumBall clears
    /// IsKeyBall and moves the ball into the cache.
    /// </summary>
    private void HandleBeat(bool isValid, float checkOffset) {
        TaiguDrumBall ball = mUsingBalls.Dequeue();

        bool isKeyBall = ball.IsKeyBall;
        TaiguBallType ballType = ball.BallType;
        Vector3 ballPos = ball.transform.position;
        RecycleDrumBall(ball);
        if (isValid) {
            PlayHitAni(ballType, ballPos);
            mBeatResult.AddBeatCheck(checkOffset);
        } else {
            mBeatResult.AddBeatMiss();
        }

        // RoundIndex is still readable after recycling because RecycleDrumBall does not reset it.
        m_Match.HandleBeatMark(ball.RoundIndex, mBeatResult.LatestBeatMark, mBeatResult.ComnoCount);

        // A key ball closes its round: the round mark and ranks are reported before StartNewRound
        // resets them.
        if (isKeyBall) {
            m_Match.HandleRoundMarkTG(ball.RoundIndex,
                mBeatResult.LatestRoundMark,
                mBeatResult.LatestBeatRank,
                mBeatResult.LatestRoundRank);
            mBeatResult.StartNewRound();
        }

        // These messages reach components on this GameObject, including OnBeatResultTG and
        // OnBeatCombo below. The first call omits DontRequireReceiver, so Unity logs an error if
        // nothing receives it.
        SendMessage("OnBeatResultTG", (PrideLor.Client.Common.BeatResultRank)(byte)mBeatResult.LatestBeatRank.Value);
        SendMessage("OnBeatCombo", mBeatResult.ComnoCount.Value, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Stops the previous hit animation first, so at most one plays, then replays the clip for this
    /// ball type at the ball's last position.
    /// </summary>
    private void PlayHitAni(TaiguBallType ballType, Vector3 hitPos) {
        _HideHitAni();
        if (ballType == TaiguBallType.Red)
            mPlayingDrumAni = m_HitRedAni;
        else if (ballType == TaiguBallType.Blue)
            mPlayingDrumAni = m_HitBlueAni;
        else if (ballType == TaiguBallType.RBMix)
            mPlayingDrumAni = m_HitMixAni;

        mPlayingDrumAni.gameObject.SetActive(true);
        mPlayingDrumAni.transform.position = hitPos;
        mPlayingDrumAni.Play();
    }

    private void _HideHitAni() {
        if (mPlayingDrumAni != null) {
            mPlayingDrumAni.Stop();
            mPlayingDrumAni.gameObject.SetActive(false);
        }
    }

    #region 回调响应

    /// <summary>
    /// The bar starts at m_BeginPos. If the event fires after its timeline time, the bar is shifted
    /// by the lateness: 0.05 s late at speed 4 moves it 0.2 units right, level with where it would
    /// have been.
    /// </summary>
    private void OnRoundBar(TimeLineElement tle) {
        GameObject roundBar = ObtainRoundBar();
        float timeDiff = m_Match.CurrentTime - tle.m_Time;
        if (timeDiff > 0) {
            Vector3 newPos = roundBar.transform.position;
            newPos.x += timeDiff * mBallSpeed;
            roundBar.transform.position = newPos;
        }
        mUsingRoundBar.Enqueue(roundBar);
    }

    /// <summary>
    /// Params are read by index: 0 is the ball type stored as a byte, 1 is the key flag, and 2 is
    /// the round index.
    /// </summary>
    private void OnRoundBall(TimeLineElement tle) {
        TaiguBallType ballType = (TaiguBallType)(byte)tle.GetParamByIndex(0);
        bool isKeyBall = (bool)tle.GetParamByIndex(1);
        int roundIndex = (int)tle.GetParamByIndex(2);
        TaiguDrumBall drumBall = ObtainDrumBall(ballType);
        drumBall.IsKeyBall = isKeyBall;
        drumBall.RoundIndex = roundIndex;
        Vector3 newPos = drumBall.transform.localPosition;
        // The local x is negative in proportion to the element's timeline time, so later balls sit
        // further left of the captain and reach the check line later.
        newPos.x = -1 * tle.m_Time * mBallSpeed * 240;
        drumBall.transform.localPosition = newPos;
        mUsingBalls.Enqueue(drumBall);
    }

    /// <summary>
    /// The show-time and select-time flags block OnHideUIBegin/End from toggling the camera;
    /// entering either phase also clears rank and hit animations.
    /// </summary>
    private void OnShowTimeBegin(TimeLineElement tle) {
        m_bIsInShowTime = true;
        _HidePlayingRankAni();
        _HideHitAni();
    }

    private void OnShowTimeEnd(TimeLineElement tle) {
        m_bIsInShowTime = false;
    }

    private void OnSelectTimeBegin(TimeLineElement tle) {
        m_bIsInSelectTime = true;
        _HidePlayingRankAni();
        _HideHitAni();
    }

    private void OnSelectTimeEnd(TimeLineElement tle) {
        m_bIsInSelectTime = false;
    }

    /// <summary>
    /// The judge distance is the gap from the check line to the right edge; for example, edge x 5
    /// and check x 2 give 3.
    /// </summary>
    private void OnMatchPrepare(bool isDancer) {
        float judgeDist = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckPos.position.x);
        mBeatResult.InitResult(judgeDist);
    }

    /// <summary>
    /// A clip speed of 1/BeatTime makes the arrow clip last one beat; for example, BeatTime 0.5
    /// gives speed 2. Players in seats 0 to 3 that exist are told that the match has begun.
    /// </summary>
    private void OnMatchBegin() {
        m_HitRedAni["taigu_1_jiantou"].speed = 1.0f / m_Match.StageInfo.BeatTime;
        m_HitBlueAni["taigu_1_jiantou"].speed = 1.0f / m_Match.StageInfo.BeatTime;
        m_HitMixAni["taigu_1_jiantou"].speed = 1.0f / m_Match.StageInfo.BeatTime;

        for (int pos = 0; pos < 4; ++pos) {
            PlayerBase playerBase = PrideLor.Client.Logic.Room.RoomData.GetRoomPlayerByPos(pos);
            if (playerBase != null) {
                playerBase.gameObject.SendMessage("OnMatchBegin", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OpenLog() {

    }

    /// <summary>
    /// The drum visuals follow the raw input, including the first half of a mixed hit, while
    /// judging uses the type returned by FixBeatType.
    /// </summary>
    private void OnDrumDown(TaiguBeatType beatType) {
        if (beatType == TaiguBeatType.Left) {
            m_RedDrumUp.SetActive(false);
            m_RedDrumDown.SetActive(true);
        } else if (beatType == TaiguBeatType.Right) {
            m_BlueDrumUp.SetActive(false);
            m_BlueDrumDown.SetActive(true);
        } else if (beatType == TaiguBeatType.LRMix) {
            m_RedDrumUp.SetActive(false);
            m_BlueDrumUp.SetActive(false);
            m_RedDrumDown.SetActive(true);
            m_BlueDrumDown.SetActive(true);
        }

        TaiguBeatType fixedBeatType = FixBeatType(beatType);
        if (fixedBeatType != TaiguBeatType.Ignore) {
            CheckBeat(fixedBeatType);
        }
    }

    /// <summary>
    /// Releasing only restores the drum visuals; no judging happens on key up.
    /// </summary>
    private void OnDrumUp(TaiguBeatType beatType) {
        if (beatType == TaiguBeatType.Left) {
            m_RedDrumDown.SetActive(false);
            m_RedDrumUp.SetActive(true);
        } else if (beatType == TaiguBeatType.Right) {
            m_BlueDrumDown.SetActive(false);
            m_BlueDrumUp.SetActive(true);
        } else if (beatType == TaiguBeatType.LRMix) {
            m_RedDrumDown.SetActive(false);
            m_BlueDrumDown.SetActive(false);
            m_RedDrumUp.SetActive(true);
            m_BlueDrumUp.SetActive(true);
        }
    }

    /// <summary>
    /// Maps rank value 1 to the first animation in m_BeatRankAni; values beyond the array length
    /// show nothing.
    /// </summary>
    private void OnBeatResultTG(PrideLor.Client.Common.BeatResultRank rank) {
        int index = (byte)rank - 1;
        if (index < m_BeatRankAni.Length) {
            _HidePlayingRankAni();
            mPlayingRankAni = m_BeatRankAni[index];
            mPlayingRankAni.gameObject.SetActive(true);
            mPlayingRankAni.Play();
        }
    }

    /// <summary>
    /// A combo with no bonus hides the counter. Any bonus shows and refreshes it, and bonuses from
    /// SpeedNormal upward also enable the special particle, which is otherwise turned off.
    /// </summary>
    private void OnBeatCombo(int comboCount) {
        bool showEffect = false;
        var comboTransRes = CTaiguMatch.CalcuTaiguComboBonus(comboCount);
        if (comboTransRes != PrideLor.Client.Common.ContinuousBeatBonus.Empty) {
            m_BeatCombo.gameObject.SetActive(true);
            m_BeatCombo.ChangeCount(comboCount);
            m_BeatCombo.PlayEffect();
            // 敲3连有特殊技能了 
            if (comboTransRes >= PrideLor.Client.Common.ContinuousBeatBonus.SpeedNormal) {
                showEffect = true;
            }
        } else {
            m_BeatCombo.gameObject.SetActive(false);
        }

        m_SpecialParticle.gameObject.SetActive(showEffect);
    }

    /// <summary>
    /// Each tracks the one animation of its kind still visible, so the hide helpers can stop it
    /// before another starts or a phase change clears the screen.
    /// </summary>
    private Animation mPlayingDrumAni;
    private Animation mPlayingRankAni;

    private void _HidePlayingRankAni() {
        if (mPlayingRankAni != null) {
            mPlayingRankAni.Stop();
            mPlayingRankAni.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the operator camera unless a show or select phase is running.
    /// </summary>
    private void OnHideUIBegin(TimeLineElement tle) {
        if (!m_bIsInShowTime && !m_bIsInSelectTime) {
            cameraOpeartor.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Brings the camera back only outside those phases, and only while the match is open and the
    /// local player is the dancer.
    /// </summary>
    private void OnHideUIEnd(TimeLineElement tle) {
        if (!m_bIsInShowTime && !m_bIsInSelectTime && m_Match.MatchOpen && m_Match.IsDancer) {
            cameraOpeartor.gameObject.SetActive(true);
        }
    }

    #endregion
}
