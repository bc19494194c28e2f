/*
 * Drives a set of TweenCameraViewRectMoveNode tweens on one camera. Awake finds the camera if none
 * is assigned and hands it to each node. Play restarts every node, and Update advances the nodes
 * still running; pressing A also calls Play. After each step the camera is disabled when its
 * viewport rect lies almost fully off screen or is thinner than 0.01.
 */
using UnityEngine;

public class TweenCameraViewRectMoveControl : MonoBehaviour
{
    [SerializeField]
    private Camera m_Camera;

    [SerializeField]
    private TweenCameraViewRectMoveNode[] m_ArrNode;

    private bool m_nIsPlaying;

    void Awake()
    {
        if(m_Camera == null)
        {
            m_Camera = this.gameObject.GetComponent<Camera>();
        }
        if (m_Camera == null)
        {
            Debug.Log("TweenCameraViewRectMoveControl Awake, Can Not Get Camera , GameObject = " + this.gameObject.name);
        }
        for (int i = 0; i < m_ArrNode.Length; ++i)
        {
            m_ArrNode[i].InitNode(m_Camera);
        }
    }

    public void Play()
    {
        m_nIsPlaying = true;
        for (int i = 0; i < m_ArrNode.Length; ++i)
        {
            m_ArrNode[i].Play();
        }
    }

    private void CheckCameraScreenPositionOutOfViewFrustum()
    {
        // Viewport values run from 0 to 1, so x above 0.99 or x + width below 0.01 leaves at most
        // a hundredth of the rect on screen.
        if (m_Camera.rect.x > 0.99 || m_Camera.rect.x + m_Camera.rect.width < 0.01 ||
            m_Camera.rect.y > 0.99 || m_Camera.rect.y + m_Camera.rect.height < 0.01 ||
            m_Camera.rect.height < 0.01 || m_Camera.rect.width < 0.01)
        {
            m_Camera.enabled = false;
        }
        else
        {
            m_Camera.enabled = true;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Play();
        }

        if (!m_nIsPlaying)
        {
            return;
        }

        // Set true when any node is still running after its step; if it stays false, playback
        // stops.
        bool bAllPlayFinish = false;
        for (int i = 0; i < m_ArrNode.Length; ++i)
        {
            if (m_ArrNode[i].IsPlayering)
            {
                m_ArrNode[i].DoUpdate();

                if (!bAllPlayFinish && m_ArrNode[i].IsPlayering)
                {
                    bAllPlayFinish = true;
                }
            }
        }

        CheckCameraScreenPositionOutOfViewFrustum();

        if (!bAllPlayFinish)
        {
            m_nIsPlaying = false;
        }
    }
}
