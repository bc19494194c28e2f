using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

/// <summary>
/// The scene behaviour of the scene loaded last; Current (and the scene's camera, the current scene
/// camera) is set when it wakes and cleared when it is destroyed. The camera can follow a target
/// (CameraInFocus) or stay where it is (CameraFixed). The matches tell it the show time's begin and
/// end, which the scene's dance effect graphs play.
/// </summary>
public class CSceneBehaviour : SceneBehaviourBase
{
    public static CSceneBehaviour Current { get; private set; }

    [SerializeField]
    private PlayMakerFSM[] m_DanceEffect = new PlayMakerFSM[0];

    private Transform m_FocusTarget;
    private bool m_CameraFixed;

    public PlayMakerFSM[] DanceEffect
    {
        get { return m_DanceEffect; }
    }

    public Transform FocusTarget
    {
        get { return m_FocusTarget; }
    }

    public bool IsCameraFixed
    {
        get { return m_CameraFixed; }
    }

    void Awake()
    {
        Current = this;
        CommonLogicData.CurrentSceneBehaviour = this;
        CommonLogicData.CurrentSceneCamera = CameraControl.TargetCamera;
    }

    void OnDestroy()
    {
        if (Current == this)
        {
            Current = null;
        }
        if (CommonLogicData.CurrentSceneBehaviour == this)
        {
            CommonLogicData.CurrentSceneBehaviour = null;
            CommonLogicData.CurrentSceneCamera = null;
        }
    }

    void OnBeginShowTime()
    {
        SendDanceEffectEvent("OnBeginShowTime");
    }

    void OnEndShowTime()
    {
        SendDanceEffectEvent("OnEndShowTime");
    }

    private void SendDanceEffectEvent(string fsmEvent)
    {
        for (int i = 0; i < m_DanceEffect.Length; i++)
        {
            if (m_DanceEffect[i] != null)
            {
                m_DanceEffect[i].SendEvent(fsmEvent);
            }
        }
    }

    public void CameraInFocus(Transform target)
    {
        m_FocusTarget = target;
    }

    public void CameraNoFocus()
    {
        m_FocusTarget = null;
    }

    public void CameraFixed(bool fix)
    {
        m_CameraFixed = fix;
    }
}
