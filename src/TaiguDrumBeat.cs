/*
 * Sends this button's press as OnDrumDown and its release as OnDrumUp to m_Target, with its beat
 * type as the argument.
 */
using UnityEngine;

public class TaiguDrumBeat : MonoBehaviour 
{
	[SerializeField] private UnityEngine.GameObject m_Target;
	[SerializeField] private TaiguBeatType m_BeatType;
	void OnPress (bool isPressed)
	{
		if(isPressed)
			m_Target.SendMessage("OnDrumDown", m_BeatType,SendMessageOptions.DontRequireReceiver);
		else
			m_Target.SendMessage("OnDrumUp", m_BeatType,SendMessageOptions.DontRequireReceiver);
	}

}
