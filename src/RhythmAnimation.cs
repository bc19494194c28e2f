/*
 * Runs the play-field side of a rhythm match. It scrolls a parent object holding the note balls to
 * the left at speed × match time, sends touch input to the front ball, and turns each beat result
 * into score, sound and effects. Timeline handlers spawn balls at the begin position and forward
 * animation events to the room players at positions 0–3 through SendMessage. Ball operators report
 * results back through ProcOperatorOver, and HandleBeat then releases the front ball, updates
 * CRhythmResult and reports beat and round marks to the match. Start must run before OnUpdate or
 * any input handler, because InitData fills the pools and the finger table those methods index
 * directly. OnUpdate is not a Unity message name, so it runs only when something calls it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Room;
using UnityEngine;

public class RhythmAnimation : MonoBehaviour
{
    #region Field
    /// <summary>
    /// Camera whose orthographic size is fitted to the screen. It projects ball positions to screen
    /// space in ShowResultEffect and is switched on and off together with the effect camera.
    /// </summary>
    [SerializeField]
    private Camera cameraOpeartor = null;

    /// <summary>
    /// Converts screen points into UI world positions, for result effects and ConvertOperatorToUI.
    /// </summary>
    [SerializeField]
    private Camera cameraUI = null;

    [SerializeField]
    private CRhythmMatch m_Match = null;

    [SerializeField]
    private RhythmSound m_Sound = null;

    [SerializeField]
    private UIRoot m_UIRoot;

    /// <summary>
    /// Spawn x for new balls. TrackLength is the x distance from here to m_BallCheckPos.
    /// </summary>
    [SerializeField]
    private Transform m_BallBeginPos = null;

    [SerializeField]
    private Transform m_BallCheckPos = null;

    /// <summary>
    /// Moved every frame by OnUpdate. Balls are parented here, so they all scroll together.
    /// </summary>
    [SerializeField]
    private GameObject m_BallParent = null;

    /// <summary>
    /// Indexed by ball type value minus one, so the type with value 1 uses element 0.
    /// </summary>
    [SerializeField]
    private GameObject[] m_arrBallPrefab = null;

    [SerializeField]
    private GameObject m_RankParent = null;

    /// <summary>
    /// Indexed by rank value minus one, the same scheme as the ball prefabs.
    /// </summary>
    [SerializeField]
    private GameObject[] m_arrRankPrefab = null;

    [SerializeField]
    private GameObject m_ClickEffectParent = null;

    /// <summary>
    /// Indexed directly by the effect type value, with no minus-one shift.
    /// </summary>
    [SerializeField]
    private GameObject[] m_arrClickEffectPrefab = null;

    [SerializeField]
    private Animation m_RoundReadyAni = null;

    [SerializeField]
    private Animation m_RoundGoAni = null;

    [SerializeField]
    private CShowTimeFx m_ShowTimeFx = null;

    [SerializeField]
    private RhythmCombo m_comboRhythm = null;

    /// <summary>
    /// Success effect per ball type, indexed by type value minus one. Null entries are skipped.
    /// </summary>
    [SerializeField]
    private GameObject[] m_effectSuccess = null;

    [SerializeField]
    private GameObject m_effectFail = null;

    [SerializeField]
    private GameObject m_effectLongPress = null;
    
    [SerializeField]
    private GameObject m_effectLongPressLine = null;

    [SerializeField]
    private GameObject m_EffectCombo = null;

    [SerializeField]
    private RhythmShowPanelCtrl m_ControlShow = null;

    [SerializeField]
    private GameObject m_RankEffect = null;

    [SerializeField]
    private Transform m_BallHighlightPos=null;

    //音符坐标系摄像机
    [SerializeField]
    private Camera m_EffectCamera;

    // 当前音符深度
    int m_nBallDepth;

    /// <summary>
    /// Pool of inactive balls per type. ReleaseRhythmBall refills it and GetRhythmBall draws from
    /// it.
    /// </summary>
    Dictionary<RhythmBallType, Queue<RhythmBall>> m_dicBallStorage = new Dictionary<RhythmBallType, Queue<RhythmBall>>();
    /// <summary>
    /// Active balls in spawn order. The front ball is the only one that input and miss checks act
    /// on.
    /// </summary>
    Queue<RhythmBall> m_queueUsingBalls = new Queue<RhythmBall>();//记录场景中的小球队列
    /// <summary>
    /// Holds the same ball instances as m_queueUsingBalls, but each leaves this queue on its own
    /// once it crosses the highlight line.
    /// </summary>
    Queue<RhythmBall> m_queueHighLightBalls = new Queue<RhythmBall>();//记录可以播放高亮动画的小球队列

    Dictionary<BeatResultRank, Queue<RhythmRankFx>> m_dicRankStorage = new Dictionary<BeatResultRank, Queue<RhythmRankFx>>();
    /// <summary>
    /// Finger slots keyed 0 to OperatorFingerMax - 1, created once in _InitData_FingerInfo.
    /// </summary>
    Dictionary<int, CRhythmFingerInfo> m_dicFingerInfo = new Dictionary<int, CRhythmFingerInfo>();

    /// <summary>
    /// Starts at 1, is reset in OnMatchPrepare and goes up by one when a key ball closes a round.
    /// </summary>
    int m_nRoundIndex = 1;
    CRhythmResult m_RhythmResult = new CRhythmResult();

    /// <summary>
    /// Set by OnBeatCombo once the combo bonus reaches PiroEffect. While it is true, releases and
    /// beat ends leave the long-press line visible.
    /// </summary>
    private bool m_NeedShowVerticalLine = false;
    #endregion Field

    #region Property
    /// <summary>
    /// Write-only. GetBallSpeed reads the same backing field, measured in world x units per unit of
    /// match time.
    /// </summary>
    public float BallSpeed 
    {
        set { mBallSpeed = value; }
    }
    float mBallSpeed;


    public float GetBallSpeed
    {
        get { return mBallSpeed; }
    }

    public float TrackLength
    {
        get { return Mathf.Abs(m_BallBeginPos.position.x - m_BallCheckPos.position.x); }
    }

    public CRhythmMatch Match
    {
        get { return m_Match; }
    }
    #endregion Property

    #region EventHandling
    void Start()
    {
        InitData();
        AdjustOrthographicSize();
    }

    /// <summary>
    /// Example at 800×600 with manualHeight 480: widthRatio 1, heightRatio 1.25, so the size
    /// becomes 240 × 1.25 = 300. At 1600×480 the ratios are 2 and 1, so the size stays 240.
    /// </summary>
    private void AdjustOrthographicSize()
    {
        // 屏幕的分辨率宽高是800*480
        float widthRatio =  Screen.width/ 800f;
        float heightRatio = Screen.height / 480f;

        float originOrthographicSize = m_UIRoot.manualHeight / 2f;

        if (widthRatio < heightRatio)
        {
            // 宽度比较窄 需要调整相机的正交区域范围
            cameraOpeartor.orthographicSize = originOrthographicSize * heightRatio / widthRatio;
        }
        else
        {
            // 宽度比较宽 相机的正交区域范围不变
            cameraOpeartor.orthographicSize = originOrthographicSize;
        }
    }

    /// <summary>
    /// The loops assume the enums run contiguously from Click or Miss up to Max. Dictionary.Add
    /// throws if this runs a second time.
    /// </summary>
    void InitData()
    {

        for (RhythmBallType type = RhythmBallType.Click; type < RhythmBallType.Max; type++)
        {
            m_dicBallStorage.Add(type, new Queue<RhythmBall>());
        }

        for (BeatResultRank rank = BeatResultRank.Miss; rank < BeatResultRank.Max; rank++)
        {
            m_dicRankStorage.Add(rank, new Queue<RhythmRankFx>());
        }

        _InitData_FingerInfo();
    }

    /// <summary>
    /// Must be called each frame after Start. It scrolls the balls, checks the front ball for a
    /// miss, and fires highlight animations.
    /// </summary>
    public void OnUpdate()
    {
        for (int i = 0; i < CRhythmMode.OperatorFingerMax; i++)
        {
            m_dicFingerInfo[i].OnUpdate();
        }

        // 小球位置
        Vector3 vecBallParentPos = m_BallParent.transform.position;
        // Example: begin x 5, speed 2, time 1.5 gives parent x = 5 − 3 = 2. A ball spawned at the
        // begin x keeps its local offset, so it reaches the check line TrackLength / speed time
        // units after spawning.
        vecBallParentPos.x = m_BallBeginPos.position.x - mBallSpeed * m_Match.CurrentTime;
        m_BallParent.transform.position = vecBallParentPos;

        // Only the front ball is checked for a miss, once per frame.
        RhythmBall ballRhythm = CurrentFirstBall();
        if (ballRhythm != null)
        {
            float fOffset = CalcOffset(ballRhythm);
            ballRhythm.BallOperator.CheckBallMiss(fOffset);
        }

        RhythmBall ballRhythmHighLight = CurrentHighLightRhythmball();

        if (null != ballRhythmHighLight)
        {
            CheckEnterHighLightPos(ballRhythmHighLight);
        }
    }

    /// <summary>
    /// Clears the score state and restarts round numbering before a match.
    /// </summary>
    private void OnMatchPrepare(bool isDancer)
    {
        m_RhythmResult.InitResult();
        m_nRoundIndex = 1;
    }

    /// <summary>
    /// DontRequireReceiver lets a player object without an OnMatchBegin handler ignore the message.
    /// Empty positions are skipped.
    /// </summary>
    private void OnMatchBegin()
    {
        // 动画跟镜子比赛的状态
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnMatchBegin", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnStartCountDown(TimeLineElement tle)
    {
        // The parameter is unboxed as byte, so the timeline must store it as a byte or the cast
        // throws. Values other than Ready and Go do nothing.
        MatchCountDown type = (MatchCountDown)(byte)tle.GetParamByIndex(0);
        if (type == MatchCountDown.Ready)
        {
            m_RoundReadyAni.gameObject.SetActive(true);
            m_RoundReadyAni.Play();
        }
        else if (type == MatchCountDown.Go)
        {
            m_RoundReadyAni.gameObject.SetActive(false);
            m_RoundGoAni.gameObject.SetActive(true);
            m_RoundGoAni.Play();
        }
    }

    private void OnPrepareDance(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnStartDance(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Parameters by index are type, width, key flag and ball count. Unboxing needs the stored
    /// values to be exactly byte, float, bool and int.
    /// </summary>
    void OnAddRoundBall(TimeLineElement tle)
    {
        RhythmBallType type = (RhythmBallType)(byte)tle.GetParamByIndex(0);
        float width = (float)tle.GetParamByIndex(1);
        bool isKeyBall = (bool)tle.GetParamByIndex(2);
        int ballCount = (int)tle.GetParamByIndex(3);
        // An invalid type or a failed creation returns null, and then nothing is placed.
        RhythmBall ball = GetRhythmBall(type);
        if (null != ball)
        {
            ball.IsKeyBall = isKeyBall;
            ball.gameObject.SetActive(true);

            // y comes from the scrolling parent and x is set to the begin position in world space.
            // Each spawn adds 0.001 × depth to z, so the tenth ball (depth 9) is offset by 0.009.
            Vector3 vecBallPos = m_BallParent.transform.position;
            vecBallPos.x = m_BallBeginPos.position.x;
            vecBallPos.z += m_nBallDepth * 0.001f;
            m_nBallDepth++;

            ball.transform.position = vecBallPos;

            // LongPress and later types with a zero width are forced to width 1; Approximately is used
            // because the width arrives as a float from the timeline.
            if (Mathf.Approximately(width, 0.0f) && type >= RhythmBallType.LongPress)
                width = 1.0f;
            ball.ChangeBallWidth(width);
            ball.SetBallCount(ballCount);

        }
    }

    /// <summary>
    /// Passes the timeline element itself on to each present player.
    /// </summary>
    void OnPlayAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnBlendAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnRemoveAnimation(TimeLineElement tle)
    {
        for (int i = 0; i < 4; i++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(i);
            if (player != null)
            {
                player.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // 炫技之1
    void OnShowTimeBegin(TimeLineElement tle)
    {
        // Sends rank None to each present player before the show-time effects start.
        for (int i = 0; i < 4; i++)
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

        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
        }

        // Hides the operator view and every effect, and clears the finger slots so touches held
        // when show time begins are not carried through it.
        ShowOpertorCamera(false);
        m_RankEffect.SetActive(false);
        HideAllEffect();
        ClearFingerInfo();
    }

    // 炫技之3
    void OnShowTimeEnd(TimeLineElement tle)
    {
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.SendMessage("OnEndShowTime");
        }

        // 点击打击区，摄像机显示对方的动作
        if (m_Match.MatchOpen && m_Match.IsDancer)
        {
            ShowOpertorCamera(true);
            m_RankEffect.SetActive(true);
        }
    } 

    /// <summary>
    /// Switches the operator camera, the effect camera and, when present, the UICamera component on
    /// the operator camera.
    /// </summary>
    private void ShowOpertorCamera(bool show)
    {
        cameraOpeartor.enabled = show;
        m_EffectCamera.enabled = show;
        UICamera uiCamera = cameraOpeartor.GetComponent<UICamera>();
        if (uiCamera != null)
        {
            uiCamera.enabled = show;
        }
    }

    // 手指按下--无阻回调
    public void OnPress_Blocking()
    {
        if (!m_Match.MatchOpen || !m_Match.IsDancer)
        {
            return;
        }
        // A free slot is claimed first, so when every slot is busy all new touches are ignored.
        CRhythmFingerInfo fingerInfo = GetFingerInfo_Free();
        if (fingerInfo == null)
            return;

        // Handles at most one touch per call: the first Began touch whose finger id is not already
        // tracked. The slot receives the touch index, not the finger id.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            if (touch.phase == TouchPhase.Began)
            {
                if (GetFingerInfo_Touching(touch.fingerId) == null)
                {
                    fingerInfo.OnPress(i); //记录手指位置和手指角标
                    NotifyBall_Operator(RhythmOperatorType.Begin, touch); // 操作的是第一个小球
                    break;
                }
            }
        }
    }

    // 手指抬起--无阻回调
    public void OnRelease_Blocking()
    {
        // There is no match-open check here, so a tracked finger can still be released after the
        // match closes.
        CRhythmFingerInfo fingerInfo = null;

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            if (touch.phase == TouchPhase.Ended)
            {
                fingerInfo = GetFingerInfo_Touching(touch.fingerId);
                if (fingerInfo != null)
                {
                    fingerInfo.OnRelease(i);
                    NotifyBall_Operator(RhythmOperatorType.Release, touch); // 操作的是第一个小球
                    break;
                }
            }
        }
    }

    // 手指拖移--无阻回调
    public void OnDrag_Blocking(Vector2 delta)
    {
        if (!m_Match.MatchOpen || !m_Match.IsDancer)
        {
            return;
        }

        int nMovingCount = 0;

        CRhythmFingerInfo fingerInfo = null;

        // Sends only the first moved touch that belongs to a tracked finger.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            if (touch.phase == TouchPhase.Moved)
            {
                nMovingCount++;

                fingerInfo = GetFingerInfo_Touching(touch.fingerId);
                if (fingerInfo != null)
                {
                    fingerInfo.OnDrag(i);
                    NotifyBall_Operator(RhythmOperatorType.Drag, touch); // 操作的是第一个小球
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Input always goes to the front ball of m_queueUsingBalls, whichever touch caused it.
    /// </summary>
    private void NotifyBall_Operator(RhythmOperatorType opType, Touch touchInput)
    {
        // 当前最上层的小球
        RhythmBall ballRhythm = CurrentFirstBall();

        if (ballRhythm != null)
        {
            // 拿到这个小球的操作脚本
            CRhythmOperator ballOperator = ballRhythm.BallOperator;

            if (ballOperator != null)
            {
                // 计算小球相对检查线的偏移量
                float fOffset = CalcOffset(ballRhythm);

                // 如果小球已经过了这个范围就不用处理了
                if (fOffset > CRhythmMode.MissAreaRight)
                    return;

                // The sound plays before the operator judges the input, so the hit sound does not
                // depend on the result.
                PlayAudio(opType, ballRhythm.BallType);

                // 现有方式不需要检测 left 是否 让位 right
                // 触发处理
                ballOperator.DoOperator(opType, touchInput, m_Match.CurrentTime, fOffset, ballRhythm);
                m_ControlShow.SetClipping(opType, ballRhythm);
                CheckShowWhatRank(opType, ballRhythm);
            }
        }
    }

    /// <summary>
    /// Sounds play only on Begin. Batter and SlideByArc hits use a fixed sound; other types get a
    /// random one.
    /// </summary>
    private void PlayAudio(RhythmOperatorType opType, RhythmBallType ballType)
    {
        if (opType == RhythmOperatorType.Begin)
        {
            bool bRandom = true;
            if (ballType == RhythmBallType.Batter || ballType == RhythmBallType.SlideByArc)
                bRandom = false;
            m_Sound.OnBallHit(ballType, bRandom);
        }
    }

    /// <summary>
    /// LongPress and later types show the hold effect and the line while pressed or dragged.
    /// Release hides the hold effect and hides the line only if the combo does not require it.
    /// </summary>
    private void CheckShowWhatRank(RhythmOperatorType opType, RhythmBall ballRhythm)
    {
        if (opType == RhythmOperatorType.Begin || opType == RhythmOperatorType.Drag)
        {
            if (ballRhythm.BallType >= RhythmBallType.LongPress)
            {
                m_effectLongPress.SetActive(true);
                m_effectLongPressLine.SetActive(true);
            }
        }
        else if (opType == RhythmOperatorType.Release)
        {
            m_effectLongPress.SetActive(false);

            if (!m_NeedShowVerticalLine)
            {
                m_effectLongPressLine.SetActive(false);
            }
                
        }
    }

    #endregion EventHandling

    #region Callback

    /// <summary>
    /// Subscribed to every newly created ball operator in CreateRhythmBall.
    /// </summary>
    private void ProcOperatorOver(CRhythmOverInfo operatorInfo)
    {
        if (operatorInfo != null)
        {
            // 触发打击的反馈
            HandleBeat(operatorInfo);
        }
    }

    // 处理每一拍的结果
    private void HandleBeat(CRhythmOverInfo overInfo)
    {
        RhythmBall ball = null;
        if (m_queueUsingBalls.Count>0)
        {
            ball = m_queueUsingBalls.Peek();
        }
              
        if (null == ball)
        {
            Debug.LogError("Can not find the using ball!");
            return;
        }

        // A round ends on a key marker, once a beat removes that marker.
        bool bRoundOver = ball.IsKeyBall;
        // If the ball is not killed it stays queued and the round cannot end on this beat, even
        // when it is the key ball.
        if (overInfo.m_bKillBall)
        {
            // 删除已经用过的音符
            ReleaseRhythmBall(ball);
        }
        else
        {
            // 长音符不删除
            bRoundOver = false;
        }

        // 判断每拍的分数
        m_RhythmResult.AddBeatCheck(overInfo);

        ShowResultEffect(overInfo.m_ResultRank,ball);



        // The beat mark is reported with the current round index, before any increment.
        m_Match.HandleBeatMark(m_nRoundIndex, m_RhythmResult.LatestBeatMark, m_RhythmResult.ComnoCount);


        // 一段的分数等级
        if (bRoundOver)
        {
            // The round mark uses the old index. Only after that is the index incremented and a
            // new round started in m_RhythmResult.
            m_Match.HandleRoundMark(m_nRoundIndex, m_RhythmResult.LatestRoundMark, m_RhythmResult.LatestBeatRank,
                m_RhythmResult.ListLatestRoundRank);

            // 这个index的处理
            m_nRoundIndex++;
            m_RhythmResult.StartNewRound();

           
        }

        // 当前这拍的rank
        OnBeatResult((BeatResultRank)m_RhythmResult.LatestBeatRank.Value);

        // 声音 
        m_Sound.OnBeatResult((BeatResultRank)m_RhythmResult.LatestBeatRank.Value, ball.BallType);

        // 当前的combo数量
        OnBeatCombo(m_RhythmResult.ComnoCount.Value);
        m_Sound.OnBeatCombo(m_RhythmResult.ComnoCount.Value);

        // Clears the hold effect after every beat, whether or not the ball was killed.
        m_effectLongPress.SetActive(false);
        if (!m_NeedShowVerticalLine)
        {
            m_effectLongPressLine.SetActive(false);
        }
    }

    // fx
    private void OnBeatResult(BeatResultRank rank)
    {
        // Runs as a coroutine so that it can wait for the effect's duration before returning it to
        // the pool.
        StartCoroutine(PlayRankFx(rank));
    }

    /// <summary>
    /// Reads the combo from m_RhythmResult rather than from its parameter. SpinFlower and above
    /// shows the line and the combo effect; PiroEffect and above shows only the line; anything
    /// lower hides both and clears the flag.
    /// </summary>
    private void OnBeatCombo(int comboCount)
    {
        m_comboRhythm.ComboCount = m_RhythmResult.ComnoCount.Value;

        ContinuousBeatBonus comboBonus = CRhythmMatch.CalcComboBonus_RhythmMode(m_RhythmResult.ComnoCount.Value);
        if (comboBonus >= ContinuousBeatBonus.SpinFlower) 
        {
            m_effectLongPressLine.SetActive(true);
            m_EffectCombo.SetActive(true);
            m_NeedShowVerticalLine = true;
        }
        else if (comboBonus >= ContinuousBeatBonus.PiroEffect)
        {
            m_effectLongPressLine.SetActive(true);
            m_EffectCombo.SetActive(false);
            m_NeedShowVerticalLine = true;
        }
        else
        {
            m_effectLongPressLine.SetActive(false);
            m_EffectCombo.SetActive(false);
            m_NeedShowVerticalLine = false;
        }
    }

    #endregion Callback

    #region Logic

    private RhythmBall CurrentFirstBall()
    {
        RhythmBall ball = null;
        if (m_queueUsingBalls.Count > 0)
        {
            ball = m_queueUsingBalls.Peek();
        }
        return ball;
    }

    /// <summary>
    /// Example: ball x 1.2 and check x 1.0 give 0.2, meaning the ball is not yet at the line. A
    /// negative value means it has passed the line, and a null ball gives 0.
    /// </summary>
    private float CalcOffset(RhythmBall ballRhythm)
    {
        float fOffset = 0;
        if (null != ballRhythm)
        {
            fOffset = ballRhythm.transform.position.x - m_BallCheckPos.position.x;
        }

        return fOffset;
    }

    /// <summary>
    /// 把屏幕坐标转换到UI摄像机（UICamera）的世界坐标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector3 ConvertOperatorToUI(Vector3 pos)
    {
        // The z of pos is used as the distance in front of the UI camera.
        Vector3 vec = cameraUI.ScreenToWorldPoint(pos);
        return vec;
    }

    // 小球队列管理
    private RhythmBall GetRhythmBall(RhythmBallType ballType)
    {
        if (!CRhythmBallType.IsValid(ballType))
            return null;

        RhythmBall ballRhythm = null;
        if (m_dicBallStorage[ballType].Count > 0)
        {
            ballRhythm = m_dicBallStorage[ballType].Dequeue();

            // 充值小球 缩放 渐变颜色
            ballRhythm.ResetData();
        }
        else
        {
            ballRhythm = CreateRhythmBall(ballType);
        }

        if (null != ballRhythm)
        {
            m_queueUsingBalls.Enqueue(ballRhythm);
            m_queueHighLightBalls.Enqueue(ballRhythm);
            ballRhythm.gameObject.SetActive(true);
        }

        return ballRhythm;
    }

    private RhythmBall CreateRhythmBall(RhythmBallType ballType)
    {
        if (!CRhythmBallType.IsValid(ballType))
            return null;

       
        // Type value 1 maps to prefab element 0. IsValid guards the range.
        int index = (byte)ballType - 1;

        var prefab = m_arrBallPrefab[index];
        // The prefab's own position is only temporary; OnAddRoundBall places the ball afterwards.
        GameObject ballObj = UnityEngine.Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
        if (null == ballObj)
            return null;

        // Parenting to the scrolling object is what makes the ball move. The scale is set once
        // here, at creation.
        ballObj.transform.parent = m_BallParent.transform;
        ballObj.transform.localScale = Vector3.one * CRhythmMode.BallShowScale;

        RhythmBall ballRhythm = ballObj.GetComponent<RhythmBall>();
        if (null != ballRhythm)
        {
            // 小球生成对应的操作脚本
            if (ballRhythm.CreateOperator())
            {
                // 设置操作的回调函数（计算评级）
                ballRhythm.BallOperator.callBackOperatorOver += ProcOperatorOver;
            }
        }

        return ballRhythm;
    }

    /// <summary>
    /// The ball is removed from m_queueUsingBalls only when it is at the front. It is then hidden
    /// and returned to the pool of its own type.
    /// </summary>
    private void ReleaseRhythmBall(RhythmBall ballRhythm)
    {
        if (null == ballRhythm)
            return;

        // 处于显示状态的小球 ：出队列的小球和 优先级最高 
        if (ballRhythm == m_queueUsingBalls.Peek())
        {
            m_queueUsingBalls.Dequeue();
        }

        ballRhythm.gameObject.SetActive(false);

        //! 处理一些回收数据

        m_ControlShow.SetShow(false);

        m_dicBallStorage[ballRhythm.BallType].Enqueue(ballRhythm);
    }

    /// <summary>
    /// Rejects None, Max and anything outside that range. A pooled effect is reactivated here,
    /// while a new one comes straight from the prefab.
    /// </summary>
    private RhythmRankFx GetResultRank(BeatResultRank resultRank)
    {
        // 判断范围值 [非法  没有]
        if (resultRank <= BeatResultRank.None || resultRank >= BeatResultRank.Max)
            return null;

        RhythmRankFx rankFx = null;
        if (m_dicRankStorage[resultRank].Count > 0)
        {
            rankFx = m_dicRankStorage[resultRank].Dequeue();

            rankFx.gameObject.SetActive(true);
        }
        else
        {
            rankFx = CreateResultRank(resultRank);
        }

        return rankFx;
    }

    private RhythmRankFx CreateResultRank(BeatResultRank resultRank)
    {
        if (resultRank <= BeatResultRank.None || resultRank >= BeatResultRank.Max)
            return null;

        // Rank value 1 maps to prefab element 0.
        int index = (byte)resultRank - 1;

        GameObject goRank = m_arrRankPrefab[index];
        GameObject rankObj = Instantiate(goRank) as GameObject;
        if (null == rankObj)
            return null;

        // 特效节点相同
        rankObj.transform.parent = m_RankParent.transform;
        rankObj.layer = 31;
        rankObj.transform.localScale = Vector3.one;
        rankObj.transform.localPosition = Vector3.zero;

        return rankObj.GetComponent<RhythmRankFx>();
    }

    /// <summary>
    /// Each call holds its effect for Duration seconds. If the same rank repeats sooner, the pool
    /// is empty and another instance is created, so the pool grows to match the overlap.
    /// </summary>
    private IEnumerator PlayRankFx(BeatResultRank rank)
    {
        RhythmRankFx rankFx = GetResultRank(rank);
        if (null != rankFx)
        {
            // 播放的工作交给 评级脚本  
            Vector3 vecPos = m_RankParent.transform.position;
            rankFx.PlayInPostion(vecPos);

            // new： 改为 根据特效请求回收
            yield return new WaitForSeconds(rankFx.Duration);
            rankFx.Stop();
            ReleaseRanks(rankFx);
        }
    }

    private void ReleaseRanks(RhythmRankFx rankFx)
    {
        if (null == rankFx)
            return;

        rankFx.gameObject.SetActive(false);
        // Pooled under the rank stored on the effect itself.
        m_dicRankStorage[rankFx.ResultRank].Enqueue(rankFx);
    }

    private void _InitData_FingerInfo()
    {
        for (int i = 0; i < CRhythmMode.OperatorFingerMax; i++)
        {
            m_dicFingerInfo.Add(i, new CRhythmFingerInfo(this));
        }
    }

    /// <summary>
    /// Returns the active slot whose recorded touch id matches, or null.
    /// </summary>
    private CRhythmFingerInfo GetFingerInfo_Touching(int nTouchID)
    {
        for (int i = 0; i < CRhythmMode.OperatorFingerMax; i++)
        {
            if (m_dicFingerInfo[i].IsTouching()
                && m_dicFingerInfo[i].m_nTouchID == nTouchID)
            {
                return m_dicFingerInfo[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the lowest-keyed slot that is not touching, or null when all are in use.
    /// </summary>
    private CRhythmFingerInfo GetFingerInfo_Free()
    {
        for (int i = 0; i < CRhythmMode.OperatorFingerMax; i++)
        {
            if (!m_dicFingerInfo[i].IsTouching())
                return m_dicFingerInfo[i];
        }
        return null;
    }

    // 生成点击特效
    public GameObject CreateClickEffect(RhythmClickEffect effectType)
    {
        if (effectType < RhythmClickEffect.Click || effectType >= RhythmClickEffect.Max)
        {
            Debug.LogError("CreateClickEffect error: Invalid click effect type = " + effectType.ToString());
            return null;
        }

        var goPrefab = m_arrClickEffectPrefab[(int)effectType];
        GameObject clickEffect = UnityEngine.Object.Instantiate(goPrefab) as GameObject;
        if (null == clickEffect)
            return null;

        clickEffect.transform.parent = m_ClickEffectParent.transform;
        clickEffect.layer = 31;
        clickEffect.transform.localScale = Vector3.one;
        clickEffect.transform.localPosition = Vector3.zero;
        clickEffect.SetActive(false);
        return clickEffect;
    }

    /// <summary>
    /// Resets every slot, dropping any touches still being tracked.
    /// </summary>
    private void ClearFingerInfo()
    {
        for (int i = 0; i < CRhythmMode.OperatorFingerMax; i++)
        {
            m_dicFingerInfo[i].ClearData();
        }
    }

    private void OnDestroy()
    {
    }
    #endregion Logic

    #region Public static functions

    // 输出调试信息
    public static void OutputDebugLog(string strLog)
    {
        Debug.LogWarning(strLog);
    }

    #endregion Public static functions 

    /// <summary>
    /// Deactivating the click-effect parent also hides all click effects created under it.
    /// </summary>
    void OnMatchEnd(TimeLineElement tle)
    {
        m_RankEffect.SetActive(false);
        m_ClickEffectParent.SetActive(false);
    }

    // 小球进高亮区
    void CheckEnterHighLightPos(RhythmBall ballRhythm)
    {
        float fOffset = 0.0f;

        if (null != ballRhythm)
        {
            // 计算小球相对高亮线的偏移量
            fOffset = ballRhythm.transform.position.x - m_BallHighlightPos.position.x;

            if ((fOffset < 0 ) && ballRhythm == m_queueHighLightBalls.Peek())
            {
                // 小球进入高亮区 
                // 播放高亮动画
                ballRhythm.OnPlayHighLightAni();

                // 去除
                m_queueHighLightBalls.Dequeue();
            }
        }
    }

    RhythmBall CurrentHighLightRhythmball()
    {
        if (m_queueHighLightBalls.Count > 0)
        {
            return m_queueHighLightBalls.Peek();
        }
        return null;
    }

    /// <summary>
    /// 显示达标特效
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="ballRhythm"></param>
    void ShowResultEffect(BeatResultRank rank, RhythmBall ballRhythm)
    {
        Vector3 vecPos = ballRhythm.BallOperator.GetShowEffectPos();
        vecPos.z = 0;

        // 音符的3D坐标转屏幕坐标
        Vector3 screenPos = cameraOpeartor.WorldToScreenPoint(vecPos);
        
        // 屏幕坐标转换成UI坐标
        Vector3 uiPos = cameraUI.ScreenToWorldPoint(screenPos);



        HideAllEffect();

        // Ranks up to Good count as a failure. The failure effect shows only for types before LongPress,
        // so failed holds get no effect.
        if (rank <= BeatResultRank.Good)
        {
            if (ballRhythm.BallType < RhythmBallType.LongPress)
            {
                m_effectFail.transform.position = uiPos;
                m_effectFail.SetActive(true);
            }
               
        }
        else
        {
            // Success effects need the operator's approval. The effect is chosen by ball type
            // value minus one.
            bool NeedShow = ballRhythm.BallOperator.NeedShowEffect();

            if (NeedShow)
            {
                // 音符类型
                int eType = (byte)ballRhythm.BallType - 1;
                for (int i = 0; i < m_effectSuccess.Length; i++ )
                {
                    if (i == eType && m_effectSuccess[i] != null)
                    {
                        m_effectSuccess[i].transform.position = uiPos;
                        m_effectSuccess[i].SetActive(true);
                    }
                }
            }
               
        }
    }

    void HideAllEffect()
    {
        m_effectFail.SetActive(false);
        for (int i = 0; i < m_effectSuccess.Length; i++)
        {
            if (m_effectSuccess[i] != null)
            {
                m_effectSuccess[i].SetActive(false);
            }
        }      
    }

    /// <summary>
    /// Hides the operator view and the rank effect. OnShowTimeEnd turns them back on while the
    /// local player is the dancer.
    /// </summary>
    private void OnRoundOver()
    {
        ShowOpertorCamera(false);
        m_RankEffect.SetActive(false);
    }
}
