/*
 * Trigger volume that, when a body with a Rigidbody enters, sends a TeleportParam holding that
 * body and the destination transform to a target object by Unity message.
 */
using UnityEngine;

public class TeleportParam
{
    public Transform m_Player;
    public Transform m_Trans;
}

public class PlayerTeleportBehaviour : MonoBehaviour
{
    [SerializeField]
    private Transform m_Trans;
    [SerializeField]
    private GameObject m_Target;
    [SerializeField]
    private string m_FunctionName = "OnPlayerTeleport";

    void OnTriggerEnter(Collider other)
    {
        // GetComponent looks only on the entering collider's own object, so a collider on a child
        // of the Rigidbody is ignored.
        Rigidbody rb = other.transform.GetComponent<Rigidbody>();

        if (rb != null)
        {
            TeleportParam param = new TeleportParam
                {
                    m_Player = rb.transform,
                    m_Trans = m_Trans
                };

            // With DontRequireReceiver, nothing happens if the target has no method of that name.
            m_Target.SendMessage(m_FunctionName, param, SendMessageOptions.DontRequireReceiver);
        }
    }
}
