/*
 * Switches a label's text color, and its effect color when it has an effect, between normal and
 * disabled values on each UpdateLabelColor call. It also runs in edit mode.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Label Color"), ExecuteInEditMode]
public class UIButtonLabelColor : MonoBehaviour
{
    [SerializeField]
    UILabel m_TargetLabel;
    [SerializeField]
    bool m_bNeedEffect;
    [SerializeField]
	Color m_NormalColor = Color.white;
    [SerializeField]
    Color m_DisabledColor = Color.white;

    [SerializeField]
    Color m_NormalEffectColor = Color.white;
    [SerializeField]
    Color m_DisabledEffectColor = Color.white;

    void Awake()
    {
        // Auto-detection runs only when no label was assigned. The first child label's current
        // colors become the normal ones, and effect handling follows whether its effect style is
        // other than None. An assigned label keeps the serialized colors and flag.
        if (m_TargetLabel == null)
        {
            m_TargetLabel = GetComponentInChildren<UILabel>();
            if (m_TargetLabel != null)
            {
                m_NormalColor = m_TargetLabel.color;
                m_bNeedEffect = m_TargetLabel.effectStyle == UILabel.Effect.None ? false : true;
                if (m_bNeedEffect)
                {
                    m_NormalEffectColor = m_TargetLabel.effectColor;
                }
            }
        }
    }

    /// <summary>
    /// The disabled colors are never read from the label, so they stay white unless set in the
    /// inspector.
    /// </summary>
    public void UpdateLabelColor(bool isEnabled)
    {
        if (m_TargetLabel != null)
        {
            if (isEnabled)
            {
                m_TargetLabel.color = m_NormalColor;
                if (m_bNeedEffect)
                {
                    m_TargetLabel.effectColor = m_NormalEffectColor;
                }                
            }
            else
            {
                m_TargetLabel.color = m_DisabledColor;
                if (m_bNeedEffect)
                {
                    m_TargetLabel.effectColor = m_DisabledEffectColor;
                }                
            }
        }
    }
}
