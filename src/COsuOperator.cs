/*
 * Drives a single beat target and holds the chart data behind it. COsuOpBaseMono plays a ring
 * tween lasting RingTime while m_nFactor gains frame time on every Update. A hit is ranked by its
 * distance from RingTime plus the perfect offset, and reaching Duration without a hit counts as a
 * miss. OnEnd hides the target, reports the rank to COsuAnimation and passes the object to
 * ReleaseOperator; ReInitOsuOp reactivates it for another beat. The COsuOperator classes carry
 * position, timing and shape data and place the object inside COsuMatch.sAvaiableRect.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;

public class COsuOpBaseMono : MonoBehaviour
{
    [SerializeField]
    private TweenScale m_ringScale;
    [SerializeField]
    private UISprite m_addSpecial; // 铜钲
    [SerializeField]
    private COsuGuide m_GuideFSM;
    [SerializeField]
    private BoxCollider m_boxCollider;
    public COsuAnimation m_MatchAni;
    public ParticleSystem m_particle;
    /// <summary>
    /// Rows are judging levels 0 to 10, chosen by s_nDifficultyLevel. Columns are the largest error
    /// allowed for Perfect, Cool, Good and Bad in CalutRank. Column 3 also sets how long a target
    /// waits past its perfect moment.
    /// </summary>
    float[,] OverallDifficulty = new float[11, 4] { 
        { 0.08f, 0.14f, 0.2f, 0.3f}, 
        { 0.074f, 0.132f, 0.19f, 0.285f}, 
        { 0.068f, 0.124f, 0.18f, 0.27f},
        { 0.062f, 0.116f, 0.17f, 0.255f},
        { 0.056f, 0.108f, 0.16f, 0.24f},
        { 0.05f, 0.1f, 0.15f, 0.225f},
        { 0.044f, 0.092f, 0.14f, 0.21f},
        { 0.038f, 0.084f, 0.13f, 0.195f},
        { 0.032f, 0.076f, 0.12f, 0.18f},
        { 0.026f, 0.068f, 0.11f, 0.165f},
        { 0.02f, 0.06f, 0.10f, 0.15f}
    };

    private float m_WiatTime = 0;

    private bool m_bEnd = true;
    private COsuOperator m_Operator;
    private float m_RingTime = 0.75f;
    private float m_nFactor;
    private bool m_HasGuide;
    //判定难度等级 0-10
    public static int s_nDifficultyLevel = 0;
    //接近速度 0-10
    public static int s_nApproachRate = 0;
    /// <summary>
    /// Ring time for each approach rate; higher rates shorten it, from 0.82 at rate 0 to 0.43 at
    /// rate 10.
    /// </summary>
    static float[] ApproachRate = {0.82f, 0.78f, 0.74f, 0.7f, 0.67f, 0.63f, 0.59f, 0.55f, 0.51f, 0.47f, 0.43f};
    public TweenScale RingScale
    {
        get { return m_ringScale; }
    }
    public bool HasGuide
    {
        get { return m_HasGuide; }
    }
    bool m_bEndGuide = false;
    public float Factor
    {
        get { return m_nFactor; }
    }
    public float RingTime
    {
        get { return m_RingTime; }
        set { m_RingTime = value; }
    }
    /// <summary>
    /// A target's full life: ring time plus the wait after it. Once m_nFactor reaches this value,
    /// OnUpdate records a miss.
    /// </summary>
    public float Duration
    {
        get { return m_RingTime + m_WiatTime; }
    }
    public bool IsEnd
    {
        get { return m_bEnd; }
        set { m_bEnd = value; }
    }
    public COsuOperator Operator
    {
        get { return m_Operator; }
        set { m_Operator = value; }
    }

    /// <summary>
    /// The ring starts at its end scale multiplied by the configured maximum ring size, and the
    /// tween brings it back over the ring time.
    /// </summary>
    void Start()
    {
        if (m_ringScale != null)
        {
            m_ringScale.from = m_ringScale.to * SystemSetting.Model3MaxRingSize();
        }
        m_ringScale.gameObject.SetActive(true);
        RingTime = GetRingTime();
        m_ringScale.duration = m_RingTime;

        m_WiatTime = CalutWaitTime();
    }
    /// <summary>
    /// Recurses through the whole hierarchy, because OnEnd hides children that have to be shown
    /// again on reuse.
    /// </summary>
    private void SetAllChildActive(GameObject go, bool bActive)
    {
        IEnumerator child = go.transform.GetEnumerator();
        while (child.MoveNext())
        {
            Transform t = (Transform)child.Current;
            t.gameObject.SetActive(bActive);
            SetAllChildActive(t.gameObject, bActive);
        }
    }
    /// <summary>
    /// foffset becomes the starting value of m_nFactor and is also passed to the ring tween, so
    /// judging and the ring start from the same point. The guide stays hidden until OnUpdate
    /// reaches GuideBeginTime.
    /// </summary>
    public virtual void ReInitOsuOp(bool HasGuide, float foffset)
    {
        this.gameObject.SetActive(true);
        m_bEnd = false;
        m_nFactor = foffset;
        m_HasGuide = HasGuide;
        SetAllChildActive(this.gameObject, true);

        if (m_boxCollider != null)
            m_boxCollider.enabled = true;
        m_GuideFSM.gameObject.SetActive(false);
        if (m_addSpecial != null)
        {
            Color c1 = m_addSpecial.color;
            if (HasGuide)
            {
                c1.a = 1;
            }
            else
            {
                c1.a = 1;
            }
            m_addSpecial.color = c1;
        }

        m_ringScale.Play(true, foffset);
        m_bEndGuide = false;
    }
    public void OnFailed()
    {
        if (!m_bEnd)
        {
            OnEnd(BeatResultRank.Miss);
        }
    }
    /// <summary>
    /// m_nFactor keeps growing after the target ends; OnUpdate ignores it once m_bEnd is set.
    /// </summary>
    void Update()
    {
        m_nFactor += Time.deltaTime;
        OnUpdate();
    }

    /// <summary>
    /// The guide starts GuideOffsetTime before the earliest Bad moment. Example at level 0, ring
    /// 0.82, perfect offset 0 and guide offset 0.2: 0.82 - 0.2 - 0.3 = 0.32.
    /// </summary>
    private float GuideBeginTime
    {
        get { return m_RingTime + SystemSetting.Model3PerfectOffset() - m_GuideFSM.GuideOffsetTime - OverallDifficulty[s_nDifficultyLevel, 3]; }
    }
    public virtual void OnUpdate()
    {
        if (!m_bEnd)
        {
            // The timeout check comes first, so an expired target never starts its guide;
            // m_bEndGuide keeps the guide from starting twice.
            if (m_nFactor >= Duration)
            {
                OnFailed();
            }
            else if (m_HasGuide && !m_bEndGuide && m_nFactor >= GuideBeginTime)
            {
                m_bEndGuide = true;
                m_GuideFSM.BeginGuide();
            }
        }
    }

    /// <summary>
    /// Runs once: later calls return at the IsEnd check. Children other than the particle are
    /// hidden (none are hidden when m_particle is null), the collider stops taking input, and rank
    /// None skips the animation callback.
    /// </summary>
    public virtual void OnEnd(BeatResultRank nRank)
    {
        if (IsEnd)
            return;
        m_bEnd = true;
        m_ringScale.Reset();
        
        foreach (Transform t in this.gameObject.transform)
        {
            // 如果!=m_particle的，则隐藏
            if (m_particle != null && t != m_particle.transform)
            {
                t.gameObject.SetActive(false);
            }
        }

        if (m_boxCollider != null)
            m_boxCollider.enabled = false;

        if (m_MatchAni && nRank != BeatResultRank.None)
        {
            m_MatchAni.OnOperatorEnd(this.gameObject, m_Operator, nRank);
        }
        // Scored hits with a particle wait for the particle's duration plus 0.1 before release;
        // misses, None and targets without a particle are released at once.
        if (nRank != BeatResultRank.Miss && nRank != BeatResultRank.None)
        {
            //此处修改为粒子播放完成后释放obj
            if (m_particle != null)
            {
                m_particle.Play();
                StartCoroutine(Recover(m_particle.duration + 0.1f));
            }
            else
            {
                m_MatchAni.ReleaseOperator(this.gameObject);
            }
        }
        else
            m_MatchAni.ReleaseOperator(this.gameObject);
        Vector3 pos = this.gameObject.transform.position;
        pos.z = -0.5f;
        this.gameObject.transform.position = pos;
    }

    IEnumerator Recover(float waitetime)
    {
        yield return new WaitForSeconds(waitetime);
        m_MatchAni.ReleaseOperator(this.gameObject);
    }

    /// <summary>
    /// Approach rates outside 0 to 10 fall back to entry 0, the longest ring time.
    /// </summary>
    public static float GetRingTime()
    {
        if (s_nApproachRate >= 0 && s_nApproachRate <= 10)
        {
            return ApproachRate[s_nApproachRate];
        }
        return ApproachRate[0];
        
    }

    /// <summary>
    /// Wait after the ring is the Bad window plus the perfect offset, floored at 0. Example: level
    /// 10 with an offset of -0.2 gives 0.15 - 0.2, which is clamped to 0.
    /// </summary>
    public float CalutWaitTime()
    {
        float fWaitTime = OverallDifficulty[s_nDifficultyLevel, 3] + SystemSetting.Model3PerfectOffset();
        if (fWaitTime < 0f)
            fWaitTime = 0;
        return fWaitTime;
    }

    /// <summary>
    /// Example at level 0, ring 0.82, offset 0: a hit at m_nFactor 0.95 gives fDt 0.13, which is
    /// over 0.08 but within 0.14, so the rank is Cool; anything past 0.3 is a Miss.
    /// </summary>
    public BeatResultRank CalutRank()
    {
        BeatResultRank rank = BeatResultRank.None;
        //差值的绝对值越小，说明越接近完美时刻
        float fDt = Mathf.Abs(m_RingTime + SystemSetting.Model3PerfectOffset() - m_nFactor);
        if (fDt < 0)
            fDt = 0;
        if (fDt <= OverallDifficulty[s_nDifficultyLevel, 0])
        {
            rank = BeatResultRank.Perfect;
        }
        else if (fDt <= OverallDifficulty[s_nDifficultyLevel, 1])
        {
            rank = BeatResultRank.Cool;
        }
        else if (fDt <= OverallDifficulty[s_nDifficultyLevel, 2])
        {
            rank = BeatResultRank.Good;
        }
        else if (fDt <= OverallDifficulty[s_nDifficultyLevel, 3])
        {
            rank = BeatResultRank.Bad;
        }
        else
        {
            rank = BeatResultRank.Miss;
        }
        return rank;
    }
}
public class COsuOperator
{
    private EOSU_OPERATOR_TYPE m_OpType;
    private Vector2 m_Position;
    private bool m_IsKeyBall;
    private float m_BeginTime;
    private int m_nIndex = 0;
    public COsuOperator(EOSU_OPERATOR_TYPE type)
    {
        m_OpType = type;
    }
    public EOSU_OPERATOR_TYPE OpType
    {
        get { return m_OpType; }
    }
    public Vector2 Position
    {
        get { return m_Position; }
        set { m_Position = value; }
    }
    public bool IsKeyBall
    {
        get { return m_IsKeyBall; }
        set { m_IsKeyBall = value; }
    }

    private int m_Round = 1;
    public int Round
    {
        get { return m_Round; }
        set { m_Round = value; }
    }

    public float BeginTime
    {
        get { return m_BeginTime; }
        set { m_BeginTime = value; }
    }
    public int Index
    {
        get { return m_nIndex; }
        set { m_nIndex = value; }
    }

    public virtual void InitGameObject(GameObject go)
    {
        // Scales x across the rect width from its left edge. y is flipped so 0 is the rect's top
        // and 384 its bottom. Example: (256, 192) lands at the rect's centre. Each index adds 0.1
        // to z so stacked targets get distinct depths.
        Vector3 pos = new Vector3(0, 0, -18f + m_nIndex * 0.1f);
        pos.x = Position.x / COsuMatch.sXMax * COsuMatch.sAvaiableRect.width + COsuMatch.sAvaiableRect.x;
        pos.y = COsuMatch.sAvaiableRect.y - Position.y / COsuMatch.sYMax * COsuMatch.sAvaiableRect.height;
        go.transform.position = pos;
        go.transform.localScale = Vector3.one;
    }
}
//end COsuOperator

//osu目标管理
public class COsuOperatorClick : COsuOperator
{
    public COsuOperatorClick() : base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK) { }
}
public class COsuOperatorShortSlide : COsuOperator
{
    private OUS_DIRECTION m_Dir;
    public COsuOperatorShortSlide() : base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE) { }

    public OUS_DIRECTION Direction
    {
        get { return m_Dir; }
        set { m_Dir = value; }
    }

    public override void InitGameObject(GameObject go)
    {
        base.InitGameObject(go);
        COsuShortSliderMono mono = go.GetComponent<COsuShortSliderMono>();
        Quaternion qua = mono.ArrownObj.transform.rotation;
        Vector3 euler = Vector3.one;
        // Each direction step lowers the z angle by 45 degrees from 90; for example, direction 2
        // gives 0.
        euler.z = 90 - (byte)Direction * 45;
        qua.eulerAngles = euler; 
        mono.ArrownObj.transform.rotation = qua;
    }
}
public class COsuOperatorPressOn : COsuOperator
{
    private OUS_DIRECTION m_Dir;
    private int m_Time;
    private float m_fIntervalTime;
    public COsuOperatorPressOn() : base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_PRESSON) { }

    public OUS_DIRECTION Direction
    {
        get { return m_Dir; }
        set { m_Dir = value; }
    }

    public int time
    {
        get { return m_Time; }
        set { m_Time = value; }
    }
    public float IntervalTime
    {
        get { return m_fIntervalTime; }
        set { m_fIntervalTime = value; }
    }

    public override void InitGameObject(GameObject go)
    {
        base.InitGameObject(go);
        Quaternion qua = go.transform.rotation;
        Vector3 euler = Vector3.one;
        euler.z = 90 - (byte)Direction * 45;
        qua.eulerAngles = euler; 
        go.transform.rotation = qua;

        COsuPressOnMono mono = go.GetComponent<COsuPressOnMono>();
        // Hold time is time intervals plus 0.01; for example, time 4 with interval 0.25 gives
        // 1.01. Length grows by the same count in MinLength units.
        mono.PressTime = time * IntervalTime+0.01f;
        mono.RankInterval = IntervalTime;
        mono.Length = COsuPressOnMono.MinLength * time;
    }
}
public class COsuOperatorRoundTag : COsuOperator
{
    /// <summary>
    /// Span of the tag. COsuMatch starts the next round at BeginTime + m_Duration and ends show
    /// time 4.5 before that point.
    /// </summary>
    public float m_Duration;
    public int m_nRound;
    /// <summary>
    /// When set, COsuMatch queues show-time begin and end events for this tag whether or not the
    /// local player dances.
    /// </summary>
    public bool m_bShowTime;
    public COsuOperatorRoundTag() : base(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_ROUNDTAG) { }
}
//end osu目标管理
