/*
 * Switches a UIPanel between soft clipping and none, either directly or from a press or release on
 * a ball.
 */
using UnityEngine;

public class RhythmShowPanelCtrl:MonoBehaviour
{
    [SerializeField]
    private UIPanel m_Panel;

    public void SetShow(bool bShow)
    {
        if(null != m_Panel){
            m_Panel.clipping = (bShow) ? UIDrawCall.Clipping.SoftClip : UIDrawCall.Clipping.None;
        }
    }

    public void SetClipping(RhythmOperatorType opType, RhythmBall ballRhythm)
    {
        if(null != m_Panel){
            if(RhythmOperatorType.Press == opType){
                if(m_Panel.clipping != UIDrawCall.Clipping.SoftClip){
                    // The check compares enum values, so every type declared at or after LongPress
                    // counts; pressing Click or DoubleClick leaves clipping as it is.
                    if(ballRhythm.BallType >= RhythmBallType.LongPress){                      
                        m_Panel.clipping = UIDrawCall.Clipping.SoftClip;
                    }
                }
            }else if(RhythmOperatorType.Release == opType){
                if(ballRhythm.BallType != RhythmBallType.Batter){  // 球棒类不需要更改为非圆裁剪
                    // Release turns clipping off for every type but Batter, even if the press
                    // never turned it on.
                    if(m_Panel.clipping != UIDrawCall.Clipping.None){
                        m_Panel.clipping = UIDrawCall.Clipping.None;
                    }
                }
            }
        }
    }
}
