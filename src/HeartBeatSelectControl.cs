using UnityEngine;

/// <summary>
/// The partner-choice panel of the heart-beat match: its items show during the choosing time,
/// and its effect plays when the choosing ends.
/// </summary>
public class HeartBeatSelectControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SelectItem = null;
    [SerializeField]
    private GameObject m_SelectEffect = null;

    public void ShowSelectItem()
    {
        if (m_SelectItem != null)
        {
            m_SelectItem.SetActive(true);
        }
    }

    public void HideSelectItem()
    {
        if (m_SelectItem != null)
        {
            m_SelectItem.SetActive(false);
        }
    }

    public void ShowSelectEffect()
    {
        if (m_SelectEffect != null)
        {
            m_SelectEffect.SetActive(true);
        }
    }
}
