/// <summary>
/// Each frame, shows or hides an attached particle depending on whether this widget lies fully
/// inside the vertical clip area of the UIPanel on its parent, or else on its grandparent. The
/// collider found in Start supplies the height, which counts as 0 without one, and Update does
/// nothing without a particle or a panel.
/// </summary>
public class ControlParticleShow : UnityEngine.MonoBehaviour
{
    private UIPanel m_BasePanel;
    private float m_ParentRange;
    private float m_ParentCenter;
    private float m_LocalPositionY;
    private float m_SelfSize;
    private UnityEngine.BoxCollider m_BoxCollider;

    public ControlParticleShow()
    {
    }

    private void Start()
    {
        m_BoxCollider = gameObject.GetComponent<UnityEngine.BoxCollider>();
    }

    public void SetVipParticle(UnityEngine.GameObject obj)
    {
        m_VipParticle = obj;
        m_BasePanel = transform.parent.transform.GetComponent<UIPanel>();
        if (m_BasePanel == null)
        {
            m_BasePanel = transform.parent.transform.parent.transform.GetComponent<UIPanel>();
        }
        m_SelfSize = 0;
    }

    private void Update()
    {
        if (m_VipParticle == null)
        {
            return;
        }
        if ((m_VipParticle != null) && (m_BasePanel != null))
        {
            if (m_BoxCollider != null)
            {
                m_SelfSize = m_BoxCollider.size.y;
            }
            m_ParentRange = m_BasePanel.clipRange.w;
            m_ParentCenter = m_BasePanel.clipRange.y;
            m_LocalPositionY = transform.localPosition.y;
            // Hides the particle when the distance from the clip center plus half the height
            // exceeds half the clip height. With center 0, height 400, size 60 and y -180, the sum
            // is 210 > 200, so it hides; at y -150 the sum is 180, so it shows.
            if ((UnityEngine.Mathf.Abs((float)(m_ParentCenter - m_LocalPositionY)) + UnityEngine.Mathf.Abs((float)(m_SelfSize / 2f))) > (m_ParentRange / 2f))
            {
                m_VipParticle.SetActive(false);
            }
            else
            {
                m_VipParticle.SetActive(true);
            }
        }
    }
    private UnityEngine.GameObject m_VipParticle;
}
