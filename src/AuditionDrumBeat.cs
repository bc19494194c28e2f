/*
 * A drum button that sends a press, and not the release, to the audition animation with its
 * configured beat type, and shows or hides a hit effect.
 */
using UnityEngine;

/// <summary>
/// 试镜鼓点管理
/// </summary>
public class AuditionDrumBeat : MonoBehaviour
{
    //动态动画参数	
    [SerializeField]
    private AuditionAnimation m_AuditionAnimation;

    [SerializeField]
    private GameObject m_Effect;

    [SerializeField]
    private AuditionBeatType m_BeatType = AuditionBeatType.Down;


    private void Start()
    {
        m_Effect.SetActive(false);
    }
    void OnPress(bool isPressed)
    {
        if (!isPressed)
            return;
        m_AuditionAnimation.OnDrumDown(m_BeatType);
    }

    public void ShowEffect()
    {
        // Deactivating first makes an already active effect go through disable and enable again on
        // each hit.
        m_Effect.SetActive(false);
        m_Effect.SetActive(true);
    }

    public void OnShowTimeHide()
    {
        m_Effect.SetActive(false);
    }
}
