/*
 * Captures a share photo of the player's character by combining the scene camera's view with a
 * temporary orthographic camera that frames only the role. Init stores the scene camera, the
 * world-space corners of the role's frame and an optional pose name, and it needs to run before
 * CaptureImage. CaptureImage starts a coroutine that calls the start callback and, if a pose is
 * set, loads and crossfades that pose. After waiting for the end of the frame, the coroutine
 * builds the role camera and a light masked to the player layer and captures through
 * CaptureCameraData. It then removes these temporary objects, restores the pose and passes the
 * result to the end callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Capture;

namespace PrideLor.Client.Logic.Share
{
    public class RoleCompoundData
    {
        /// <summary>
        /// Empty means no share pose: the coroutine then skips both loading and restoring an
        /// animation.
        /// </summary>
        private string m_CurRoleAniName = string.Empty;
        private Camera m_ShowCamera = null;
        private Vector3 m_RoleCamTL = Vector3.zero;
        private Vector3 m_RoleCamBR = Vector3.zero;
        /// <summary>
        /// Overwritten by every capture; it holds the result of the most recent run and is also
        /// what endCB receives.
        /// </summary>
        public CaptureCameraData m_CurrentCaptureData;

        public RoleCompoundData()
        {
            m_CurRoleAniName = string.Empty;
        }

        public void Init(Camera showCamera, Vector3 roleCamTopLeft, Vector3 roleCamBottomRight, string aniName)
        {
            m_ShowCamera = showCamera;
            m_RoleCamTL = roleCamTopLeft;
            m_RoleCamBR = roleCamBottomRight;
            m_CurRoleAniName = aniName;
        }

        /// <summary>
        /// Returns at once; the capture finishes over later frames and its result arrives only
        /// through endCB. info is read without a null check in the coroutine, so callers have to
        /// pass one.
        /// </summary>
        public void CaptureImage(CaptureDataBase.CaptureCallback startCB, CaptureDataBase.CaptureCallback endCB, ShareInfo info)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(CaptureSharePhoto(startCB, endCB, info));
        }

        /// <summary>
        /// startCB receives null because nothing has been captured yet when it fires.
        /// </summary>
        IEnumerator CaptureSharePhoto(CaptureDataBase.CaptureCallback startCB, CaptureDataBase.CaptureCallback endCB, ShareInfo info)
        {
            if (null != startCB)
            {
                startCB(null);
            }

            // The scene camera goes into the list first and the role camera is appended later, so
            // the list order is scene view, then role.
            List<Camera> cams = new List<Camera>();
            if (null != m_ShowCamera)
            {
                cams.Add(m_ShowCamera);
            }

            if (!string.IsNullOrEmpty(m_CurRoleAniName))
            {
                // The loader iterator is stepped by hand, yielding one frame per step, so pose
                // loading runs inside this coroutine instead of as a separate one.
                IEnumerator itor = AddMinaRoleAnimation(info);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            // Waits one frame and then for the end of the next frame, so the capture is taken
            // after that frame has finished rendering.
            yield return 1;
            yield return new WaitForEndOfFrame();

            //Create main role camera may move with a new camera
            Camera roleCamera = CreateMainRoleCamera(-3, m_ShowCamera, m_RoleCamTL, m_RoleCamBR, info);
            cams.Add(roleCamera);

            // The UI role camera is hidden only for the capture and is switched back on right
            // after CaptureCamera returns.
            if (null != info.UIRoleCamera) info.UIRoleCamera.SetActive(false);

            // The light is parented to the role camera so its direction follows the camera, and
            // its culling mask limits it to the player's layer.
            GameObject Playerlight = new GameObject("Player_UI_LIGHT");
            Light l = Playerlight.AddComponent<Light>();
            l.type = LightType.Directional;
            l.color = Color.white;
            l.intensity = 0.28f;
            l.renderMode = LightRenderMode.ForcePixel;
            l.cullingMask = 1 << (int)info.CurrentPlayerLayer;
            l.transform.parent = roleCamera.transform;
            // Boys get the camera's own orientation, while girls get the light tilted 340 degrees
            // about X relative to the camera.
            if (info.IsBoy)
            {
                l.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                l.transform.localRotation = Quaternion.Euler(340, 0, 0);
            }

            // Captures at full screen size with the Flip orientation, then tags the result for the
            // Mall share UI.
            m_CurrentCaptureData = new CaptureCameraData().CaptureCamera(cams, Screen.width, Screen.height, CaptureDataBase.TextureOrientation.Flip);
            m_CurrentCaptureData.m_ShareUI = ShareUIFlag.Mall;

            if (null != info.UIRoleCamera) info.UIRoleCamera.SetActive(true);
            // Restoring is done only when a pose name was set, matching the condition under which
            // the pose was added.
            if (!string.IsNullOrEmpty(m_CurRoleAniName))
            {
                RestoreMainRoleAnimation(info);
            }

            if (null != roleCamera) Object.Destroy(roleCamera.gameObject);
            if (null != Playerlight) Object.Destroy(Playerlight);

            //Note: It's a little ugly. But used for hidden UI
            Messenger.Broadcast("PHOTOCAPTURE_SHOW_EFFECT");

            // endCB runs last, after the temporary camera and light have been destroyed and the
            // broadcast has been sent.
            if (null != endCB)
            {
                endCB(m_CurrentCaptureData);
            }
        }

        /// <summary>
        /// Builds a camera as a child of the player transform that renders only the player's layer,
        /// orthographically, into the screen region spanned by topLeft and bottomRight as seen by
        /// showCamera. It returns null when info is null.
        /// </summary>
        private Camera CreateMainRoleCamera(int cameraDepth, Camera showCamera, Vector3 topLeft, Vector3 bottomRight, ShareInfo info)
        {
            if (null == info)
            {
                Debug.LogWarning("Create role camera failed. NewPlayer can not be null.");
                return null;
            }

            GameObject newCamer = new GameObject();
            newCamer.name = "RenderRoleCamera";
            Transform cameraTran = newCamer.transform;
            cameraTran.parent = info.PlayerTran;

            // The local offsets differ between boys and girls. In both cases the camera sits 8
            // units along the player's local Z axis.
            if (info.IsBoy)
            {
                cameraTran.localPosition = new Vector3(0.1f, 0.88f, 8);
            }
            else
            {
                cameraTran.localPosition = new Vector3(0.05f, 0.91f, 8);
            }

            cameraTran.localRotation = Quaternion.Euler(new Vector3(0, 180, -90));
            cameraTran.localScale = Vector3.zero;
            Camera camera = newCamer.AddComponent<Camera>();
            Vector3 start = showCamera.WorldToScreenPoint(topLeft);
            Vector3 end = showCamera.WorldToScreenPoint(bottomRight);
            // Converts the projected corners into a normalized viewport rect whose origin is at
            // the bottom left, so y comes from the bottom-right corner. For example, with a
            // 1000x500 screen, topLeft at (200,400) and bottomRight at (600,100) give x 0.2, y
            // 0.2, width 0.4 and height 0.6.
            Rect newCameraRect = new Rect(start.x / Screen.width, end.y / Screen.height, (end.x - start.x) / Screen.width, (start.y - end.y) / Screen.height);
            // The computed rect is assigned when it differs from the default, so the role is
            // rendered into its region of the viewport.
            if (!newCameraRect.Equals(camera.rect))
            {
                camera.rect = newCameraRect;
            }

            // Clearing only depth keeps what lower-depth cameras have drawn, so the role is
            // layered on top of the scene view inside its rect.
            camera.clearFlags = CameraClearFlags.Depth;
            camera.orthographic = true;
            camera.cullingMask = 1 << (int)info.CurrentPlayerLayer;
            camera.orthographicSize = 0.9f;
            camera.depth = cameraDepth;
            // Only objects between 4 and 20 units in front of the camera are drawn.
            camera.nearClipPlane = 4;
            camera.farClipPlane = 20;
            return camera;
        }

        /// <summary>
        /// Loads the pose clip by stepping AnimationLoader's iterator and adds the clip to the role
        /// body as "SharePose", creating an Animation component if the body has none. It plays the
        /// clip once on layer 2 with a 0.3 second crossfade. Failures are only logged. The final
        /// yield gives the iterator at least one step.
        /// </summary>
        IEnumerator AddMinaRoleAnimation(ShareInfo info)
        {
            if (null != info)
            {
                if (!string.IsNullOrEmpty(m_CurRoleAniName))
                {
                    IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_CurRoleAniName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    AnimationClip clip = AnimationLoader.GetAnimationClip(m_CurRoleAniName);
                    if (null != clip)
                    {
                        Animation playerAni = info.RoleBody.animation;
                        if (null == playerAni)
                        {
                            playerAni = info.RoleBody.gameObject.AddComponent<Animation>();
                        }

                        playerAni.AddClip(clip, "SharePose");
                        playerAni["SharePose"].wrapMode = WrapMode.Once;
                        playerAni["SharePose"].layer = 2;
                        playerAni["SharePose"].weight = 1;
                        playerAni.CrossFade("SharePose", 0.3f);
                    }
                    else
                    {
                        Debug.LogWarning("Load share pose failed." + m_CurRoleAniName);
                    }
                }
                else
                {
                    Debug.LogWarning("Player share pose name is null.");
                }
            }
            else
            {
                Debug.LogError("Add role animation failed,Player can not be null.");
            }

            yield return null;
        }

        /// <summary>
        /// Undoes AddMinaRoleAnimation: it stops and removes the "SharePose" clip, then releases
        /// the clip through AnimationLoader, using the same name that was loaded.
        /// </summary>
        private void RestoreMainRoleAnimation(ShareInfo info)
        {
            if (null == info)
            {
                Debug.LogError("Restore role animation failed.Player can not be null.");
                return;
            }

            if (!string.IsNullOrEmpty(m_CurRoleAniName))
            {
                Animation ani = info.RoleBody.animation;
                if (null != ani)
                {
                    ani.Stop("SharePose");
                    DestroyClip(ani, "SharePose");
                }

                AnimationLoader.ReleaseSingleAnimation(m_CurRoleAniName);
            }
            else
            {
                Debug.LogWarning("Restore role pose failed.Pose name is null.");
            }
        }

        /// <summary>
        /// The clip is detached from the Animation before the clip object itself is destroyed. A
        /// missing component or clip is a no-op.
        /// </summary>
        static void DestroyClip(Animation ani, string clipName)
        {
            if (null != ani)
            {
                AnimationClip clip = ani.GetClip(clipName);
                if (null != clip)
                {
                    ani.RemoveClip(clip);
                    Object.Destroy(clip);
                }
            }
        }
    }

    /// <summary>
    /// Input that describes the player for one capture. CurrentPlayerLayer defaults to
    /// GameLayer.Player and sets the culling mask for both the role camera and its light.
    /// </summary>
    public class ShareInfo
    {
        public Transform PlayerTran;
        public bool IsBoy;
        public GameObject UIRoleCamera;
        public GameObject RoleBody;
        public GameLayer CurrentPlayerLayer = GameLayer.Player;
    }
}
