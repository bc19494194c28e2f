/*
 * Sets up a player in the BigMama scene as a walking physics body with stand and move animations.
 * AddMovingScript puts a capsule collider, a gravity rigidbody, a PlayerMovementMotor and an
 * AnimationMoveController on the player object. It adds a PlayerMoveController only for the main
 * player, and RemoveMovingScript destroys the same set under the same main-player check.
 * AddWalkAnimation registers clips and then starts Stand or Move from the motor's current
 * IsMoving, while RemoveWalkAnimation drops those two clip names again. OnAwake runs the
 * body-created setup immediately when the body already exists.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;

public class PlayerBigMamaPlayerStyle : PlayerStyle
{
    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.BigMamaPlayer; }
    }
    public override bool CanMove
    {
        get { return true; }
    }
    /// <summary>
    /// Covers the case where the body was built before this style was attached; with a null owner
    /// or an unbuilt body nothing is set up here.
    /// </summary>
    public override void OnAwake()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void AddMovingScript()
    {
        
        if (OwnerPlayer != null)
        {
            GameObject go = OwnerPlayer.gameObject;
            CapsuleCollider capsuleCollider = go.AddComponent<CapsuleCollider>();
            // Direction 1 is the Y axis, so the upright capsule spans y = 0.87 − 0.9 = −0.03 up to
            // 0.87 + 0.9 = 1.77 around the player origin.
            capsuleCollider.center = new Vector3(0, 0.87f, 0);
            capsuleCollider.radius = 0.2f;
            capsuleCollider.height = 1.8f;
            capsuleCollider.direction = 1;
            Rigidbody rigidbody = go.AddComponent<Rigidbody>();
            rigidbody.useGravity = true;
            // Locking X and Z rotation leaves only yaw, so collisions cannot tip the body over.
            rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            OwnerPlayer.MovementMotor = go.AddComponent<PlayerMovementMotor>();
            go.AddComponent<AnimationMoveController>();
            // Only the main player gets a PlayerMoveController, tagged with this scene's id.
            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                PlayerMoveController ctrl = go.AddComponent<PlayerMoveController>();
                if (null != ctrl)
                {
                    ctrl.SetSceneId(SceneMove.BigMama);
                }
            }
        }
    }

    public override void RemoveMovingScript()
    {
        if (OwnerPlayer != null)
        {
            GameObject go = OwnerPlayer.gameObject;
            AnimationMoveController aniCtrl = go.GetComponent<AnimationMoveController>();
            if (aniCtrl != null)
            {
                GameObject.Destroy(aniCtrl);
            }
            PlayerMovementMotor moveMotor = go.GetComponent<PlayerMovementMotor>();
            if (moveMotor != null)
            {
                GameObject.Destroy(moveMotor);
            }
            Rigidbody rigidbody = go.GetComponent<Rigidbody>();
            if (rigidbody != null)
            {
                GameObject.Destroy(rigidbody);
            }
            CapsuleCollider collider = go.GetComponent<CapsuleCollider>();
            if (collider != null)
            {
                GameObject.Destroy(collider);
            }
            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                PlayerMoveController ctrl = go.GetComponent<PlayerMoveController>();
                if (null != ctrl)
                {
                    GameObject.Destroy(ctrl);
                }
            }
        }
    }

    public override void AddWalkAnimation()
    {
        if (AnimationLoader.BigMamaAniExist
            && OwnerAni != null
            && OwnerPlayer != null)
        {
            // An open mall UI forces the plain stand clips even when a transform idle would
            // otherwise be used.
            bool isNeedTransIdleAni = IsNeedTransIdleAni()
                && !UIMgr.IsUIShowing(UIFlag.ui_mall);
            //站立动画
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                if (!isNeedTransIdleAni)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A),
                    AniMoveState.Stand.ToString(), WrapMode.Loop, 1);
                }
            }
            else
            {
                if (!isNeedTransIdleAni)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A),
                   AniMoveState.Stand.ToString(), WrapMode.Loop, 1);
                }
            }
            //移动动画
            if (CanMove)
            {
                AddMoveAnimatin();
            }

            // When true, no Stand clip was registered above and UseTransformAnimation is called
            // instead.
            if (isNeedTransIdleAni)
            {
                UseTransformAnimation();
            }

            // A null motor counts as standing, so a state is still picked before AddMovingScript
            // has run.
            AniMoveState state = null != OwnerPlayer.MovementMotor && OwnerPlayer.MovementMotor.IsMoving
                ? AniMoveState.Move : AniMoveState.Stand;
            PlayMoveAnimation(state);

        }
    }

    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(AniMoveState.Stand.ToString());
            OwnerAni.DestroyClip(AniMoveState.Move.ToString());
        }
    }
}
