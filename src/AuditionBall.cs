/*
 * Pooled ball component that holds its inspector-set type, a key flag and a round index, and
 * forwards press, reset and effect requests to its view; each request does nothing when no view is
 * assigned.
 */
using UnityEngine;

public class AuditionBall : MonoBehaviour
{
    #region inspecor
    [SerializeField]
    private AuditionBallViewBase   m_BallView;          // 鼓售的表现.
    [SerializeField] 
    AuditionBallType               m_BallType;          // 鼓售类型.
    #endregion

    /// <summary>
    /// AuditionAnimation.RecycleDrumBall clears this flag when the ball returns to the pool.
    /// </summary>
    private bool   mKeyBall   = false;              // 是不是判定球.
    private int    mRoundIndex;

    public AuditionBallType BallType 
    {
        get
        {
            return m_BallType;
        }
    }

    public bool IsKeyBall
    {
        get
        {
            return mKeyBall;
        }
        set
        {
            mKeyBall = value;
        }
    }

    public int RoundIndex
    {
        get
        {
            return mRoundIndex;
        }
        set
        {
            mRoundIndex = value;
        }
    }

    public void OnPressState(bool press)
    {
        if(null != m_BallView)
            m_BallView.OnBeatState();
    }

    public void ResetView()
    {
        if (null != m_BallView)
            m_BallView.OnResetView();
    }

    public void ShowEffect()
    {
        if (null != m_BallView)
            m_BallView.OnShowEffect();
    }
}
