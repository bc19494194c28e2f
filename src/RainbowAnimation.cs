/*
 * Runs the player's note lane for the rainbow rhythm mode. Timeline handlers spawn balls and bar
 * lines from per-type pools and queue them in spawn order. OnUpdate slides the parent holder right
 * by ball speed times match time, and it judges a ball that passes the right edge as a miss. Drum
 * presses are combined when a ball needs several beats. Only the oldest ball in the queue is ever
 * judged, and HandleBeat passes the result to CRainbowBeatResult, the match, effects and sound.
 * Other handlers forward timeline events to the seated players and toggle the operator UI around
 * show time and hide-UI spans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Room;

public class RainbowAnimation : MonoBehaviour
{
    [SerializeField] private Camera    m_Opeartor;
    [SerializeField] private Camera cameraUI;
    [SerializeField] private Camera    m_Effect;
    [SerializeField] private RainbowMatch m_Match;
    [SerializeField] private RainbowSound m_Sound;
    [SerializeField] private Animation m_RoundReadyAni;
    [SerializeField] private Animation m_RoundGoAni;
    [SerializeField] private CShowTimeFx m_ShowTimeFx;

    [SerializeField] private GameObject[] m_BallPreb;
    [SerializeField] private GameObject m_RoundBarPrefab;
    /// <summary>
    /// Every active ball and bar line is parented here, so moving this one object moves the whole
    /// lane.
    /// </summary>
    [SerializeField] private GameObject m_BallCaptain;
    [SerializeField] private Transform m_BeginPos;
    [SerializeField] private Transform m_BallCache;

    [SerializeField] private Transform m_CheckEdgeRight;      //大球触发位置
    [SerializeField] private Transform m_CheckPos;            //节拍检测位置 中间
    [SerializeField] private RhythmCombo m_comboRhythm = null; //连击
    [SerializeField] private GameObject[] m_arrRankPrefab = null;
    [SerializeField] private Transform m_RankParent = null;
    [SerializeField] private RainbowEffect m_RainbowEffect = null;
    /// <summary>
    /// The longest gap, in real seconds, allowed between the presses of a multi-beat ball before
    /// they stop being combined.
    /// </summary>
    [SerializeField] private float m_ThresholdTime = 0.1f;
    [SerializeField] private UIPanel m_OperatorPanel;

    [SerializeField] private GameObject m_clickEffectPrefab = null;
    [SerializeField] private GameObject m_ClickEffectParent = null;
    [SerializeField] private GameObject m_EffectFrame = null;
    [SerializeField] private GameObject m_EffectBack = null;

    private float m_BallSpeed = 0.0f;
    private bool m_bIsInShowTime = false;
    private int mRoundIndex = 1;
    private CRainbowBeatResult mBeatResult = new CRainbowBeatResult();

    private Dictionary<RainbowBallType, Queue<RainbowDrumBall>> m_dicBallStorage = new Dictionary<RainbowBallType, Queue<RainbowDrumBall>>();
    /// <summary>
    /// Balls on screen in spawn order; the head is always the next ball to be judged.
    /// </summary>
    private Queue<RainbowDrumBall> m_QueueUsingBalls = new Queue<RainbowDrumBall>();
    private Queue<GameObject> mUnuseRoundBar = new Queue<GameObject>();
    private Queue<GameObject> mUsingRoundBar = new Queue<GameObject>();
    /// <summary>
    /// Beat types pressed for the current multi-beat ball, waiting to be combined.
    /// </summary>
    private List<RainbowBeatType> m_ListBeatType = new List<RainbowBeatType>();
    private int mBallDepth = 1;
    /// <summary>
    /// Zero means no combination is pending. Otherwise it holds the real time of the last press
    /// added.
    /// </summary>
    private float mLastBeatTime = 0f;
    /// <summary>
    /// Maps each ball type to its prefab index in m_BallPreb.
    /// </summary>
    private Dictionary<RainbowBallType,int> m_BeatTypeDic = new Dictionary<RainbowBallType,int>();

    private Dictionary<BeatResultRank, Queue<RhythmRankFx>> m_dicRankStorage = new Dictionary<BeatResultRank, Queue<RhythmRankFx>>();
    /// <summary>
    /// Keyed 0 to OperatorFingerMax-1; each slot tracks at most one touch.
    /// </summary>
    private Dictionary<int, RainbowFingerInfo> m_dicFingerInfo = new Dictionary<int, RainbowFingerInfo>();

    public float BallSpeed
    {
        set{ m_BallSpeed = value; }
    }

    public RainbowMatch Match
    {
        get { return m_Match; }
    }

    void Start()
    {
        // InitData fills the pools; the prefab index table is built right after it.
        InitData();
        m_BeatTypeDic.Add(RainbowBallType.Red, 0);
        m_BeatTypeDic.Add(RainbowBallType.Yellow, 1);
        m_BeatTypeDic.Add(RainbowBallType.Blue, 2);
        m_BeatTypeDic.Add(RainbowBallType.Green, 3);
        m_BeatTypeDic.Add(RainbowBallType.Pink, 4);
        m_BeatTypeDic.Add(RainbowBallType.Orange, 5);
        m_BeatTypeDic.Add(RainbowBallType.Purple, 6);
    }

    private int GetBallIndex(RainbowBallType ballType)
    {
        if (m_BeatTypeDic.ContainsKey(ballType))
        {
            return m_BeatTypeDic[ballType];
        }
        return -1;
    }

    private void InitData()
    {
        foreach (RainbowBallType type in System.Enum.GetValues(typeof(RainbowBallType)))
        {
            if (type != RainbowBallType.None && type != RainbowBallType.Max)
            {
                m_dicBallStorage[type] = new Queue<RainbowDrumBall>();
            }
        }
        // One pool is made for each rank from Miss up to, but not including, Max.
        for (BeatResultRank rank = BeatResultRank.Miss; rank < BeatResultRank.Max; ++rank)
        {
            m_dicRankStorage.Add(rank, new Queue<RhythmRankFx>());
        }
        _InitData_FingerInfo();
    }

    private void _InitData_FingerInfo()
    {
        for (int i = 0; i < CRainbowMode.OperatorFingerMax; ++i)
        {
            m_dicFingerInfo.Add(i, new RainbowFingerInfo(this));
        }
    }

    /// <summary>
    /// Finds the tracked slot for a touch id by a linear scan; null if no slot is touching with
    /// that id.
    /// </summary>
    private RainbowFingerInfo GetFingerInfo_Touching(int nTouchID)
    {
        for (int i = 0; i < CRainbowMode.OperatorFingerMax; ++i)
        {
            if (m_dicFingerInfo[i].IsTouching() && m_dicFingerInfo[i].m_nTouchID == nTouchID)
            {
                return m_dicFingerInfo[i];
            }
        }
        return null;
    }

    private RainbowFingerInfo GetFingerInfo_Free()
    {
        for (int i = 0; i < CRainbowMode.OperatorFingerMax; ++i)
        {
            if (!m_dicFingerInfo[i].IsTouching())
            {
                return m_dicFingerInfo[i];
            }
        }
        return null;
    }

    private void ClearFingerInfo()
    {
        for (int i = 0; i < CRainbowMode.OperatorFingerMax; ++i)
        {
            m_dicFingerInfo[i].ClearData();
        }
    }

    /// <summary>
    /// The holder's x is recomputed from match time each frame, not moved step by step. A ball
    /// therefore travels from where it spawned at m_BallSpeed units per second of match time.
    /// </summary>
    public void OnUpdate()
    {
        Vector3 vecCaptain = m_BallCaptain.transform.position;
        vecCaptain.x = m_BeginPos.position.x + m_BallSpeed * m_Match.CurrentTime;
        m_BallCaptain.transform.position = vecCaptain;
        CheckExceed();

        //超时节拍丢弃组合
        if (!Mathf.Approximately(mLastBeatTime, 0f) && mLastBeatTime + m_ThresholdTime < Time.realtimeSinceStartup)
        {
            mLastBeatTime = 0f;
            m_ListBeatType.Clear();
        }
    }

    /// <summary>
    /// Anything past the right edge is out of the check window. A ball there is judged a miss
    /// instead of waiting for a press.
    /// </summary>
    private void CheckExceed()
    {
        // Only the oldest bar line and the oldest ball are checked. If several pass the edge in
        // one frame, they are handled one per frame.
        GameObject roundBar = CurrentLeadRoundBar();
        if (roundBar != null)
        {
            if (roundBar.transform.position.x > m_CheckEdgeRight.position.x)
            {
                mUsingRoundBar.Dequeue();
                RecycleRoundBar(roundBar);
            }
        }

        RainbowDrumBall currentBall = CurrentLeadBall();
        if (currentBall != null)
        {
            if (currentBall.transform.position.x > m_CheckEdgeRight.position.x)
            {
                // The offset is passed along but is unused for a miss, since HandleBeat calls
                // AddBeatMiss when isValid is false.
                float offset = currentBall.transform.position.x - m_CheckPos.position.x;
                HandleBeat(false, offset);
            }
        }
    }

    private void HandleBeat(bool isValid,float checkOffset)
    {
        // The head ball always leaves the lane, whether the beat was valid or not, so the next
        // ball becomes the head.
        RainbowDrumBall ball = m_QueueUsingBalls.Dequeue();
        bool isKeyBall = ball.IsKeyBall;
        RainbowBallType ballType = ball.BallType;
        RecycleDrumBall(ball);
        //更新结果
        if (isValid)
        {
            mBeatResult.AddBeatCheck(checkOffset);
            //显示成功消除动画
            m_RainbowEffect.OnBeatSuc(ballType);
        }
        else
        {
            mBeatResult.AddBeatMiss();
        }

        //小节结算
        mLastBeatTime = 0f;
        m_ListBeatType.Clear();
        m_Match.HandleBeatMark(mRoundIndex, mBeatResult.LatestBeatMark, mBeatResult.ComboCount);
        // The round total and rank list are reported before StartNewRound clears them; swapping
        // these calls would send an empty round.
        if (isKeyBall)
        {
            m_Match.HandleRoundMark(mRoundIndex, mBeatResult.LatestRoundMark, mBeatResult.LatestBeatRank, mBeatResult.LatestRoundRank);
            // The beat rank is not reset by StartNewRound, so the rank effect and sound below
            // still use this beat's rank.
            mRoundIndex ++;
            mBeatResult.StartNewRound();
        }
        
        OnBeatResult((BeatResultRank)mBeatResult.LatestBeatRank.Value);
        // Unity sends this to every component on this GameObject, including OnBeatCombo below.
        SendMessage("OnBeatCombo", mBeatResult.ComboCount.Value, SendMessageOptions.DontRequireReceiver);
        //连击达成显示
        m_RainbowEffect.OnComboCount(mBeatResult.ComboCount.Value);
        //音效 1:Miss
        m_Sound.OnBeatResult((BeatResultRank)mBeatResult.LatestBeatRank.Value,ballType);
    }

    void OnBeatResult(BeatResultRank rank)
    {
        StartCoroutine(PlayRankFx(rank));
    }

    void OnBeatCombo(int comboCount)
    {
        m_comboRhythm.ComboCount = mBeatResult.ComboCount.Value;
    }

    /// <summary>
    /// The effect is taken from its rank's pool and shown at m_RankParent. After its Duration it is
    /// hidden and queued back into the same rank's pool. None or Max ranks yield no effect, and the
    /// coroutine ends at once.
    /// </summary>
    IEnumerator PlayRankFx(BeatResultRank rank)
    {
        RhythmRankFx rankFx = GetResultRank(rank);
        if(null != rankFx)
        {
            Vector3 vecPos = m_RankParent.transform.position;
            rankFx.PlayInPostion(vecPos);
            yield return new WaitForSeconds(rankFx.Duration);
            rankFx.Stop();
            ReleaseRanks(rankFx);
            m_dicRankStorage[rank].Enqueue(rankFx);
        }
    }

    //释放
    void ReleaseRanks(RhythmRankFx rankFx)
    {
        if (null == rankFx) return;
        rankFx.gameObject.SetActive(false);
    }

    //获取特效，根据类型
    RhythmRankFx GetResultRank(BeatResultRank resultRank)
    {
        if (resultRank <= BeatResultRank.None || resultRank >= BeatResultRank.Max) return null;

        RhythmRankFx rank = null;
        if (m_dicRankStorage[resultRank].Count > 0)
        {
            rank = m_dicRankStorage[resultRank].Dequeue();
            rank.gameObject.SetActive(true);
        }
        else
        {
            rank = CreateResultRank(resultRank);
        }
        return rank;
    }


    //创建评级特效
    RhythmRankFx CreateResultRank(BeatResultRank resultRank)
    {
        if (resultRank <= BeatResultRank.None || resultRank >= BeatResultRank.Max) return null;

        // The prefab array is indexed by the rank's enum value minus one.
        int nRankIndex = (int)resultRank - 1;
        GameObject goPrefab = m_arrRankPrefab[nRankIndex];
        GameObject rankGo = Object.Instantiate(goPrefab) as GameObject;

        if (null == rankGo) return null;
        rankGo.transform.parent = m_RankParent.transform;
        rankGo.layer = 31;
        rankGo.transform.localScale = Vector3.one;
        rankGo.transform.localPosition = Vector3.zero;
        RhythmRankFx rankFx = rankGo.GetComponent<RhythmRankFx>();
        return rankFx;
    }

    private void OnMatchPrepare(bool isDancer)
    {
        // The check half-width is the distance from the check point to the right edge, so a ball
        // is judgeable from that far left of the check point up to the edge.
        float range = Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckPos.position.x);
        mBeatResult.InitResult(range);
        m_EffectFrame.SetActive(isDancer);
        // Round numbers restart at 1 for each match; HandleBeat raises this after every key ball.
        mRoundIndex = 1;
    }

    private void OnMatchBegin()
    {
        // Player seats 0 to 3 are tried, and empty seats are skipped. The following timeline
        // handlers forward their events the same way.
        for (int i = 0; i < 4; ++i )
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnMatchBegin", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnStartCountDown( TimeLineElement tle )
    {
        // Parameter 0 holds the countdown stage as a byte.
        MatchCountDown count = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (count == MatchCountDown.Ready)
        {
            m_RoundReadyAni.gameObject.SetActive(true);
            m_RoundReadyAni.Play();
        }
        else if (count == MatchCountDown.Go)
        {
            m_RoundReadyAni.gameObject.SetActive(false);
            m_RoundGoAni.gameObject.SetActive(true);
            m_RoundGoAni.Play();
        }
    }

    private void OnPrepareDance(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnPrepareDance", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnStartDance(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnStartDance", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnPlayAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnBlendAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnRemoveAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4 ; ++i )
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnShowTimeBegin(TimeLineElement tle)
    {
        // While this flag is set, hide-UI events are ignored and the operator views stay hidden.
        m_bIsInShowTime = true;
        for (int i = 0; i < 4; ++i)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnRankAction", BeatResultRank.None, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (m_ShowTimeFx != null)
        {
            m_ShowTimeFx.Play();
        }
        ShowOperatorCamera(false);
        m_EffectFrame.SetActive(false);
        m_RainbowEffect.HideAll();
        // Touches held when show time begins are dropped, so no finger slot stays busy.
        ClearFingerInfo();
        if (null != CSceneBehaviour.Current)
        {
            CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
        }
    }

    private void OnShowTimeEnd(TimeLineElement tle)
    {
        m_bIsInShowTime = false;
        // Operator views come back only if the match is still open and the local player is a
        // dancer.
        if (m_Match.MatchOpen && m_Match.IsDancer)
        {
            ShowOperatorCamera(true);
            m_EffectFrame.SetActive(true);
        }
        if (null != CSceneBehaviour.Current)
        {
            CSceneBehaviour.Current.SendMessage("OnEndShowTime");
        }
    }

    private void OnRoundBar(TimeLineElement tle)
    {
        //先把棒子创建出来
        GameObject roundBar = ObtainRoundBar();
        // This is how late the event is handled compared with its timeline time. For example, 0.05
        // s late at speed 10 pushes the bar 0.5 units right, where it would be had it spawned on
        // time.
        float offset = m_Match.CurrentTime - tle.m_Time;
        //补偿偏移
        if (offset > 0f)
        {
            Vector3 vecBall = roundBar.transform.position;
            vecBall.x += offset * m_BallSpeed;
            roundBar.transform.position = vecBall;
        }
        mUsingRoundBar.Enqueue(roundBar);
    }

    private void OnRoundBall(TimeLineElement tle)
    {
        // Parameter 0 is the ball type as a byte, and parameter 1 says whether the ball ends a
        // round.
        RainbowBallType ballType = (RainbowBallType)(byte)tle.GetParamByIndex(0);
        bool isKeyBall = (bool)tle.GetParamByIndex(1);
        RainbowDrumBall ball = GetRainbowBall(ballType);
        if (ball != null)
        {
            ball.IsKeyBall = isKeyBall;
            ball.OnShow();
            // Queue order is spawn order, and the lane relies on it when it treats the head as the
            // front-most ball.
            m_QueueUsingBalls.Enqueue(ball);
        }
        else
        {
            Debug.LogError("Can  not Find The Ball Prefab : " + ballType.ToString());
        }
    }

    private void OnHideUIBegin(TimeLineElement tle)
    {
        if (!m_bIsInShowTime && m_Match.IsDancer)
        {
            m_Effect.gameObject.SetActive(false);
            m_EffectFrame.SetActive(false);
            m_EffectBack.SetActive(false);
            m_RainbowEffect.HideAll();
            // Fades the operator panel from opaque to transparent over 0.5 s; OnHideUIEnd fades it
            // back.
            TweenPanel(1f, 0f);
        }
    }

    private void OnHideUIEnd(TimeLineElement tle)
    {
        if (!m_bIsInShowTime && m_Match.MatchOpen && m_Match.IsDancer)
        {
            m_Effect.gameObject.SetActive(true);
            m_EffectFrame.SetActive(true);
            m_EffectBack.SetActive(true);
            TweenPanel(0f, 1f);
        }
    }

    private void TweenPanel(float from, float to)
    {
        Hashtable hash = new Hashtable();
        hash.Add("time", 0.5f);
        hash.Add("from", from);
        hash.Add("to", to);
        hash.Add("onupdatetarget", this.gameObject);
        // iTween calls OnUpdateAlpha by name with each tweened value.
        hash.Add("onupdate", "OnUpdateAlpha");
        iTween.ValueTo(this.gameObject, hash);
    }

    void OnUpdateAlpha(float value)
    {
        if (m_Match.IsDancer)
        {
            this.m_OperatorPanel.alpha = value;
        }
    }

    RainbowDrumBall GetRainbowBall(RainbowBallType ballType)
    {
        if (!IsValid(ballType)) return null;

        RainbowDrumBall ball = null;
        if (m_dicBallStorage[ballType].Count > 0)
        {
            ball = m_dicBallStorage[ballType].Dequeue();
        }
        else
        {
            ball = CreateRainbowBall(ballType);
            // New instances are set to layer 31 and named after their type; pooled ones keep what
            // they already have.
            ball.gameObject.layer = 31;
            ball.gameObject.name = ballType.ToString();
        }
        ////修改位置
        if (null != ball)
        {
            ball.gameObject.SetActive(true);
            Vector3 vecPos = m_BallCaptain.transform.position;
            // The ball starts at the start position in world space but uses the holder's y and z,
            // so it enters at the left end of the lane.
            vecPos.x = m_BeginPos.position.x;

            ball.transform.parent = m_BallCaptain.transform;
            ball.transform.position = vecPos;
            vecPos = ball.transform.localPosition;
            // Each spawn is pushed a further 0.001 along local z, so no two balls share a depth.
            // mBallDepth only grows.
            vecPos.z += mBallDepth * 0.001f;
            ball.transform.localPosition = vecPos;
            mBallDepth++;
        }
        return ball;
    }

    RainbowDrumBall CreateRainbowBall(RainbowBallType ballType)
    {
        if (!IsValid(ballType))return null;
        int nBallIndex = GetBallIndex(ballType);
        if (nBallIndex == -1) return null;
        // Instantiated at the prefab's own pose, then re-parented to the holder and reset to local
        // zero; GetRainbowBall then moves it to the start position.
        GameObject goPrefab = m_BallPreb[nBallIndex];
        GameObject ballGo = Object.Instantiate(goPrefab, goPrefab.transform.position, goPrefab.transform.rotation) as GameObject;

        if (null == ballGo) return null;
        ballGo.transform.parent = m_BallCaptain.transform;
        ballGo.transform.localScale = Vector3.one;
        ballGo.transform.localPosition = Vector3.zero;
        ballGo.name = ballType.ToString();
        RainbowDrumBall ball = ballGo.GetComponent<RainbowDrumBall>();
        return ball;
    }

    private bool IsValid(RainbowBallType nBallType)
    {
        if (nBallType > RainbowBallType.None && nBallType < RainbowBallType.Max)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the key flag so a pooled ball does not later end a round by mistake. Balls whose type
    /// has no pool are destroyed instead.
    /// </summary>
    private void RecycleDrumBall(RainbowDrumBall ball)
    {
        ball.IsKeyBall = false;
        ball.gameObject.SetActive(false);
        ball.transform.parent = m_BallCache.transform;
        RainbowBallType ballType = ball.BallType;
        if (m_dicBallStorage.ContainsKey(ballType))
        {
            m_dicBallStorage[ballType].Enqueue(ball);
        }
        else
        {
            if (ball != null) Object.Destroy(ball.gameObject);
        }
    }

    private void RecycleRoundBar(GameObject roundBar)
    {
        roundBar.transform.parent = m_BallCache.transform;
        roundBar.transform.localPosition = Vector3.zero;
        roundBar.SetActive(false);
        mUnuseRoundBar.Enqueue(roundBar);
    }

    GameObject CurrentLeadRoundBar()
    {
        if (mUsingRoundBar.Count > 0)
        {
            return mUsingRoundBar.Peek();
        }
        return null;
    }

    RainbowDrumBall CurrentLeadBall()
    {
        if (m_QueueUsingBalls.Count > 0)
        {
            return m_QueueUsingBalls.Peek();
        }
        return null;
    }
       
    GameObject ObtainRoundBar()
    {
        GameObject roundBar = null;
        if (mUnuseRoundBar.Count > 0)
        {
            roundBar = mUnuseRoundBar.Dequeue();
            roundBar.SetActive(true);
        }
        else
        {
            roundBar = Object.Instantiate(m_RoundBarPrefab, m_RoundBarPrefab.transform.position, m_RoundBarPrefab.transform.rotation) as GameObject;
            roundBar.layer = 31;
            roundBar.name = "RoundBar";
        }
        Vector3 vecPos = m_BallCaptain.transform.position;
        vecPos.x = m_BeginPos.position.x;
        // Bar lines sit one unit further along z than the holder, behind the balls' small per-ball
        // offsets.
        vecPos.z += 1;

        roundBar.transform.parent = m_BallCaptain.transform;
        roundBar.transform.localScale = Vector3.one;
        roundBar.transform.position = vecPos;
        return roundBar;
    }

    private void ShowOperatorCamera(bool show)
    {
        m_Opeartor.gameObject.SetActive(show);
        m_Effect.gameObject.SetActive(show);
    }

    //运营节拍
    public void OnDrumDown(RainbowBeatType beatType)
    {
        // If the combined type comes back as Ignore, this press alone judges nothing and just
        // waits for the rest of its combination.
        RainbowBeatType computedType = FixBeatType(beatType);
        if (computedType != RainbowBeatType.Ignore)
        {
            CheckBeat(computedType);
        }

        // Whatever the judging result, the first touch that began this frame and is not yet
        // tracked gets a free slot. If all slots are busy, the touch is not tracked.
        RainbowFingerInfo fingerInfo = GetFingerInfo_Free();
        if (fingerInfo == null) return;

        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch t = Input.GetTouch(i);
            if ((t.phase == TouchPhase.Began) && GetFingerInfo_Touching(t.fingerId) == null)
            {
                // The slot gets the touch's index in Input's list, not its fingerId.
                fingerInfo.OnPress(i);
                break;
            }
        }
    }

    public void OnDrumUp()
    {
        RainbowFingerInfo fingerInfo = null;
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch t = Input.GetTouch(i);
            // Only the first ended touch that matches a tracked slot is released per call.
            if ((t.phase == TouchPhase.Ended))
            {
                fingerInfo = GetFingerInfo_Touching(t.fingerId);
                if (fingerInfo != null)
                {                   
                    fingerInfo.OnRelease(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The instance is returned inactive under the click-effect parent; the caller decides when to
    /// show it.
    /// </summary>
    public GameObject CreateClickEffect()
    {
        GameObject goClickEffect = Object.Instantiate(m_clickEffectPrefab) as GameObject;
        if (null == goClickEffect) return null;
        goClickEffect.transform.parent = m_ClickEffectParent.transform;
        goClickEffect.layer = 31;
        goClickEffect.transform.localScale = Vector3.one;
        goClickEffect.transform.localPosition = Vector3.zero;
        goClickEffect.SetActive(false);
        return goClickEffect;
    }

    public Vector3 ConvertOperatorToUI(Vector3 pos)
    {
        Vector3 retult = cameraUI.ScreenToWorldPoint(pos);
        return retult;
    }

    /// <summary>
    /// For a multi-beat lead ball inside the window, each new beat type is added to the pending
    /// list and every pending type is ORed together. The result is judged only once it equals the
    /// ball's type, and until then the press becomes Ignore. For instance, pending values 1 and 2
    /// give 3. A repeat of a type already pending is not added, so it passes through unchanged and
    /// CheckBeat judges it against the ball.
    /// </summary>
    RainbowBeatType FixBeatType(RainbowBeatType beatType)
    {
        RainbowDrumBall ball = CurrentLeadBall();
        if (ball != null && !IsSingleBeatBall(ball.BallType))
        {
            float offset = ball.transform.position.x - m_CheckPos.position.x;
            if (mBeatResult.InCheckRange(offset) && !HasBeat(beatType))
            {
                mLastBeatTime = Time.realtimeSinceStartup;
                m_ListBeatType.Add(beatType);
                beatType = GetBeatTypeFromList();
                // A partial combination that does not yet match becomes Ignore, so an early single
                // press does not count as a wrong hit.
                if (!IsBeatValid(ball.BallType, beatType))
                {
                    beatType = RainbowBeatType.Ignore;
                }
            }
        }
        return beatType;
    }

    bool IsSingleBeatBall(RainbowBallType ballType)
    {
        // These three ball types need only one beat and skip combining.
        if (ballType == RainbowBallType.Red || ballType == RainbowBallType.Yellow || ballType == RainbowBallType.Blue)
        {
            return true;
        }
        return false;
    }

    RainbowBeatType GetBeatTypeFromList()
    {
        RainbowBeatType beatType = RainbowBeatType.None;
        foreach (RainbowBeatType type in m_ListBeatType)
        {
            beatType |= type;
        }
        return beatType;
    }

    bool HasBeat(RainbowBeatType beatType)
    {
        foreach (RainbowBeatType type in m_ListBeatType)
        {
            if (type == beatType) return true;
        }
        return false;
    }

    private void CheckBeat(RainbowBeatType beatType)
    {
        // Presses made while the lead ball is outside the check window are ignored entirely. They
        // are neither hits nor misses.
        RainbowDrumBall ball = CurrentLeadBall();
        if (ball != null)
        {
            float offset = ball.transform.position.x - m_CheckPos.position.x;
            if (mBeatResult.InCheckRange(offset))
            {
                bool beatValid = IsBeatValid(ball.BallType, beatType);
                HandleBeat(beatValid, offset);                
            }
        }
    }

    bool IsBeatValid(RainbowBallType ballType, RainbowBeatType beatType)
    {
        // A beat matches only when its byte value equals the ball type's byte value.
        if ((byte)ballType == (byte)beatType)
        {
            return true;
        }
        return false;
    }
}
