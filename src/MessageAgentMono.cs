/*
 * Relays an item click as an OnClick message to each direct child of the target, and children
 * without a handler ignore it.
 */
using UnityEngine;

public class MessageAgentMono : MonoBehaviour 
{
    [SerializeField]
    private Transform m_Target;

    void OnItemClick()
    {
        foreach (Transform child in m_Target.transform)
        {
            child.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}
