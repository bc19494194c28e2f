/*
 * Stretches a batter ball to a width by scaling its back bar on x and moving its right ball to the
 * same local x, keeping y and z.
 */
using UnityEngine;

public class RhythmBallBatter:RhythmBallBase
{
    [SerializeField]
    private GameObject m_Back;
    [SerializeField]
    private GameObject m_RightBall;

    public override void OnChangeBallWidth(float fBallWidth)
    {
        // The width is divided by CRhythmMode.BallShowScale, so one value serves both as a scale
        // and as a position.
        float fWidth = fBallWidth / CRhythmMode.BallShowScale;
        Vector3 vScale = m_Back.transform.localScale;
        vScale.x = fWidth;
        m_Back.transform.localScale = vScale;

        vScale = m_RightBall.transform.localPosition;
        vScale.x = fWidth;
        m_RightBall.transform.localPosition = vScale;
    }
}
