/*
 * Supplies the player behaviour for the amusement scene. It builds and tears down the physics and
 * movement components a walking player needs, loads and plays animation clips, and adds a second
 * capsule that is used to drag the camera in photo mode. OnAwake attaches the photo-mode object
 * and calls OnBodyCreated if the body already exists. BeRemoved releases any held one-shot and
 * behaviour clips and destroys the photo-mode object. Clips are loaded by coroutines started by
 * string name so the matching Stop methods can cancel them, and the names of the clips currently
 * held are kept in fields so each can be destroyed on the animation component and released from
 * the loader.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using System.Collections.Generic;

public class PlayerAmusementStyle : PlayerStyle
{
    /// <summary>
    /// Capsule on the child object named "go_moving" that AddMovingScript creates; destroying this
    /// collider's gameObject removes that whole child.
    /// </summary>
    private CapsuleCollider playerCollider = null;
    /// <summary>
    /// Either found on or added to the owner object; RemoveMovingScript destroys it in both cases.
    /// </summary>
    private Rigidbody playerRigidbody = null;

    /// <summary>
    /// Lives on the child "go_photo_mode" with the same size as playerCollider; stays null when the
    /// scene gives no camera transform.
    /// </summary>
    private CapsuleCollider m_CapsuleCollider = null; //拖动摄影机坐标碰撞体

    /// <summary>
    /// Empty means no one-shot clip is held; the scene and dance paths share this field, so
    /// starting either replaces the other.
    /// </summary>
    private string m_ActionAniName = string.Empty;    //一次性动作
    /// <summary>
    /// Empty means no behaviour clip is held; the non-empty name is what StopBehaviourAnimation
    /// destroys and releases.
    /// </summary>
    private string m_BehaviourAniName = string.Empty; //持续性动作

    #region Public Methods

    public override bool CanMove
    {
        get { return true; }
    }

    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.Amusement;
        }
    }

    public override void OnAwake()
    {
        if (OwnerPlayer != null && (OwnerPlayer.BodyCreated == true))
        {
            OnBodyCreated();
        }

        AddPhotoModeDragScript();
    }

    public override void BeRemoved()
    {
        base.BeRemoved();

        RemoveActionAnimation();

        RemoveBehaviourAnimation();

        RemoveDragScript();
    }

    /// <summary>
    /// The capsule has center 0.87, height 1.8 and direction 1 (the Y axis), so it spans roughly
    /// from -0.03 to 1.77 above the owner's origin with a radius of 0.2.
    /// </summary>
    public override void AddMovingScript()
    {
        if (OwnerPlayer != null)
        {
             GameObject ownerGO = OwnerPlayer.gameObject;

            GameObject go_moving = new GameObject("go_moving");
            go_moving.transform.parent = ownerGO.transform;
            go_moving.transform.localPosition = Vector3.zero;
            go_moving.transform.localScale = Vector3.one;
            // Layer 0 is Unity's Default layer.
            go_moving.layer = 0;

            playerCollider = go_moving.AddComponent<CapsuleCollider>();
            playerCollider.center = new Vector3(0, 0.87f, 0);
            playerCollider.radius = 0.2f;
            playerCollider.height = 1.8f;
            playerCollider.direction = 1;

            playerRigidbody = ownerGO.GetComponent<Rigidbody>();
            if (playerRigidbody == null)
            {
                // Only a freshly added rigidbody gets gravity and the X/Z rotation lock that keeps
                // the player upright; an existing one keeps its own settings.
                playerRigidbody = ownerGO.AddComponent<Rigidbody>();
                playerRigidbody.useGravity = true;
                playerRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            }

            OwnerPlayer.MovementMotor = ownerGO.AddComponent<PlayerMovementMotor>();
            ownerGO.AddComponent<AnimationMoveController>();

            // Only the main player gets an input-driven move controller; other players get just
            // the motor and animation controller.
            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                if (CommonLogicData.UnityLogic != null)
                {
                    IPlayerMoveController moveController = CommonLogicData.UnityLogic.AddMoveController(ownerGO);
                    if (moveController != null)
                    {
                        // The cat walk flag selects the backstage movement scene instead of the
                        // general amusement one.
                        if (AmusementData.m_isCatWalk == true)
                        {
                            moveController.SetSceneId(SceneMove.CatWalkBackStage);
                        }
                        else
                        {
                            moveController.SetSceneId(SceneMove.Amusement);
                        }
                    }
                }
            }
        }
        else
        {
            Debug.Log("Add Moving Script Error: OwnerPlayer is null");
        }
    }

    /// <summary>
    /// Undoes AddMovingScript component by component, with each destroy guarded so a partly built
    /// player can still be cleaned up.
    /// </summary>
    public override void RemoveMovingScript()
    {
        if (OwnerPlayer != null)
        {
            GameObject ownerGO = OwnerPlayer.gameObject;
            if (ownerGO != null)
            {
                AnimationMoveController animation = ownerGO.GetComponent<AnimationMoveController>();
                if (animation != null)
                {
                    GameObject.Destroy(animation);
                }

                PlayerMovementMotor playerMotor = ownerGO.GetComponent<PlayerMovementMotor>();
                if (playerMotor != null)
                {
                    GameObject.Destroy(playerMotor);
                }

                if (playerRigidbody != null)
                {
                    GameObject.Destroy(playerRigidbody);
                }

                if (playerCollider != null)
                {
                    // Destroys the whole "go_moving" child, not only the collider component.
                    GameObject.Destroy(playerCollider.gameObject);
                }

                if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
                {
                    IPlayerMoveController moveController = ownerGO.GetComponent<IPlayerMoveController>();
                    if (moveController != null)
                    {
                        GameObject.Destroy(moveController);
                    }
                }
            }
        }
        else
        {
            Debug.Log("Remove Moving Script Error: OwnerPlayer is null");
        }
    }

    /// <summary>拍照模式开关</summary>
    /// <param name="isShow">实景模式显示动画碰撞contrl脚本,录像模式的时候显示摄像机拖动碰撞脚本</param>
    public void SwithPhotoMode(bool isShow)
    {
        // True turns the movement capsule's object off and the photo-mode capsule on; false does
        // the reverse, so only one of the two is active.
        if (playerCollider != null)
        {
            playerCollider.gameObject.SetActive(!isShow);
        }

        if (m_CapsuleCollider != null)
        {
            m_CapsuleCollider.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Makes the movement capsule solid again, turns gravity back on and marks the owner to be
    /// shown, then starts the stand clip.
    /// </summary>
    private void ShowPlayer()
    {
        if (playerCollider != null)
        {
            playerCollider.isTrigger = false;
        }
        if (playerRigidbody != null)
        {
            playerRigidbody.useGravity = true;
        }

        if (OwnerPlayer != null)
        {
            OwnerPlayer.IsToShow = true;
        }

        //播放站立动作
        PlayMoveAnimation(AniMoveState.Stand);
    }

    /// <summary>
    /// Turns the capsule into a trigger and switches off gravity, so the hidden player neither
    /// blocks others nor falls.
    /// </summary>
    private void HidePlayer()
    {
        if (playerCollider != null)
        {
            playerCollider.isTrigger = true;
        }
        if (playerRigidbody != null)
        {
            playerRigidbody.useGravity = false;
        }
        if (OwnerPlayer != null)
        {
            OwnerPlayer.IsToShow = false;
        }
    }


    /// <summary>
    /// 播放一次性动作
    /// </summary>
    public void PlaySceneAnimation(string aniName)
    {
        // Cancels any pending scene load and releases the previous one-shot clip before storing
        // the new name, so at most one is held at a time.
        StopSceneAnimation();

        m_ActionAniName = aniName;

        // Started by name because StopCoroutine with a string only cancels coroutines started by
        // that same string.
        StartCoroutine("AddSceneAnimation", aniName);
    }

    /// <summary>
    /// 播放舞蹈动作
    /// </summary>
    /// <param name="aniName"></param>
    private void PlayActionAnimation(string aniName)
    {
        // Ignores empty names and the name already held, so repeating the same dance does not
        // reload it.
        if (string.IsNullOrEmpty(aniName) == false && m_ActionAniName.Equals(aniName) == false)
        {
            StopActionAnimation();

            m_ActionAniName = aniName;

            StartCoroutine("AddActionAnimation", aniName);
        }
    }

    /// <summary>
    /// 播放持续性动作
    /// </summary>
    /// <param name="param"></param>
    private void PlayBehaviourAnimation(AmuseAniEventParam param)
    {
        if (string.IsNullOrEmpty(param.m_AniName) == false && m_BehaviourAniName.Equals(param.m_AniName) == false)
        {
            StopBehaviourAnimation();

            // During a behaviour clip both capsules become triggers and gravity is off;
            // StopBehaviourAnimation restores both.
            if (playerCollider != null)
            {
                playerCollider.isTrigger = true;
            }
            if (playerRigidbody != null)
            {
                playerRigidbody.useGravity = false;
            }
            if (m_CapsuleCollider != null)
            {
                m_CapsuleCollider.isTrigger = true;
            }

            m_BehaviourAniName = param.m_AniName;

            StartCoroutine("AddBehaviourAnimation", param);
        }
    }


    /// <summary>
    /// Stops only the scene coroutine, but clears the same field the dance path uses.
    /// </summary>
    private void StopSceneAnimation()
    {
        StopCoroutine("AddSceneAnimation");

        if (string.IsNullOrEmpty(m_ActionAniName) == false)
        {
            if (OwnerAni != null)
            {
                OwnerAni.DestroyClip(m_ActionAniName);
            }

            AnimationLoader.ReleaseSingleAnimation(m_ActionAniName);

            m_ActionAniName = string.Empty;
        }
    }

    private void StopActionAnimation()
    {
        StopCoroutine("AddActionAnimation");

        if (string.IsNullOrEmpty(m_ActionAniName) == false)
        {
            if (OwnerAni != null)
            {
                OwnerAni.DestroyClip(m_ActionAniName);
            }

            AnimationLoader.ReleaseSingleAnimation(m_ActionAniName);

            m_ActionAniName = string.Empty;
        }
    }

    private void StopBehaviourAnimation()
    {
        if (playerCollider != null)
        {
            playerCollider.isTrigger = false;
        }
        if (playerRigidbody != null)
        {
            playerRigidbody.useGravity = true;
        }
        if (m_CapsuleCollider != null)
        {
            m_CapsuleCollider.isTrigger = false;
        }

         // Runs after the physics are restored, so a cancelled load still leaves the capsules
         // solid again.
         StopCoroutine("AddBehaviourAnimation");

        if (string.IsNullOrEmpty(m_BehaviourAniName) == false)
        {
            if (OwnerAni != null)
            {
                OwnerAni.DestroyClip(m_BehaviourAniName);
            }

            AnimationLoader.ReleaseSingleAnimation(m_BehaviourAniName);

            m_BehaviourAniName = string.Empty;
        }


    }

    /// <summary>
    /// 添加待机和移动动画
    /// </summary>
    public override void AddWalkAnimation()
    {
        // Nothing happens unless the wedding clips are loaded and an animation component exists.
        if (AnimationLoader.WeddingAniExist == true && OwnerAni != null)
        {
            bool isInShowUI = false;
            if (CommonLogicData.UnityLogic != null)
            {
                isInShowUI = CommonLogicData.UnityLogic.IsInShowUI(UIFlag.ui_mall);
            }
            // The transform idle is used only when IsNeedTransIdleAni holds and the mall UI is not
            // showing; otherwise a looping gender-specific stand clip is registered under the name
            // "Stand" on layer 1.
            bool state = IsNeedTransIdleAni() && !isInShowUI;

            if (OwnerPlayer != null && OwnerPlayer.RoleAttr != null)
            {
                if (OwnerPlayer.RoleAttr.IsBoy)
                {
                    if (state)
                    {
                        UseTransformAnimation();
                    }
                    else
                    {
                        OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A), AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1f);
                    }
                }
                else
                {
                    if (state)
                    {
                        UseTransformAnimation();
                    }
                    else
                    {
                        OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A), AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1f);
                    }
                }

                if (CanMove == true)
                {
                    AddMoveAnimatin();
                }
            }

            // Picks Move if the motor reports motion, else Stand, so a moving player keeps walking
            // after the clips are rebuilt.
            AniMoveState state1 = OwnerPlayer.MovementMotor != null && OwnerPlayer.MovementMotor.IsMoving ? AniMoveState.Move : AniMoveState.Stand;
            PlayMoveAnimation(state1);
        }
    }

    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();
        if (OwnerAni != null)
        {
            // The walk clips were registered under the enum names, so these calls remove exactly
            // those two clips.
            OwnerAni.DestroyClip(AniMoveState.Stand.ToString());
            OwnerAni.DestroyClip(AniMoveState.Move.ToString());
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// 添加一次性场景动作
    /// </summary>
    /// <param name="aniName"></param>
    private IEnumerator AddSceneAnimation(string aniName)
    {
        // Steps the loader's iterator once per frame until it ends, then adds the loaded clip.
        var itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (OwnerAni != null)
        {
            // Added once on layer 3, so it plays over the layer-1 stand and move clips.
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName, WrapMode.Once, 3, 1f);
            OwnerAni.CrossFade(aniName);
        }
    }

    /// <summary>
    /// 添加循环舞蹈动作
    /// </summary>
    /// <param name="aniName"></param>
    private IEnumerator AddActionAnimation(string aniName)
    {
        var itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (OwnerAni != null)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName, WrapMode.Loop, 3);
            // Uses the field, which holds the same name that was set just before this coroutine
            // started.
            OwnerAni.CrossFade(m_ActionAniName);
        }
    }

    /// <summary>
    /// 持续性动作，会根据播放时间进行截取
    /// </summary>
    /// <param name="param"></param>
    private IEnumerator AddBehaviourAnimation(AmuseAniEventParam param)
    {
        // Reads the field rather than param.m_AniName; PlayBehaviourAnimation sets the field
        // before starting this coroutine.
        var itor = AnimationLoader.LoadSingleAnimation(m_BehaviourAniName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        AnimationClip clip = AnimationLoader.GetAnimationClip(m_BehaviourAniName);
        if (clip != null && OwnerAni != null)
        {
            AnimationState aniState = OwnerAni.AddClip(clip, m_BehaviourAniName);
            // m_Duration is a start offset, for example a clip of length 5 with m_Duration 2
            // starts at 2 seconds in; with m_Duration 6 nothing is played and the clip stays
            // added.
            if (aniState != null && param.m_Duration < aniState.length)
            {
                aniState.time = param.m_Duration;
                aniState.wrapMode = param.m_WrapMode;
                aniState.layer = 3;
                OwnerAni.CrossFade(m_BehaviourAniName);
            }
        }
    }

    /// <summary>
    /// 删除一次性动作
    /// </summary>
    private void RemoveActionAnimation()
    {
        // Like StopActionAnimation but without cancelling a coroutine; used when the style is
        // removed.
        if (string.IsNullOrEmpty(m_ActionAniName) == false)
        {
            if (OwnerAni != null)
            {
                OwnerAni.DestroyClip(m_ActionAniName);
            }

            AnimationLoader.ReleaseSingleAnimation(m_ActionAniName);

            m_ActionAniName = string.Empty;
        }
    }

    /// <summary>
    /// 删除持续性动作
    /// </summary>
    private void RemoveBehaviourAnimation()
    {
        // Releases the behaviour clip without touching the capsules or gravity.
        if (string.IsNullOrEmpty(m_BehaviourAniName) == false)
        {
            if (OwnerAni != null)
            {
                OwnerAni.DestroyClip(m_BehaviourAniName);
            }

            AnimationLoader.ReleaseSingleAnimation(m_BehaviourAniName);

            m_BehaviourAniName = string.Empty;
        }
    }

    /// <summary>
    /// Runs every frame, updating vehicle animation only once the body exists and a vehicle is
    /// present.
    /// </summary>
    private void Update()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated && HasVehicle)
        {
            UpdateVehicleAnimation();
        }
    }

    /// <summary>
    /// 拍照模式碰撞体添加
    /// </summary>
    private void AddPhotoModeDragScript()
    {
        // The camera transform is the second entry of the third stand position, so it needs at
        // least three positions and two transforms there.
        Transform transCam = null;
        SceneBehaviourBase sceneBehaviourBase = CommonLogicData.CurrentSceneBehaviour;

        if (sceneBehaviourBase != null)
        {
            IStandPlayerPosition[] standPlayerPosition = sceneBehaviourBase.StandPlayerPosition;

            if (standPlayerPosition != null && standPlayerPosition.Length > 2)
            {
                IStandPlayerPosition playerPosition = standPlayerPosition[2];
                if (playerPosition != null && playerPosition.PlayerPosition != null)
                {

                    Transform[] transArray = playerPosition.PlayerPosition;
                    if (transArray != null && transArray != null && transArray.Length > 1)

                    {
                        transCam = transArray[1];
                    }
                }
            }
        }

        if (transCam != null)
        {
            GameObject ownerGO = OwnerPlayer.gameObject;

            GameObject go_moving = new GameObject("go_photo_mode");
            go_moving.transform.parent = ownerGO.transform;
            go_moving.transform.localPosition = Vector3.zero;
            go_moving.transform.localScale = Vector3.one;
            go_moving.layer = 0;

            m_CapsuleCollider = go_moving.AddComponent<CapsuleCollider>();
            m_CapsuleCollider.center = new Vector3(0, 0.87f, 0);
            m_CapsuleCollider.radius = 0.2f;
            m_CapsuleCollider.height = 1.8f;
            m_CapsuleCollider.direction = 1;
            m_CapsuleCollider.isTrigger = false;

            AmusementPhotoModePlayer dragScript = go_moving.AddComponent<AmusementPhotoModePlayer>();
            if (dragScript != null)
            {
                dragScript.TransCam = transCam;
            }

            // Starts active only when photo mode is already on; SwithPhotoMode toggles it later.
            go_moving.SetActive(AmusementData.IsPhotoMode);
        }
    }

    /// <summary>
    /// 删除拖动摄影机碰撞体
    /// </summary>
    private void RemoveDragScript()
    {
        // Destroys the photo-mode child and clears the field, so calling this a second time does
        // nothing.
        GameObject ownerGO = OwnerPlayer.gameObject;
        if (ownerGO != null)
        {
            if (m_CapsuleCollider != null)
            {
                GameObject.Destroy(m_CapsuleCollider.gameObject);
            }
        }

        m_CapsuleCollider = null;
    }

    #endregion
}

/// <summary>
/// Carries the behaviour clip's name, its start offset in seconds, its wrap mode and a finish
/// callback with its data.
/// </summary>
public class AmuseAniEventParam
{
    public float m_Duration = 0.0f;
    public WrapMode m_WrapMode = WrapMode.Default;
    public string m_AniName = string.Empty;
    public SceneBehaviourParam.OnFinished m_Finish = null;
    public object m_FinishData = null;
    public AmuseAniEventParam()
    { }
}
