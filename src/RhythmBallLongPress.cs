/*
 * Stretches a long-press ball by setting its line's x scale and its right ball's local x to the
 * width divided by CRhythmMode.BallShowScale.
 */
using UnityEngine;

public class RhythmBallLongPress:RhythmBallBase
{
    [SerializeField]
    private GameObject m_Line;

    [SerializeField]
    private GameObject m_RightBall;

    public override void OnChangeBallWidth(float fBallWidth)
    {
        float fScaleWidth = fBallWidth / CRhythmMode.BallShowScale;
        Vector3 localScale = m_Line.transform.localScale;
        localScale.x = fScaleWidth;
        m_Line.transform.localScale = localScale;

        localScale = m_RightBall.transform.localPosition;
        localScale.x = fScaleWidth;
        m_RightBall.transform.localPosition = localScale;
    }
}
