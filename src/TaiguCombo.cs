using UnityEngine;

/// <summary>
/// The combo counter of the taigu drums: shows the count and plays its pop animation.
/// </summary>
public class TaiguCombo : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelCount = null;
    [SerializeField]
    private Animation m_Effect = null;

    public int Count { get; private set; }

    public void ChangeCount(int count)
    {
        Count = count;
        if (m_LabelCount != null)
        {
            m_LabelCount.text = count.ToString();
        }
    }

    public void PlayEffect()
    {
        if (m_Effect != null)
        {
            m_Effect.Play();
        }
    }
}
