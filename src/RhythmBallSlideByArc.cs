/*
 * Resizes an arc-slide ball by moving its right ball and stretching its line sprite, whose texture
 * depends on the width.
 */
using UnityEngine;

public class RhythmBallSlideByArc:RhythmBallBase
{
    [SerializeField]
    private GameObject m_BallRight;

    [SerializeField]
    private UISprite m_BLine;

    public override void OnChangeBallWidth(float fBallWidth)
    {
        float scaleWidth = fBallWidth / CRhythmMode.BallShowScale;
        Vector3 localPos = m_BallRight.transform.localPosition;
        localPos.x = scaleWidth;
        m_BallRight.transform.localPosition = localPos;

        // The 150 threshold is checked against the unscaled width.
        if(fBallWidth >= 150f){
            m_BLine.spriteName = "greenline";
        }else{
            m_BLine.spriteName = "wanline-s";
        }
        // MakePixelPerfect resets the sprite's size, so the x scale must be applied after it.
        m_BLine.MakePixelPerfect();
        localPos = m_BLine.gameObject.transform.localScale;
        localPos.x = scaleWidth;
        m_BLine.gameObject.transform.localScale = localPos;
    }
}
