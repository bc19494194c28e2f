using UnityEngine;
using PrideLor.Client.Common;  //for BeatResultRank enum

/// <summary>
    /// The Mono for COsuOpLongPress
    /// </summary>
public class CSuperOsuLongPressMono : CSuperOsuOpBaseMono
{

    [SerializeField] private GameObject m_TimeRoot;                 //the time root
    [SerializeField] private UISprite m_SpriteTime;                 //the time-fillAmount bar 
    [SerializeField] private UISprite m_SpriteBall;                 //the ball
    [SerializeField] private UISprite m_SpriteTimeBg;               //the bg 
    
    [SerializeField] private GameObject[] m_PressEffect;            //the particle effect               

    private float m_fCountDownTime;                 //the time to listen finger press
    public float CountDownTime
    {
        set { m_fCountDownTime = value; }
        get { return m_fCountDownTime; }
    }

    private bool m_bPress;              //when the finger touch the ball,set true
    private float m_bPressFactor;       //the factor when press the ball

    private bool m_bStartSetTime;       //when is true,begin to change the fillAmount
    private bool m_bHasFail;            //is long-press has fail/timeoffset

    /// <summary>
    /// 设置是否为魔王
    /// </summary>
    public override void ReInitOsuOp(bool bCrazy, float foffset)
    {
        base.ReInitOsuOp(bCrazy, foffset);

        gameObject.SetActive(true);
        m_bHasFail = false;
        m_bStartSetTime = false;
        EndPress();
        SetTime(0);
        InitSprite();
    }

    public override void OnUpdate()
    {
        //not Press: beyond the recieve-factor,set fail and gray
        if (Factor >= Duration && !m_bPress && !IsEnd)
        {
            m_bPressFactor = Factor;
            m_bStartSetTime = true;
            FailAndGray();
        }

        //begin to listen Guide
        if (HasGuide)
        {
            if (!BeginGuide && Factor >= GuideBeginTime)
            {
                BeginGuide = true;
                if (m_Guide != null)
                    m_Guide.BeginGuide();
            }

            // The guide hides once the countdown has elapsed since the press or the timeout.
            if (Factor - m_bPressFactor >= m_fCountDownTime)
            {
                if (m_Guide != null)
                    m_Guide.gameObject.SetActive(false);
            }
        }

        //not released
        if (m_bHasFail && (Factor - m_bPressFactor >= m_fCountDownTime + CalutWaitTime()))
        {
            gameObject.SetActive(false);

            if (m_MatchAni != null)
            {
                m_MatchAni.ReleaseOperator(gameObject);
                gameObject.SetActive(false);
            }
        }

        //the ball blinked,so finger end press,it counted as a Perfect
        if(!IsEnd && m_bPress && Factor - m_bPressFactor >= m_fCountDownTime)
        {
            OnEnd(BeatResultRank.Perfect);
        }

        //the guide begin to blink
        if (m_bStartSetTime)
        {
            // t runs from 0 to 1 over the countdown, so the bar drains from full to empty. A zero
            // countdown gives infinity, which SetTime clamps.
            SetTime((Factor - m_bPressFactor) / m_fCountDownTime);
        }
    }

    //set the four-particle-effect
    private void SetEffect(bool isShow)
    {
        for (int i = 0; i < m_PressEffect.Length; i++)
        {
			m_PressEffect[i].SetActive(isShow);
        }
    }

    void OnPress(bool isPress)
    {
        if (!IsEnd)
        {
            if (isPress)
            {
                StartPress();
            }
            else
            {
                BeatResultRank rank = CalutRankLongPress();
                EndPress();
                OnEnd(rank);
            }
        }
    }

    //begin press the button
    private void StartPress()
    {
        m_bPressFactor = Factor;
        m_bPress = true;
        m_bStartSetTime = true;

        m_TimeRoot.SetActive(true);
        SetEffect(true);

    }

    //end press the button 
    private void EndPress()
    {
        m_bPressFactor = 0;
        m_bPress = false;
        m_bStartSetTime = false;

        m_TimeRoot.SetActive(false);
        SetEffect(false);
    }

    //according to t to change the fillAmount
    private void SetTime(float t)
    {
        if (m_SpriteTime != null)
        {
            t = Mathf.Clamp01(t);
            m_SpriteTime.fillAmount = 1 - t;
        }
    }


    #region::On_Button_Release_And_Calc

    //calcaulate the rank when finger release after press the button
    BeatResultRank CalutRankLongPress()
    {
        BeatResultRank Rank = BeatResultRank.Bad;
        

        float curTime = m_SpriteTime.fillAmount;
        // fillAmount is remaining time, so a lower value means a longer hold. The first column of
        // the difficulty row is the Perfect limit; anything above the third column stays Bad.
        if (curTime <= OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 0])
        {
            Rank = BeatResultRank.Perfect;
        }
        else if (curTime <= OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 1])
        {
            Rank = BeatResultRank.Cool;
        }
        else if (curTime <= OverallDifficulty[CSuperOsuOpBaseMono.s_nDifficultyLevel, 2])
        {
            Rank = BeatResultRank.Good;
        }


        return Rank;
    }
    #endregion

    //show effect and turn off the button when fail
    void FailAndGray()
    {
        if (IsEnd) return;
        IsEnd = true;

        m_bHasFail = true;
        //effect
        if (m_MatchAni != null)
        {
            m_MatchAni.OnOperatorEnd(this.gameObject, Operator, BeatResultRank.Miss, true);
        }

        Gray();

    }

    //gray the button
    void Gray()
    {
        m_TimeRoot.SetActive(true);
        SetEffect(false);

        m_BallEffect.SetActive(false);
        m_Ring.gameObject.SetActive(false);

        m_SpriteBall.spriteName = "tap_a";              //the ball sprite is same as COsuClickMono,but it seeems that's not gray
        m_SpriteTime.spriteName = "tap_time_a";   
        m_SpriteTimeBg.spriteName = "tap_time_1_a";

    }

    //初始化constraps
    private void InitSprite()
    {
        m_SpriteBall.spriteName = "tap";
        m_SpriteTime.spriteName = "tap_time";
        m_SpriteTimeBg.spriteName = "tap_time_1";
    }

   
}
