/*
 * Stretches a double long-press ball by setting the x scale of both lines and the local x of both
 * right balls to one scaled width.
 */
using UnityEngine;

public class RhythmBallDoubleLongPress:RhythmBallBase
{
    [SerializeField]
    private GameObject m_Line1;

    [SerializeField]
    private GameObject m_Line2;

    [SerializeField]
    private GameObject m_RightBall1;

    [SerializeField]
    private GameObject m_RightBall2;

    public override void OnChangeBallWidth(float fBallWidth)
    {
        // Each line and ball keeps its own y and z; only x changes, so the two tracks widen in
        // parallel.
        float fScaleWidth = fBallWidth / CRhythmMode.BallShowScale;
        Vector3 localScale = m_Line1.transform.localScale;
        localScale.x = fScaleWidth;
        m_Line1.transform.localScale = localScale;

        localScale = m_Line2.transform.localScale;
        localScale.x = fScaleWidth;
        m_Line2.transform.localScale = localScale;

        localScale = m_RightBall1.transform.localPosition;
        localScale.x = fScaleWidth;
        m_RightBall1.transform.localPosition = localScale;

        localScale = m_RightBall2.transform.localPosition;
        localScale.x = fScaleWidth;
        m_RightBall2.transform.localPosition = localScale;
    }
}
