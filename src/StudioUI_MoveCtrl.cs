/*
 * Holds the studio view on a fixed horizontal anchor. Start saves the starting poses of the scene
 * camera controller and its target camera, and makes sure the target camera has a UICamera. It
 * also builds a helper camera, TempCamera, and subscribes ResetAnchorPoint to
 * StudioData.CallBackEvent. Each reset first restores the saved poses, then moves the controller
 * to the anchor's x and shifts the camera back by the same amount, so repeated resets never add
 * up. OnDestroy removes the subscription and destroys the helper camera.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic;

/// <summary>
/// 移动摄像机中心到中间人后固定，不再跟随单个玩家位置
/// </summary>

public class StudioUI_MoveCtrl : MonoBehaviour
{
    /// <summary>
    /// Saved in Start; ResetToInit writes these back before every new anchor is applied.
    /// </summary>
    private ISceneCamera m_SceneCamCtrl;
    private Camera m_Cam;
    private Camera m_TempCamera;
    private Vector3 m_CamCtrlInitPos = Vector3.zero;
    private Vector3 m_CamInitLocalPos = Vector3.zero;
    private Quaternion m_CamCtrlRot = Quaternion.identity;
    private Quaternion m_CamRot = Quaternion.identity;  
    void Start()
    {
        if (CSceneBehaviour.Current!=null)
        {
            m_SceneCamCtrl = CSceneBehaviour.Current.CameraControl;
        }
        if (m_SceneCamCtrl!=null)
        {
            m_Cam = m_SceneCamCtrl.TargetCamera;
            m_CamCtrlInitPos = m_SceneCamCtrl.Trans.position;
            m_CamCtrlRot = m_SceneCamCtrl.Trans.rotation;
        }
        m_CamInitLocalPos = m_Cam.transform.localPosition;
        m_CamRot = m_Cam.transform.rotation;
        UICamera uic = m_Cam.gameObject.GetComponent<UICamera>();
        if (null==uic)
        {
            uic =m_Cam.gameObject.AddComponent<UICamera>();
        }
        // Limits the UICamera's event receiving to layer mask 256.
        uic.eventReceiverMask = 256;

        // The helper camera starts at the target camera's position and rotation and copies its
        // clear flags, field of view, projection, depth and far clip plane, but it draws only
        // layers 11 and 12.
        GameObject go = new GameObject();
        go.transform.position = m_Cam.transform.position;
        go.transform.rotation = m_Cam.transform.rotation;
        go.name = "TempCamera";
        m_TempCamera = go.AddComponent<Camera>();
        m_TempCamera.clearFlags = m_Cam.clearFlags;
        m_TempCamera.cullingMask = 1 << 11 | 1 << 12;
        m_TempCamera.fieldOfView = m_Cam.fieldOfView;
        m_TempCamera.orthographic = m_Cam.orthographic;
        m_TempCamera.depth = m_Cam.depth;
        m_TempCamera.farClipPlane = m_Cam.farClipPlane;
        // From now on, every StudioData callback recomputes the anchor; OnDestroy removes this
        // handler again.
        StudioData.CallBackEvent += ResetAnchorPoint;
        ResetAnchorPoint();
    }  
    private void ResetToInit()
    {
        m_SceneCamCtrl.Trans.position = m_CamCtrlInitPos;
        m_SceneCamCtrl.Trans.rotation = m_CamCtrlRot;
        m_Cam.transform.localPosition = m_CamInitLocalPos;
        m_Cam.transform.rotation = m_CamRot;
    }
    /// <summary>
    /// 重新确定摄像机定位点
    /// </summary>
    private void ResetAnchorPoint()
    {
        // Restoring the saved poses first makes the result depend only on the current anchor;
        // without it, each call would shift the view again by the anchor's x.
        ResetToInit();
       Vector3 point= GetAnchorPos();
       Vector3 camCtl = m_SceneCamCtrl.Trans.position;
       camCtl.x = point.x;
       m_SceneCamCtrl.Trans.position = camCtl;
       Vector3 camInitPos = m_Cam.transform.position;
       // The camera's world x is read after the controller has moved and is then lowered by the
       // anchor x. For example, an anchor at x = 2 puts the controller at x = 2 and moves the
       // camera 2 units in the negative x direction.
       camInitPos.x -= point.x;
       m_Cam.transform.position = camInitPos;
    }
  
    void OnDestroy()
    {
         StudioData.CallBackEvent -= ResetAnchorPoint;
         if (m_TempCamera != null)
         {
             Destroy(m_TempCamera.gameObject);
         }
    }
    private Vector3 GetAnchorPos()
    {
        Vector3 anchorPoint = Vector3.zero;
        // Outside the Ready state the anchor is just the local player's root bone.
        if (StudioData.StudioState != StudioState.Ready)
        {
            NewPlayer guest = (NewPlayer)StudioData.m_Me.m_Player;
            return guest.RoleBone.m_RootBone.position;
        }
        else
        {
            // One player is used directly. Two players use the midpoint of positions 0 and 1,
            // three use positions 1 and 2, and any other count uses positions 2 and 3. Lerp at 0.5
            // is the midpoint: x = -1 and x = 3 give x = 1.
            int count = StudioData.GetStudioPlayers().Count;
            if (count ==1)
            {
                NewPlayer guest = (NewPlayer)StudioData.GetPlayerInfoByPos(0).m_Player;
                anchorPoint = guest.RoleBone.m_RootBone.position;
            }
            else if (count == 2)
            {
                NewPlayer guest1 = (NewPlayer)StudioData.GetPlayerInfoByPos(0).m_Player;
                NewPlayer guest2 = (NewPlayer)StudioData.GetPlayerInfoByPos(1).m_Player;
                anchorPoint = Vector3.Lerp(guest1.RoleBone.m_RootBone.position, guest2.RoleBone.m_RootBone.position, 0.5f);
            }
            else if (count == 3)
            {
                NewPlayer guest1 = (NewPlayer)StudioData.GetPlayerInfoByPos(1).m_Player;
                NewPlayer guest2 = (NewPlayer)StudioData.GetPlayerInfoByPos(2).m_Player;
                anchorPoint = Vector3.Lerp(guest1.RoleBone.m_RootBone.position, guest2.RoleBone.m_RootBone.position, 0.5f);
            }
            else
            {
                NewPlayer guest1 = (NewPlayer)StudioData.GetPlayerInfoByPos(2).m_Player;
                NewPlayer guest2 = (NewPlayer)StudioData.GetPlayerInfoByPos(3).m_Player;
                anchorPoint = Vector3.Lerp(guest1.RoleBone.m_RootBone.position, guest2.RoleBone.m_RootBone.position, 0.5f);
            }
        }
        return anchorPoint;
    }
}
