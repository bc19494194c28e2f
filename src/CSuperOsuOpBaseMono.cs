/*
 * Runs one timed hit note. ReInitOsuOp shows the note, sets the elapsed timer m_nFactor to an
 * offset, starts the ring and bounces the ball in. Update then adds frame time to the timer;
 * OnUpdate ends the note as Miss once the timer reaches Duration, or starts the guide once.
 * Subclasses end a hit through OnEnd(CalutRank()), which grades the distance from ring time plus
 * the perfect offset against the per-difficulty windows. OnEnd hides every child except the rank's
 * effects, tells m_MatchAni, and releases the operator at once for Miss or None, or after the
 * effects finish for a hit. The static s_nDifficultyLevel and s_nApproachRate pick table rows for
 * all notes.
 */
using UnityEngine;
using System.Collections;

public class CSuperOsuOpBaseMono: MonoBehaviour
{
    /// <summary>
    /// Ring time in seconds, indexed by s_nApproachRate 0..10; a higher index gives a shorter ring,
    /// e.g. index 3 gives 0.7 s.
    /// </summary>
    private static float[] ApproachRate = {0.82f, 0.78f, 0.74f, 0.7f, 0.67f, 0.63f, 0.59f, 0.55f, 0.51f, 0.47f, 0.43f};

    /// <summary>
    /// Rows are indexed by s_nDifficultyLevel, which must be 0..10 because it is used unchecked.
    /// Columns hold the largest timing error in seconds for Perfect, Cool, Good and Bad. Column 3
    /// also sets the wait after the ring. Row 0 gives Perfect within 0.08 s; row 10 narrows that to
    /// 0.02 s.
    /// </summary>
    protected float[,]          OverallDifficulty = 
        {
            {0.080f,        0.14f,      0.20f,      0.30f},
            {0.074f,        0.132f,      0.19f,      0.285f},
            {0.068f,        0.124f,     0.18f,      0.270f},
            {0.062f,        0.116f,     0.17f,      0.255f},
            {0.056f,        0.108f,     0.16f,      0.240f},
            {0.050f,        0.1f,     0.15f,      0.225f},
            {0.044f,        0.092f,     0.14f,      0.210f},
            {0.038f,        0.084f,     0.13f,      0.195f},
            {0.032f,        0.076f,     0.12f,      0.180f},
            {0.026f,        0.068f,     0.11f,      0.165f}, 
            {0.020f,        0.060f,      0.10f,      0.150f},
        };
    [SerializeField]
    protected CSuperOsuRing                  m_Ring;
    [SerializeField]
    protected CSuperOsuGuide               m_Guide;

    [SerializeField]
    private GameObject m_Ball;
    [SerializeField]
    protected GameObject m_BallEffect;

    public CSuperOsuAnimation               m_MatchAni;
    public CSuperOsuEffectBase[]   m_OsuEffectArray;

    /// <summary>
    /// Grace time after the ring before timeout, set once in Start by CalutWaitTime.
    /// </summary>
    private float m_WaitTime;
    private CSuperOsuOperator m_Operator;
    /// <summary>
    /// Starts true, so OnUpdate and OnEnd do nothing until ReInitOsuOp clears it.
    /// </summary>
    private bool m_bEnd = true;
    /// <summary>
    /// Seconds elapsed on this note; ReInitOsuOp seeds it with its offset, and Update advances it.
    /// </summary>
    private float m_nFactor;
    private bool m_HasGuide;
    private bool m_bBeginGuide;

    /// <summary>
    /// Placeholder until Start replaces it with GetRingTime().
    /// </summary>
    private float m_RingTime = 0.75f;

    public bool BeginGuide
    {
        get { return m_bBeginGuide; }
        set { m_bBeginGuide = value; }
    }

    public bool HasGuide
    {
        get { return m_HasGuide; }
    }

    public float Factor
    {
        set { m_nFactor = value; }
        get { return m_nFactor; }
    }

    public float RingTime
    {
        get { return m_RingTime; }
        set { m_RingTime = value; }
    }

    /// <summary>
    /// Timeout point. For example, approach 0 (0.82) plus difficulty-0 wait (0.30, offset 0) gives
    /// 1.12 s.
    /// </summary>
    public float Duration
    {
        get { return m_RingTime + m_WaitTime; }
    }
    public bool IsEnd
    {
        get { return m_bEnd; }
        set { m_bEnd = value; }
    }

    public CSuperOsuOperator Operator
    {
        get { return m_Operator; }
        set { m_Operator = value; }
    }
    // Use this for initialization
    void Start()
    {
        // Start runs once per object, so ring and wait times take the static settings of that
        // moment; later ReInitOsuOp calls reuse them.
        RingTime = GetRingTime();
        m_WaitTime = CalutWaitTime();

        if (m_Ring != null)
        {
            m_Ring.InitRingTime(RingTime);
        }
    }

    /// <summary>
    /// Recurses, so every descendant is switched, not just direct children.
    /// </summary>
    private void SetAllChildActive(GameObject go, bool bActive)
    {
        foreach (Transform child in go.transform)
        {
            child.gameObject.SetActive(bActive);
            SetAllChildActive(child.gameObject, bActive);
        }
    }

    public virtual void ReInitOsuOp(bool HasGuide, float foffset)
    {
        gameObject.SetActive(true);
        m_bEnd = false;

        m_nFactor = foffset;
        m_HasGuide = HasGuide;

        // Everything is switched on first, then the guide is hidden again until OnUpdate starts
        // it.
        SetAllChildActive(gameObject, true);

        if (m_Guide != null)
        {
            m_Guide.gameObject.SetActive(false);
        }

        m_BallEffect.SetActive(false);
        m_bBeginGuide = false;
        m_Ring.Play(foffset);
        // The ball starts at 10x10 and bounces to 85x85 over 0.5 s. iTween calls OnTweenBallEnd by
        // its name, so the string must match the method.
        m_Ball.transform.localScale = new Vector3(10, 10, 1);
        Hashtable scaleTo = new Hashtable();
        scaleTo.Add("scale", new Vector3(85, 85, 1));
        scaleTo.Add("time", 0.5f);
        scaleTo.Add("delay", 0.0f);
        scaleTo.Add("easetype", iTween.EaseType.easeOutBounce);
        scaleTo.Add("oncomplete", "OnTweenBallEnd");
        scaleTo.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(m_Ball, scaleTo);
    }

    private void OnTweenBallEnd()
    {
        m_BallEffect.SetActive(true);
    }

    /// <summary>
    /// Timeout path. It passes Miss as the rank, so the note is released and m_MatchAni is
    /// told Miss.
    /// </summary>
    public void OnFailed()
    {
        // Skips notes already ended, so a hit graded this frame is not overwritten by a Miss.
        if (m_bEnd)
        {
            return;
        }
        OnEnd(PrideLor.Client.Common.BeatResultRank.Miss);
    }

    void Update()
    {
        // Time is added before OnUpdate, so the timeout and guide checks see this frame's time.
        m_nFactor += Time.deltaTime;
        OnUpdate();
    }

    public float GuideBeginTime
    {
        get
        {
            if (m_Guide != null)
            {
                // Equals ring time plus offset plus the Bad window, minus the guide's lead time.
                // When the wait is not clamped to zero, this is Duration minus GuideOffsetTime.
                return m_RingTime + PrideLor.Client.Data.Setting.SystemSetting.Model3PerfectOffset() - m_Guide.GuideOffsetTime + OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 3];
            }
            return 0;
        }
    }

    public virtual void OnUpdate()
    {
        if (m_bEnd)
        {
            return;
        }
        // The timeout is tested before the guide, so an expired note never starts its guide.
        if (m_nFactor >= Duration)
        {
            OnFailed();
            return;
        }
        // m_bBeginGuide lets the guide start only once per ReInitOsuOp.
        if (m_HasGuide && !m_bBeginGuide && m_nFactor >= GuideBeginTime )
        {
            m_bBeginGuide = true;

            if (m_Guide != null)
            {
                m_Guide.BeginGuide();
            }
            return;
        }
    }

    public virtual void OnEnd(PrideLor.Client.Common.BeatResultRank nRank)
    {
        if (IsEnd == true)
        {
            return;
        }
        m_bEnd = true;

        bool bFind = false;

        CSuperOsuEffectBase[] osuEfectArray = GetEffectByRank(nRank);

        // Direct children are compared by transform against the rank's effect objects. Matches
        // stay active and all other children are hidden, so effects must be direct children to
        // stay visible.
        foreach (Transform child in gameObject.transform)
        {
            bFind = false;

            for (int i = 0; i < osuEfectArray.Length; i++)
            {
                if (child == osuEfectArray[i].GetGameObject().transform)
                {
                    bFind = true;
                }
            }

            if (bFind == false)
            {
                child.gameObject.SetActive(false); 
            }          
        }

        // With None, m_MatchAni is not notified, but the operator is still released below.
        if (m_MatchAni != null && nRank != PrideLor.Client.Common.BeatResultRank.None)
        {
            m_MatchAni.OnOperatorEnd(gameObject, m_Operator, nRank, true);
        }

        // For a hit, every effect plays and release waits for the longest effect plus 0.1 s. Miss,
        // None or an empty effect list release at once.
        if (nRank != PrideLor.Client.Common.BeatResultRank.Miss && nRank != PrideLor.Client.Common.BeatResultRank.None)
        {
            if (osuEfectArray.Length > 0)
            {
                for (int i = 0; i < osuEfectArray.Length; i++)
                {
                    osuEfectArray[i].Play();
                }

                StartCoroutine(Recover(GetMaxDuration(osuEfectArray) + 0.1f));
            }
            else
            {
                if (m_MatchAni != null)
                {
                    m_MatchAni.ReleaseOperator(gameObject);
                }           
            }
        }
        else
        {
            if (m_MatchAni != null)
            {
                m_MatchAni.ReleaseOperator(gameObject);
            }
        }

        // The ring is reset, and the note's world z is set to -0.5; ReInitOsuOp does not change
        // position.
        m_Ring.OnReset();
        Vector3 pos = gameObject.transform.position;
        pos.z = -0.5f;
        gameObject.transform.position = pos;
    }

    /// <summary>
    /// The base ignores the rank and uses every effect; subclasses can pick per rank.
    /// </summary>
    protected virtual CSuperOsuEffectBase[] GetEffectByRank(PrideLor.Client.Common.BeatResultRank rank)
    {
        return m_OsuEffectArray;
    }
    /// <summary>
    /// As a coroutine on this component, it completes only while the object stays active.
    /// </summary>
    protected virtual IEnumerator Recover(float waitetime)
    {
        yield return new WaitForSeconds(waitetime);
        if (m_MatchAni != null)
        {
            m_MatchAni.ReleaseOperator(gameObject);
        }  
    }

    public float CalutWaitTime()
    {
        // Wait = Bad window + perfect offset, floored at 0. For example, row 0 with offset -0.05
        // gives 0.25 s.
        float fWaitTime = OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 3] + PrideLor.Client.Data.Setting.SystemSetting.Model3PerfectOffset();
        if (fWaitTime < 0)
        {
            fWaitTime = 0;
        } 
        return fWaitTime;
    }

    protected virtual PrideLor.Client.Common.BeatResultRank CalutRank()
    {
        PrideLor.Client.Common.BeatResultRank nRank = PrideLor.Client.Common.BeatResultRank.None;
        // Error = |ring time + offset - elapsed|, so early and late touches grade alike. For
        // example, ring 0.82, offset 0, elapsed 0.92 gives 0.10, which is Cool at row 0 (Perfect
        // needs 0.08 or less, Cool 0.14 or less).
        float fFactor = Mathf.Abs(m_RingTime + PrideLor.Client.Data.Setting.SystemSetting.Model3PerfectOffset() - m_nFactor);
        if (fFactor < 0)
        {
            fFactor = 0;
        }
        // Windows are tested tightest first; an error beyond the Bad column is Miss.
        if (fFactor <= OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 0])
        {
            nRank = PrideLor.Client.Common.BeatResultRank.Perfect;
        }
        else if (fFactor <= OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 1])
        {
            nRank = PrideLor.Client.Common.BeatResultRank.Cool;
        }
        else if (fFactor <= OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 2])
        {
            nRank = PrideLor.Client.Common.BeatResultRank.Good;
        }
        else if (fFactor <= OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 3])
        {
            nRank = PrideLor.Client.Common.BeatResultRank.Bad;
        }
        else
        {
            nRank = PrideLor.Client.Common.BeatResultRank.Miss;
        }

        return nRank;
    }

    float GetMaxDuration(CSuperOsuEffectBase[] effectArray)
    {
        // An empty array gives 0, so release follows 0.1 s after the effects start.
        float duration = 0;

        for (int i = 0; i < effectArray.Length; i++)
        {
            if (effectArray[i].Duration() > duration)
            {
                duration = effectArray[i].Duration();
            }
        }

        return duration;
    }

    /// <summary>
    /// Static, so these settings are shared by every note and must be set before each note's Start.
    /// </summary>
    public static int s_nDifficultyLevel = 0;
    public static int s_nApproachRate = 0;
    public static float GetRingTime()
    {
        // An index outside 0..10 falls back to index 0, the slowest ring at 0.82 s.
        if (s_nApproachRate >= 0 && s_nApproachRate <= 10)
        {
            return ApproachRate[s_nApproachRate];
        }
        return ApproachRate[0];
    }
}
