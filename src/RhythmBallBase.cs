/*
 * Holds a ball's highlight items and plays or resets all of them, skipping null entries; the width
 * hook does nothing here and is overridden by ball visuals that stretch.
 */
using UnityEngine;

public class RhythmBallBase:MonoBehaviour
{
    [SerializeField]
    private RhythmHighLightItem[] m_BallAnis;

    public virtual void OnChangeBallWidth(float fBallWidth)
    {
    }
    public void OnPlayHighLightAni()
    {
        for(int i = 0; i < m_BallAnis.Length; ++i){
            if(m_BallAnis[i] != null){
                m_BallAnis[i].OnPlayHighLight();
            }
        }
    }
    public void OnResetAnimation()
    {
        for(int i = 0; i < m_BallAnis.Length; ++i){
            if(m_BallAnis[i] != null){
                m_BallAnis[i].OnReset();
            }
        }
    }

}
