/*
 * Forwards a press on this drum to the animation as a drum-down carrying its beat type, and a
 * release as a drum-up.
 */
using UnityEngine;

public class RainbowDrumBeat : MonoBehaviour
{
    [SerializeField]
    private RainbowAnimation m_Animation;
    [SerializeField]
    private RainbowBeatType m_BeatType;

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            m_Animation.OnDrumDown(m_BeatType);
        }
        else
        {
            m_Animation.OnDrumUp();
        }
    }
}
