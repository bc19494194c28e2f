/*
 * Configures a player for the outdoor wedding scene, where the player can walk around.
 * AddMovingScript puts a capsule collider, a rigidbody, a movement motor and an animation move
 * controller on the owner's object. For the main player it also adds a move controller bound to
 * the wedding-out scene, and RemoveMovingScript destroys the same set of components.
 * AddWalkAnimation picks the stand clip by gender, adds the move clips, then reads the stored
 * motor to choose between Move and Stand. Update drives the vehicle animation each frame while a
 * vehicle is present.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;

public class PlayerWeddingOutStyle : PlayerStyle
{
    public override PlayerStyleType StyleType { get { return PlayerStyleType.WeddingOut; } }

    public override bool CanMove { get { return true; } }

    public PlayerWeddingOutStyle()
    {
    }

    public override void OnAwake()
    {
        // The body-created setup runs here only when the body already exists; with no owner or no
        // body yet, this does nothing.
        if (null != OwnerPlayer && OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void AddMovingScript()
    {
        if (null != OwnerPlayer)
        {
            GameObject go = OwnerPlayer.gameObject;

            CapsuleCollider cc = go.AddComponent<CapsuleCollider>();
            // With center 0.87 and height 1.8 along the Y axis (direction 1), the capsule spans
            // about -0.03 to 1.77 in local Y.
            cc.center = new Vector3(0, 0.87f, 0);
            cc.radius = 0.2f;
            cc.height = 1.8f;
            cc.direction = 1;

            Rigidbody rb = go.AddComponent<Rigidbody>();
            rb.useGravity = true;
            // Freezing X and Z rotation keeps the body from tipping over under gravity while it
            // can still turn around Y.
            rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

            // The motor is stored on the owner because AddWalkAnimation reads its IsMoving flag to
            // pick the starting state.
            OwnerPlayer.MovementMotor = go.AddComponent<PlayerMovementMotor>();

            go.AddComponent<AnimationMoveController>();

            // Only the main player gets a move controller, and RemoveMovingScript repeats this
            // check before looking for one.
            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                PlayerMoveController moveCtrl = go.AddComponent<PlayerMoveController>();
                if (null != moveCtrl)
                {
                    moveCtrl.SetSceneId(SceneMove.WeddingOut);
                }
            }
        }
        else
        {
            Debug.Log("Add Moving Script Error: OwnerPlayer is null");
        }
    }

    public override void RemoveMovingScript()
    {
        if (null != OwnerPlayer)
        {
            GameObject go = OwnerPlayer.gameObject;
            if (null != go)
            {
                AnimationMoveController aniMoveCtrl = go.GetComponent<AnimationMoveController>();
                if (null != aniMoveCtrl)
                {
                    // Object.Destroy takes effect at the end of the frame, so these components are
                    // still found by GetComponent until then.
                    Object.Destroy(aniMoveCtrl);
                }

                PlayerMovementMotor movementMotor = go.GetComponent<PlayerMovementMotor>();
                if (null != movementMotor)
                {
                    Object.Destroy(movementMotor);
                }

                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (null != rb)
                {
                    Object.Destroy(rb);
                }

                CapsuleCollider cc = go.GetComponent<CapsuleCollider>();
                if (null != cc)
                {
                    Object.Destroy(cc);
                }

                if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
                {
                    PlayerMoveController moveCtrl = go.GetComponent<PlayerMoveController>();
                    if (null != moveCtrl)
                    {
                        Object.Destroy(moveCtrl);
                    }
                }
            }
        }
        else
        {
            Debug.Log("Remove Moving Script Error: OwnerPlayer is null");
        }
    }

    public override void AddWalkAnimation()
    {
        // Nothing is added unless the wedding animation set is loaded and the owner has an
        // animation wrapper.
        if (AnimationLoader.WeddingAniExist && null != OwnerAni)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                // The transform idle is used only while the mall UI is hidden; with the mall open,
                // the plain room stand clip is used.
                if (IsNeedTransIdleAni() && !UIMgr.IsUIShowing(UIFlag.ui_mall))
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
                if (IsNeedTransIdleAni() && !UIMgr.IsUIShowing(UIFlag.ui_mall))
                {
                    UseTransformAnimation();
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A), AniMoveState.Stand.ToString(), WrapMode.Loop, 1, 1f);
                }
            }

            // CanMove is always true for this style, so the move clips are always added.
            if (CanMove)
            {
                AddMoveAnimatin();
            }

            // A null motor counts as not moving, so the player starts in Stand.
            AniMoveState state = (null != OwnerPlayer.MovementMotor && OwnerPlayer.MovementMotor.IsMoving) ? AniMoveState.Move : AniMoveState.Stand;
            
            PlayMoveAnimation(state);
        }
    }

    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();

        if (null != OwnerAni)
        {
            // Both the Stand and Move clips that AddWalkAnimation registered are destroyed after
            // the base cleanup.
            OwnerAni.DestroyClip(AniMoveState.Stand.ToString());
            OwnerAni.DestroyClip(AniMoveState.Move.ToString());
        }
    }

    void Update()
    {
        if (null != OwnerPlayer && OwnerPlayer.BodyCreated && HasVehicle)
        {
            UpdateVehicleAnimation();
        }
    }
} 
