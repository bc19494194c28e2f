/*
 * Turns a press on the drum into an OnDrumBeat message to the match object. PlayDrumBeating plays
 * the click effect through the drum's FSM.
 */
using UnityEngine;

public class TranditionalDrumBeat : MonoBehaviour
{
    [SerializeField]
    private CTranditionalMatch m_Match;

    [SerializeField]
    private BoxCollider m_collider;

    [SerializeField]
    private PlayMakerFSM m_DrumClickEffect;

    /// <summary>
    /// Turns on or off the collider through which presses reach the drum.
    /// </summary>
    public bool EnableClick
    {
        set { m_collider.enabled = value; }
    }

	/// <summary>
	/// Only the press down sends OnDrumBeat.
	/// </summary>
	public void OnPress(bool bPress)
    {
        if (!bPress) return;
        m_Match.gameObject.SendMessage("OnDrumBeat", null, SendMessageOptions.DontRequireReceiver);
    }

    public void PlayDrumBeating()
    {
        m_DrumClickEffect.SendEvent("clickeffect");
    }
}
