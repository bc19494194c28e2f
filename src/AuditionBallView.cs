/*
 * Ball appearance built from a normal object, a pressed object, a one-shot effect and a light
 * animation. A beat or an effect switches to the pressed object and restarts the effect and light,
 * and a reset restores the light's tint and returns to normal.
 */
using UnityEngine;

public class AuditionBallView : AuditionBallViewBase
{
    #region inspector

    [SerializeField]
    private GameObject			m_Normal;

    [SerializeField]
    private GameObject			m_Press;

    [SerializeField]
    private GameObject			m_Effect;

    [SerializeField]
    private Animation			m_LightAni;
    #endregion

    private Color				m_MatColor = Color.white;
    private Material			m_Mat = null;

    void Start()
    {
		// Caches the light material's _TintColor so that OnResetView can restore it.
		m_Mat = m_LightAni.gameObject.renderer.material;
		if (m_Mat != null)
		{
			m_MatColor = m_Mat.GetColor("_TintColor");
		}
		OnResetView ();
    }

    public override void OnNormalState()
    {
        m_Normal.SetActive(true);
        m_Press.SetActive(false);
    }

    public override void OnBeatState()
    {
        OnShowEffect();
    }

    public override void OnShowEffect()
    {
        m_Press.SetActive(true);
        m_Normal.SetActive(false);
        m_Effect.SetActive(false);
        // Switching the effect off first lets it replay even when it is already active.
        m_Effect.SetActive(true);
        m_LightAni.Stop();
        m_LightAni.Play();
    }

    public override void OnResetView()
    {
		if (m_Mat != null)
		{
			m_Mat.SetColor ("_TintColor", m_MatColor);
		}
		m_Effect.SetActive (false);
		m_LightAni.Stop ();
		OnNormalState ();
    }
}
