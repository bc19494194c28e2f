/*
 * Drum button of the tutorial match: a press sends OnDrumBeat to GuideAnimation's object, and
 * toggling the collider allows or blocks presses.
 */
using UnityEngine;

public class GuideDrumBeat : MonoBehaviour
{
    [SerializeField]
    private GuideAnimation m_Match;
    [SerializeField]
    private BoxCollider m_collider;
    [SerializeField]
    private PlayMakerFSM m_DrumClickEffect;
    [SerializeField]
    private UISprite m_Handle;

    public UISprite Handle
    {
        get { return m_Handle; }
    }

    public bool EnableClick
    {
        set { m_collider.enabled = value; }
    }

    public void OnPress(bool bPress)
    {
        // Only the press down is forwarded as a drum beat.
        if (!bPress) return;
        m_Match.gameObject.SendMessage("OnDrumBeat", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Plays the click effect only; GuideAnimation calls it when a beat lands in an open round.
    /// </summary>
    public void PlayDrumBeating()
    {
        m_DrumClickEffect.SendEvent("clickeffect");
    }
}
