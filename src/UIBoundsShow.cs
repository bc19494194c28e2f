/*
 * Shows m_GoTarget only while its top-left and bottom-right marker transforms lie inside a box
 * given by two corner transforms. Update re-checks every frame and sets the target's active state.
 * SetBounds replaces the bound corners at run time.
 */
using UnityEngine;

public class UIBoundsShow : MonoBehaviour
{
    [SerializeField]
    GameObject m_GoTarget;
    [SerializeField]
    Transform m_TransTargetTL;
    [SerializeField]
    Transform m_TransTargetBR;


    [SerializeField]
    Transform m_TransBoundsTL;
    [SerializeField]
    Transform m_TransBoundsBR;

    public GameObject Target
    {
        set
        {
            m_GoTarget = value;
        }
    }

    public Transform TransTargetTL
    {
        get
        {
            return m_TransTargetTL;
        }
    }

    public Transform TransTargetBR
    {
        get
        {
            return m_TransTargetBR;
        }
    }

    public void Update()
    {
        if (m_GoTarget != null)
        {
            m_GoTarget.SetActive(CheckBounds());
        }
    }

    public void SetBounds(Transform transTL, Transform transBR)
    {
        m_TransBoundsTL = transTL;
        m_TransBoundsBR = transBR;
    }

    bool CheckBounds()
    {
        // Each side check passes when either of its transforms is null, so with no bounds set the
        // target stays active.
        return CheckTLBounds() && CheckBRBounds();
    }

    bool CheckTLBounds()
    {
        if (m_TransBoundsTL != null && m_TransTargetTL != null)
        {
            // Inside means right of the left edge and at or below the top edge in world space,
            // where y grows upward.
            return m_TransTargetTL.position.x >= m_TransBoundsTL.position.x && m_TransTargetTL.position.y <= m_TransBoundsTL.position.y;
        }
        return true;
    }

    bool CheckBRBounds()
    {
        if (m_TransBoundsBR != null && m_TransTargetBR != null)
        {
            // This mirrors the top-left test: left of the right edge and at or above the bottom
            // edge.
            return m_TransTargetBR.position.x <= m_TransBoundsBR.position.x && m_TransTargetBR.position.y >= m_TransBoundsBR.position.y;
        }
        return true;
    }
}
