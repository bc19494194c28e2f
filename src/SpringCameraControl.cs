using UnityEngine;

/// <summary>
/// Makes the camera object trail a player: the offset from the player at the moment PlayerTran is
/// set is kept every frame. Null stops the trailing and leaves the camera where it is.
/// </summary>
public class SpringCameraControl : MonoBehaviour
{
    private Transform m_PlayerTran;
    private Vector3 m_Offset = Vector3.zero;

    public Transform PlayerTran
    {
        get { return m_PlayerTran; }
        set
        {
            m_PlayerTran = value;
            if (m_PlayerTran != null)
            {
                m_Offset = transform.position - m_PlayerTran.position;
            }
        }
    }

    void LateUpdate()
    {
        if (m_PlayerTran != null)
        {
            transform.position = m_PlayerTran.position + m_Offset;
        }
    }
}
