using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The camera of a scene; SpringControl makes it trail a player.
/// </summary>
public class CSceneCamera : MonoBehaviour, ISceneCamera
{
    [SerializeField]
    private Camera m_TargetCamera;

    private SpringCameraControl m_SpringControl;

    public Camera TargetCamera
    {
        get
        {
            if (m_TargetCamera == null)
            {
                m_TargetCamera = GetComponent<Camera>();
            }
            return m_TargetCamera;
        }
    }

    public Transform Trans
    {
        get { return transform; }
    }

    /// <summary>
    /// The trailing component on the camera object, added on first use when the scene has none.
    /// </summary>
    public SpringCameraControl SpringControl
    {
        get
        {
            if (m_SpringControl == null)
            {
                m_SpringControl = GetComponent<SpringCameraControl>();
                if (m_SpringControl == null)
                {
                    m_SpringControl = gameObject.AddComponent<SpringCameraControl>();
                }
            }
            return m_SpringControl;
        }
    }
}
