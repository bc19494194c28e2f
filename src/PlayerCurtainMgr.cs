/*
 * Drives the curtain shown over the player's UI role view, reacting to the DOWNROLERES_START and
 * DOWNROLERES_END messages that carry the controlled player's role ID. During prepare it builds
 * the curtain instance. When the player has a UI role camera, it also builds a second camera that
 * copies that camera and renders only layer 25, lit by its own directional light. OnStartEx
 * activates this camera, aligns it with the role camera and moves the curtain to the player.
 * OnAniEnd hides the curtain and the camera again unless a new show is pending.
 */
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
public class PlayerCurtainMgr : PlayerCurtainMgrBase
{
    //玩家摄像机
    private Camera mCamera;
    public override string StartMessengerDef
    {
        get
        {
            return "DOWNROLERES_START";
        }
    }
    public override string EndMessengerDef
    {
        get
        {
            return "DOWNROLERES_END";
        }
    }
    public override bool EnableCollider
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Swaps the controlled player and destroys the camera and curtain built for the previous one,
    /// then releases the loaded prefab name. The curtain is rebuilt only by the next PrepareCurtain
    /// call, and the listeners registered by Init stay in place.
    /// </summary>
    public void ChangePlayer(PlayerBase player)
    {
        mPlayer = player;
        if (mCamera != null)
        {
            GameObject.Destroy(mCamera.gameObject);			
        }
        mCamera = null;
        if (mCurtain != null)
        {
            GameObject.Destroy(mCurtain);   
        }
		mCurtain = null;
        ReleaseCurtain();
    }
    public override void OnAniEnd()
    {
        // Runs the restore only when no show is pending: if a start message arrived after the end
        // message, mInShowCurtain is true again and everything here is skipped.
        if (!mInShowCurtain)
        {
            SetPlayerPartState(mPlayer, true);
            if (mPlayer != null)
            {
                mPlayer.PlayTransitionAni();
            }
            StopCurtainAni();
            SetCurtainState(false);
            // If the role camera was missing at prepare and start, mCamera is still null here.
            if (mCamera != null)
            {
                mCamera.gameObject.SetActive(false);
            }
        }
    }
    //子类处理
    protected override void OnHideEx()
    {
        if (mCamera != null)
        {
            GameObject.Destroy(mCamera.gameObject);   
        }
		mCamera = null;
    }
    
    protected override void OnPrepreEx()
    {
        InitCurtainGo();
        SetCurtainState(false);
        CreateRoleCamera();
        if (mCurtainCtrl != null)
        {
            // The look-at target is set here only if CreateRoleCamera found a role camera and
            // a curtain instance.
            if (mCamera != null)
            {
                mCurtainCtrl.SetLookAtTarget(mCamera.transform);
            }
        }
    }
    protected override bool CheckMessenger(object param)
    {
        // param must be a boxed uint, otherwise the unboxing cast throws; the message applies only
        // when it equals the controlled player's RoleID.
        uint id = (uint)param;
        return mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.RoleID == id;
    }
    //创建新摄像机
    private void CreateRoleCamera()
    {
        Camera roleCamera = RoleCameara();
        if (roleCamera != null && mCurtain != null)
        {
            GameObject camGo = new GameObject("Curtain_Camera");
            mCamera = camGo.AddComponent<Camera>();
            mCamera.CopyFrom(roleCamera);
            // One depth step above the role camera makes this camera draw after it, e.g. a role
            // camera depth of 2 gives 3.
            mCamera.depth = roleCamera.camera.depth + 1;
            // Renders layer 25 only (1 << 25 = 33554432); the light below uses the same mask, so
            // it lights nothing else.
            mCamera.cullingMask = 1 << 25; 

            GameObject lightGo = new GameObject("UI_LIGHT");
            Light lightCmp = lightGo.AddComponent<Light>();
            lightCmp.type = LightType.Directional;
            lightCmp.color = Color.white;
            lightCmp.intensity= 0.35f;
            lightCmp.renderMode = LightRenderMode.ForcePixel;
            lightCmp.cullingMask = 1 << 25; 
            // Parenting the light to the camera makes it turn with the camera when OnStartEx
            // copies the role camera's rotation.
            lightCmp.transform.parent = mCamera.transform;
            lightCmp.transform.localRotation = Quaternion.Euler(13.7f, 327.7f, 334.3f);
            if (CommonLogicData.UnityLogic != null)
            {
                CommonLogicData.UnityLogic.AddUICamera(camGo);
            }
            mCamera.gameObject.SetActive(false);
        }
    }

    //获得角色摄像机
    private Camera RoleCameara()
    {
        Camera roleCamera = null;
        if (mPlayer != null && mPlayer.UIRoleCamera)
        {
            roleCamera = mPlayer.UIRoleCamera.camera;
        }
        return roleCamera;
    }

    protected override void OnStartEx()
    {
        Camera roleCamera = RoleCameara();
        if (roleCamera != null)
        {		
            // When prepare found no role camera, the camera is created lazily here and handed to
            // the curtain controller as its look-at target.
            if (mCamera == null)
            {
                CreateRoleCamera();
                if (mCamera != null && mCurtainCtrl != null)
                {
                    mCurtainCtrl.SetLookAtTarget(mCamera.transform);
                }
            }
            if (mCamera != null)
            {
                mCamera.gameObject.SetActive(true);
                Vector3 camPos = roleCamera.transform.position;
                mCamera.transform.position = camPos;
                Quaternion camRot = roleCamera.transform.rotation;
                mCamera.transform.rotation = camRot;
                mCurtain.transform.position = mPlayer.transform.position;
            }
        }
    }

}
