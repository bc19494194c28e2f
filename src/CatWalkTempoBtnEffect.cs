/*
 * Gives visual feedback for a tempo button. While the button is held, a light object is shown.
 * Each press restarts a screen-flash alpha tween and a particle burst. Start moves the particles
 * onto an anchor node and sets the tween length to the tempo manager's unit time.
 */
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Room;
public class CatWalkTempoBtnEffect : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_objLightBtn;
    [SerializeField]
    private UISprite m_picLightScreen;
    [SerializeField]
    private bool m_isLeft;
    [SerializeField]
    private TweenAlpha m_tweenAlphaScreen;
    [SerializeField]
    private Transform m_transEffectNode;
    [SerializeField]
    private ParticleSystem m_psBtnEffect;
    void Start()
    {
        if (m_transEffectNode != null)
        {
            if (m_psBtnEffect != null)
            {
                m_psBtnEffect.transform.position = m_transEffectNode.position;
            }
            else
            {
                Debug.LogError("CatWalkTempoBtnEffect Start, m_psBtnEffect can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkTempoBtnEffect Start, m_transEffectNode can not be null.");
        }
        if (m_tweenAlphaScreen != null)
        {
            // Makes each flash last one tempo unit.
            m_tweenAlphaScreen.duration = InstanceBase<CatWalkStageTempoModeManage>.Instance.UnitTime;
        }
        if (m_objLightBtn != null)
        {
            m_objLightBtn.SetActive(false);
        }
        if (m_picLightScreen != null)
        {
            // The flash sprite starts fully transparent, so nothing shows before the first press.
            Color colorTemp = m_picLightScreen.color;
            colorTemp.a = 0.0f;
            m_picLightScreen.color = colorTemp;
        }
    }
    public void OnDisable()
    {
        // Keeps the light from staying on if the object is disabled while the button is held.
        if (m_objLightBtn != null)
        {
            m_objLightBtn.SetActive(false);
        }
    }
    /// <summary>
    /// Called by the UI event system on both press and release; isPressed tells which.
    /// </summary>
    void OnPress(bool isPressed) 
    {       
        if (m_objLightBtn != null)
        {
            m_objLightBtn.SetActive(isPressed);
        }
        if (isPressed)
        {
            if (m_tweenAlphaScreen != null)
            {
                // Reset before Play so each press starts the flash from its beginning, even if the
                // last one was still running.
                m_tweenAlphaScreen.Reset();
                m_tweenAlphaScreen.Play(true);
            }
            // Stop and then Play restarts the burst on every press.
            m_psBtnEffect.Stop();
            m_psBtnEffect.Play();
        }
    }
}
