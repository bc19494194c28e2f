using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// The camera of a scene; SpringControl makes it trail a player.
/// </summary>
public class CSceneCamera : MonoBehaviour, ISceneCamera
{
    [SerializeField]
    private Camera m_TargetCamera;

    private SceneSpringControl m_SpringControl = new SceneSpringControl();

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

    public SceneSpringControl SpringControl
    {
        get { return m_SpringControl; }
    }
}

/// <summary>
/// The player that a scene camera trails; null stops the trailing.
/// </summary>
public class SceneSpringControl
{
    public Transform PlayerTran { get; set; }
}
