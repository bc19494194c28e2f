/*
 * Handbook display style: once the player's body exists, it adds a gender-specific preview pose
 * clip under the name "Hello" and queues it to play. It destroys that clip when the style is
 * removed. While the player has a vehicle the pose is not added, and Update drives the vehicle
 * animation instead.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

public class PlayerHandbookStyle : PlayerStyle 
{
	#region
	
	public override PlayerStyleType StyleType
	{
		get
		{
			return PlayerStyleType.Handbook;
		}
	}

	public override bool NeedChatBubble
	{
		get
		{
			return false;
		}
	}
	private string Hello
    {
        get
        {
            return "Hello";
        }
    }
	
	#endregion
	
	public override void OnAwake()
    {
        // Forwards to OnBodyCreated only when the body already exists at awake time.
        if (this.OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }
    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
        InitAnimation();
    }

    private void InitAnimation()
    {
        // Needs the handbook animations to be loaded, an animation component and no vehicle;
        // otherwise no clip is added.
        if (AnimationLoader.HandbookAniExist && OwnerAni != null && !HasVehicle)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HandbookPreviewPoseBoy),
                    Hello, WrapMode.Once, 3, 1f);
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HandbookPreviewPoseGirl),
                    Hello, WrapMode.Once, 3, 1f);
            }
            // CrossFadeQueued starts the pose after the animations already playing finish, instead
            // of cutting them off.
            OwnerAni.CrossFadeQueued(Hello);
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(Hello);
        }
    }

    #region

    private void Update()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated && HasVehicle)
        {
            UpdateVehicleAnimation();
        }
    }

    #endregion
}
