/*
 * Keeps a BoxCollider fixed in its parent's space while this object moves. It does this by
 * shifting the collider center against the object's local x and y offset from where it started.
 */
using UnityEngine;

public class UIDragablePanelColiderAdjust : MonoBehaviour
{
    Transform m_Trans;
    Vector3 m_TransBeginPos;
    BoxCollider m_BoxCollider;
    Vector3 m_ColliderBeginPos;
    // Use this for initialization
    void Start()
    {
        m_Trans =transform;
        m_TransBeginPos = m_Trans.localPosition;
        m_BoxCollider = GetComponent<BoxCollider>();
        m_ColliderBeginPos = m_BoxCollider.center;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Trans != null)
        {
            Vector3 tmpColliderPos = m_BoxCollider.center;
            // For example, if the object moves 50 to the right locally, the center moves 50 to the
            // left. The z coordinate is left unchanged.
            tmpColliderPos.x = m_ColliderBeginPos.x + (m_TransBeginPos.x - m_Trans.localPosition.x);
            tmpColliderPos.y = m_ColliderBeginPos.y + (m_TransBeginPos.y - m_Trans.localPosition.y);
            m_BoxCollider.center = tmpColliderPos;
        }
    }
}
