/*
 * Caches a highlight item's material tint and local rotation on Awake so OnReset can stop the
 * animation and restore them.
 */
using UnityEngine;

public class RhythmHighLightItem:MonoBehaviour
{
    private Material m_Mat;
    private Animation m_Ani;

    // save pri
    private Quaternion m_Quat = Quaternion.identity;
    private Color m_MatColor = Color.white;

    private void Awake()
    {
        // Accessing renderer.material gives this renderer its own material instance, so restoring
        // the tint does not touch other objects.
        m_Mat = this.renderer.material;
        m_Ani = this.animation;
        if(null != m_Mat){
            m_MatColor = m_Mat.GetColor("_TintColor");
        }
        m_Quat = transform.localRotation;
    }

    public void OnPlayHighLight()
    {
        if(null != m_Ani){
            m_Ani.Play();
        }
    }

    public void OnReset()
    {
        if(null != m_Ani){
            m_Ani.Stop();
        }

        // Stopping the animation leaves its last pose, so rotation and tint are put back by hand.
        transform.localRotation = m_Quat;

        if(null != m_Mat){
            m_Mat.SetColor("_TintColor", m_MatColor);
        }
    }
}
