/*
 * Makes the owning player loop a dance once its body exists, then removes that clip when the style
 * is taken off; both steps use the same clip name.
 */
using UnityEngine;

public class PlayerBigMamaNpcStyle : PlayerStyle
{
	public PlayerBigMamaNpcStyle ()
	{
	}
	
	private string NPC_DANCE {
		get {
			return "Npc_Dance";
		}
	}
	
	public override PrideLor.Client.Common.PlayerStyleType StyleType {
		get {
			return PrideLor.Client.Common.PlayerStyleType.BigMamaNpc;	
		}
	}
	
	public override void OnAwake ()
	{
		// Handles a style attached after the body already exists.
		if (OwnerPlayer != null && OwnerPlayer.BodyCreated) {
			OnBodyCreated ();
		}
	}
	
	public override void OnBodyCreated ()
	{
		base.OnBodyCreated ();
		
		// If the dance clip is not loaded, nothing is added or played.
		if (PrideLor.Client.Loader.AnimationLoader.BigMamaAniExist && OwnerAni != null) {
			OwnerAni.AddClip (PrideLor.Client.Loader.AnimationLoader.GetAnimationClip(PrideLor.Client.Loader.AnimationLoader.BIG_MAMA_NPC_DANCE), NPC_DANCE, WrapMode.Loop, 2);
			OwnerAni.CrossFade (NPC_DANCE);
		}
	}
	
	public override void BeRemoved ()
	{
		base.BeRemoved ();
		
		if (OwnerAni != null) {
			// Destroys the clip by the same name it was added under.
			OwnerAni.DestroyClip (NPC_DANCE);
		}
	}
}
