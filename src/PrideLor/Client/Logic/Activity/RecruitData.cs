/*
 * Holds invite-friends state from the server and builds a share photo of the main player.
 * SerializableRecruit stores the invite count, rule, code, accumulated rewards keyed by level and
 * a pose animation name. UpdateRewardInfo later changes the received flag on one of those rewards.
 * CaptureSharePhoto runs as a coroutine: it plays the pose, waits for the frame to finish, and
 * adds a temporary camera framing the player to the caller's camera. It captures both into
 * m_CurrentCaptureData, then undoes the pose and removes the temporary camera.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Capture;
using PrideLor.Client.Network.Activity;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace PrideLor.Client.Logic.Activity
{
    //邀请好友
    public class RecruitData
    {
        public static int m_nInvitePeopNum = 0;

        public static string m_strInviteRule = string.Empty;

        public static string m_strInviteCode = string.Empty;

        //key = level
        public static Dictionary<byte, BindInvCodeRewardInfo> m_AcculumateRewardDic = new Dictionary<byte, BindInvCodeRewardInfo>();

        //key = level
        public static Dictionary<byte, BindInvCodeRewardInfo> m_CycleRewardList = new Dictionary<byte, BindInvCodeRewardInfo>();

        /// <summary>
        /// Result of the last CaptureSharePhoto run; it stays null until a capture finishes and
        /// each later capture replaces it.
        /// </summary>
        public static CaptureCameraData m_CurrentCaptureData = null;

        public static string m_CurRoleAniName = string.Empty;

        public static void SerializableRecruit(GameMsg_S2C_GetInvitationInviterInfoSuc msg)
        {
            m_nInvitePeopNum = msg.m_nCumulation;
            m_strInviteRule = msg.m_strInviteRule;
            m_strInviteCode = msg.m_strInvitationCode;

            // Clearing first makes each message replace the accumulated rewards rather than merge
            // with them; a level repeated within one list makes Dictionary.Add throw.
            m_AcculumateRewardDic.Clear();

            List<BindInvCodeRewardInfo> accumulateRewardList = msg.m_AccumulateRewardList;
            int num = accumulateRewardList.Count;
            for (int i = 0; i < num; i++)
            {
                BindInvCodeRewardInfo reward = accumulateRewardList[i];
                // Null entries are logged and skipped, so the remaining rewards still load.
                if (reward != null)
                {
                    m_AcculumateRewardDic.Add(reward.m_nLevel, reward);
                }
                else
                {
                    Debug.LogError("RecruitData SerializableRecruit failed.BindInvCodeRewardInfo can not be null.");
                }
            }

            m_CurRoleAniName = msg.m_AniName;
        }

        /// <summary>
        /// Looks the level up in the dictionary chosen by type and overwrites its received flag; an
        /// unknown level or any other type changes nothing.
        /// </summary>
        public static void UpdateRewardInfo(RecruitRewardType type, byte level, RecruitRewardFlag recivedFlag)
        {
            BindInvCodeRewardInfo reward = null;
            if (type == RecruitRewardType.Amount)
            {
                if (m_AcculumateRewardDic.ContainsKey(level))
                {
                    reward = m_AcculumateRewardDic[level];
                }
            }
            else if (type == RecruitRewardType.Cycle)
            {
                if(m_CycleRewardList.ContainsKey(level))
                {
                    reward = m_CycleRewardList[level];
                }
            }

            if(reward != null)
            {
                reward.m_nReceivedFlag = (byte)recivedFlag;
            }
        }

        //截取玩家个人照片
        public static IEnumerator CaptureSharePhoto(Camera showCamera,Vector3 roleCamTopLeft, Vector3 roleCamBottomRight)
        {
            List<Camera> cams = new List<Camera>();
            if(showCamera != null)
            {
                cams.Add(showCamera);
            }

            // The pose is loaded and cross-faded before the frame-end wait, so it is already
            // playing when the capture is taken.
            IEnumerator itor = AddMinaRoleAnimation();
            while (itor.MoveNext())
            {
                yield return null;
            }

            yield return new WaitForEndOfFrame();

            Camera roleCamera = CreateMainRoleCamera(-3, showCamera,roleCamTopLeft,roleCamBottomRight);
            cams.Add(roleCamera);
            // Both cameras are captured at full screen size; the role camera only draws inside the
            // viewport rect set in CreateMainRoleCamera.
            m_CurrentCaptureData = new CaptureCameraData().CaptureCamera(cams, Screen.width, Screen.height, CaptureDataBase.TextureOrientation.DOWN);

            // Restoring only after the capture keeps the pose in the shot; the temporary camera is
            // destroyed last.
            RestoreMainRoleAnimation();

            if(roleCamera != null)
            {
                Object.Destroy(roleCamera.gameObject);
            }
        }

        //创建一个图片截取机器，用于平台分享
        private static Camera CreateMainRoleCamera(int cameraDepth,Camera showCamera,Vector3 topLeft,Vector3 bottomRight)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer == null)
            {
                Debug.LogWarning("Create role camera failed. PlayerBase can not be null.");
                return null;
            }

            // Because the camera is parented to the player, its offset follows the player: 0.88 up
            // and 8 forward, turned 180 degrees to look back at the player and rolled -90 degrees.
            Transform mainHeadTrans = mainPlayer.cachedTransform;

            GameObject cameraGo = new GameObject();
            cameraGo.name = "RenderRoleCamera";
            Transform camTrans = cameraGo.transform;
            camTrans.parent = mainHeadTrans;
            camTrans.localPosition = new Vector3(0, 0.88f, 8);
            camTrans.localRotation = Quaternion.Euler(new Vector3(0, 180, -90));
            camTrans.localScale = Vector3.zero;

            Camera camera = cameraGo.AddComponent<Camera>();

            Vector3 topLeftInScreen = showCamera.WorldToScreenPoint(topLeft);
            Vector3 bottomRightInScreen = showCamera.WorldToScreenPoint(bottomRight);
            // Projects the two world corners through showCamera and normalizes them into a
            // viewport rect with a bottom-left origin, so y comes from the bottom-right corner.
            // For example, on a 1000x800 screen with corners at (200,600) and (400,200), the rect
            // is x 0.2, y 0.25, width 0.2, height 0.5.
            Rect rect = new Rect(topLeftInScreen.x / Screen.width, bottomRightInScreen.y / Screen.height, (bottomRightInScreen.x - topLeftInScreen.x) / Screen.width, (topLeftInScreen.y - bottomRightInScreen.y) / Screen.height);

            if (rect != camera.rect)
            {
                camera.rect = rect;
            }

            // Clearing only depth keeps what is already drawn behind; the mask renders just the
            // Player layer, and the 4 to 20 clip range brackets the player 8 units ahead.
            camera.clearFlags = CameraClearFlags.Depth;
            camera.orthographic = true;
            camera.cullingMask = 1 << LayerMask.NameToLayer("Player");
            camera.orthographicSize = 0.5f;
            camera.depth = cameraDepth;
            camera.nearClipPlane = 4;
            camera.farClipPlane = 20;

            return camera;
        }

        //分享时播放角色动画
        private static IEnumerator AddMinaRoleAnimation()
        {
            // Loads the clip named by the server and registers it as SharePose on layer 2 at full
            // weight, so it overrides lower layers. It plays once, cross-fading in over 0.3
            // seconds. Each failure is logged and the coroutine still ends normally.
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                if (!string.IsNullOrEmpty(m_CurRoleAniName))
                {
                    IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_CurRoleAniName);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    AnimationClip clip = AnimationLoader.GetAnimationClip(m_CurRoleAniName);
                    if (clip != null)
                    {
                        Animation playerAni = player.RoleBody.animation;
                        if (playerAni == null)
                        {
                            // Adds an Animation component when the body has none, so the clip can
                            // still play.
                            playerAni = player.RoleBody.gameObject.AddComponent<Animation>();
                        }
                        playerAni.AddClip(clip, "SharePose");
                        playerAni["SharePose"].wrapMode = WrapMode.Once;
                        playerAni["SharePose"].layer = 2;
                        playerAni["SharePose"].weight = 1;
                        playerAni.CrossFade("SharePose", 0.3f);
                    }
                    else
                    {
                        Debug.LogWarning("Load inviter pose failed." + m_CurRoleAniName);
                    }
                }
                else
                {
                    Debug.LogWarning("Player inviter pose name is null.");
                }
            }
            else
            {
                Debug.LogError("Add role animation failed,Player can not be null.");
            }

            yield return null;
        }
        /// <summary>
        /// Undoes AddMinaRoleAnimation by stopping and removing the SharePose clip (the name must
        /// match the one used there) and releasing the loaded animation, pairing each load with a
        /// release.
        /// </summary>
        private static void RestoreMainRoleAnimation()
        {

            PlayerBase player = CommonLogicData.MainPlayer;
            if (player == null)
            {
                Debug.LogError("Restore role animation failed.Player can not be null.");
                return;
            }
            if (!string.IsNullOrEmpty(m_CurRoleAniName))
            {
                Animation ani = player.RoleBody.animation;
                if (ani != null)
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
        /// Removes the named clip from the component and destroys the clip object; a missing
        /// component or clip is ignored.
        /// </summary>
        private static void DestroyClip(Animation ani, string clipName)
        {
            if (ani != null)
            {
                AnimationClip clip = ani.GetClip(clipName);
                if (clip != null)
                {
                    ani.RemoveClip(clip);
                    Object.Destroy(clip);
                }
            }
        }
    }
}
