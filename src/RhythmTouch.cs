/*
 * Passes press, release and drag events on this object to the RhythmAnimation's blocking handlers.
 */
using UnityEngine;

public class RhythmTouch:MonoBehaviour
{
    [SerializeField]
    private RhythmAnimation m_Animation;

    private void OnPress(bool isPressed)
    {
        if(isPressed){
            m_Animation.OnPress_Blocking();
        }else{
            m_Animation.OnRelease_Blocking();
        }
    }

    private void OnDrag(Vector2 delta)
    {
        m_Animation.OnDrag_Blocking(delta);
    }
}
