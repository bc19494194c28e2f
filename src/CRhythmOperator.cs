using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Told when an operator has judged its ball.
/// </summary>
public delegate void RhythmOperatorOverCallback(CRhythmOverInfo overInfo);

/// <summary>
/// Judges the touches on one rhythm ball. The offset is the ball's distance from the check line
/// (positive: not there yet, negative: past it). A tap ball is judged when it is pressed; a hold
/// ball (long press, arc slide, batter) is judged by its press and ends when it is released. A
/// ball that passes the check window untouched is a Miss. The marks are Miss 0, Bad 250,
/// Good 300, Cool 400, Perfect 500, with a 10 percent combo bonus step.
/// </summary>
public class CRhythmOperator
{
    protected static readonly int[] s_RankScore = new int[5] { 0, 250, 300, 400, 500 };
    protected const int ComboBonusPercent = 10;

    public RhythmOperatorOverCallback callBackOperatorOver;

    protected RhythmBall m_Ball;
    protected float m_fBallWidth = 0f;
    protected bool m_bOver = false;
    protected bool m_bPressed = false;
    protected BeatResultRank m_PressRank = BeatResultRank.None;
    protected BeatResultRank m_LastRank = BeatResultRank.None;

    public CRhythmOperator(RhythmBall ball)
    {
        m_Ball = ball;
        InitData();
    }

    /// <summary>
    /// True for the balls that are held until released.
    /// </summary>
    protected virtual bool IsHold
    {
        get { return false; }
    }

    public virtual void InitData()
    {
        m_bOver = false;
        m_bPressed = false;
        m_PressRank = BeatResultRank.None;
        m_LastRank = BeatResultRank.None;
    }

    public void SetBallWidth(float fBallWidth)
    {
        m_fBallWidth = fBallWidth;
    }

    /// <summary>
    /// A touch on the ball at this offset from the check line.
    /// </summary>
    public virtual void DoOperator(RhythmOperatorType opType, Touch touchInput, float currentTime, float fOffset, RhythmBall ball)
    {
        if (m_bOver)
        {
            return;
        }
        if (opType == RhythmOperatorType.Press)
        {
            if (m_bPressed)
            {
                return;
            }
            m_bPressed = true;
            m_PressRank = CRhythmRange.Instance.CalcResultRank(fOffset);
            if (!IsHold || m_PressRank == BeatResultRank.Miss)
            {
                Finish(m_PressRank, true);
            }
        }
        else if (opType == RhythmOperatorType.Release || opType == RhythmOperatorType.End)
        {
            if (m_bPressed && IsHold)
            {
                Finish(m_PressRank, true);
            }
        }
    }

    /// <summary>
    /// Called each frame for the front ball: one that went past the window untouched is missed.
    /// </summary>
    public void CheckBallMiss(float fOffset)
    {
        if (m_bOver)
        {
            return;
        }
        if (CRhythmRange.Instance.CheckBallInRange(fOffset) == RhythmBallRange.Left)
        {
            Finish(m_bPressed && IsHold ? m_PressRank : BeatResultRank.Miss, true);
        }
    }

    /// <summary>
    /// The result of judging this ball Perfect (used to total a stage's all-perfect mark).
    /// </summary>
    public CRhythmOverInfo GetPerfectOverInfo()
    {
        return MakeOverInfo(BeatResultRank.Perfect, true);
    }

    public Vector3 GetShowEffectPos()
    {
        return m_Ball != null ? m_Ball.BeatPos : Vector3.zero;
    }

    /// <summary>
    /// The hit effect shows for a ball judged better than Miss.
    /// </summary>
    public bool NeedShowEffect()
    {
        return m_bOver && m_LastRank > BeatResultRank.Miss;
    }

    protected CRhythmOverInfo MakeOverInfo(BeatResultRank rank, bool killBall)
    {
        CRhythmOverInfo info = new CRhythmOverInfo();
        info.m_bKillBall = killBall;
        info.m_bBeatValid = rank > BeatResultRank.Miss;
        info.m_bKeyOperator = m_Ball != null && m_Ball.IsKeyBall;
        info.m_ResultRank = rank;
        info.m_nScore = rank >= BeatResultRank.Miss && rank < BeatResultRank.Max ? s_RankScore[(int)rank - 1] : 0;
        info.m_nBonus = ComboBonusPercent;
        return info;
    }

    protected void Finish(BeatResultRank rank, bool killBall)
    {
        m_bOver = true;
        m_LastRank = rank;
        CRhythmOverInfo info = MakeOverInfo(rank, killBall);
        if (callBackOperatorOver != null)
        {
            callBackOperatorOver(info);
        }
    }
}

public class CRhythmOperatorClick : CRhythmOperator
{
    public CRhythmOperatorClick(RhythmBall ball) : base(ball) { }
}

public class CRhythmOperatorDoubleClick : CRhythmOperator
{
    public CRhythmOperatorDoubleClick(RhythmBall ball) : base(ball) { }
}

public class CRhythmOperatorBevelTR : CRhythmOperator
{
    public CRhythmOperatorBevelTR(RhythmBall ball) : base(ball) { }
}

public class CRhythmOperatorBevelBL : CRhythmOperator
{
    public CRhythmOperatorBevelBL(RhythmBall ball) : base(ball) { }
}

public class CRhythmOperatorLongPress : CRhythmOperator
{
    public CRhythmOperatorLongPress(RhythmBall ball) : base(ball) { }

    protected override bool IsHold
    {
        get { return true; }
    }
}

public class CRhythmOperatorDoubleLongPress : CRhythmOperator
{
    public CRhythmOperatorDoubleLongPress(RhythmBall ball) : base(ball) { }

    protected override bool IsHold
    {
        get { return true; }
    }
}

public class CRhythmOperatorSlideByArc : CRhythmOperator
{
    public CRhythmOperatorSlideByArc(RhythmBall ball) : base(ball) { }

    protected override bool IsHold
    {
        get { return true; }
    }
}

public class CRhythmOperatorBatter : CRhythmOperator
{
    public CRhythmOperatorBatter(RhythmBall ball) : base(ball) { }

    protected override bool IsHold
    {
        get { return true; }
    }
}
