/*
 * Holds a serialized scene mesh renderer exposed read-only, plus a serializable pivot-and-target
 * transform pair.
 */
using System;
using UnityEngine;


[Serializable]
class CameraPath {
    public Transform m_Pivot;
    public Transform m_Target;
}

public class CStudioOperation : MonoBehaviour {
    [SerializeField] private MeshRenderer m_SceneRenderer;

    public MeshRenderer SceneRenderer { get { return m_SceneRenderer; } }
}
