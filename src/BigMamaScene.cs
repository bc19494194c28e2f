/*
 * Stages a scene with the main player, a group of other players placed at fixed slots, and a guide
 * camera point. Awake reads three stand groups: main player slots, slots for the others and the
 * guide camera point, and hooks the spring camera to the main player. SetGuideCamera locks
 * movement and fixes the camera at the guide point. FreeCamera undoes this, so the two are meant
 * to be called as a pair.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;

public class BigMamaScene : IScenceType
{
	private CSceneCamera m_SceneCamera;
	private Transform[] m_TransMainPlayerPos;
	private Transform[] m_TransBigMamaPos;
	private Transform[] m_TransGuideCamera;
	/// <summary>
	/// Stays an all-zero quaternion until SetGuideCamera saves the camera rotation. FreeCamera
	/// restores whatever is stored here.
	/// </summary>
	private Quaternion m_QuaOrgCamera = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
	
	
	void Awake()
	{
		if(null != CSceneBehaviour.Current)
		{
			m_SceneCamera = CSceneBehaviour.Current.CameraControl as CSceneCamera;
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if(null != m_SceneCamera && null != m_SceneCamera.SpringControl && null != mainPlayer)
			{
				m_SceneCamera.SpringControl.PlayerTran = mainPlayer.cachedTransform;
			}
			
			// With fewer than three groups, all three slot arrays stay null; the later Length
			// checks need these arrays to have been set here.
			if(CSceneBehaviour.Current.StandPlayerPosition.Length > 2)
			{
				this.m_TransMainPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[0].PlayerPosition;
				this.m_TransBigMamaPos = CSceneBehaviour.Current.StandPlayerPosition[1].PlayerPosition;
				this.m_TransGuideCamera = CSceneBehaviour.Current.StandPlayerPosition[2].PlayerPosition;
			}
			else
			{
				Debug.Log("Big Mama Scene Error: Stand Player Position missing");
			}
		}
	}

	/// <summary>
	/// Order matters here: movement and spring follow are turned off, the current rotation is
	/// saved, and only then is the rig parented to guide slot 0 with zero local offset and
	/// rotation.
	/// </summary>
	public void SetGuideCamera()
	{
		if (null != m_SceneCamera)
		{
			// Lock Camera Input
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if(null != mainPlayer)
			{
				PlayerMoveController pmc = mainPlayer.gameObject.GetComponent<PlayerMoveController>();
				if(null != pmc)
				{
					pmc.enabled = false;
				}
			}
			if (null != m_SceneCamera.SpringControl)
			{
				m_SceneCamera.SpringControl.PlayerTran = null;
			}

			// Save Camera rotation
			m_QuaOrgCamera = m_SceneCamera.Trans.rotation;

			// Lock Camera
			m_SceneCamera.TargetCamera.transform.localPosition = Vector3.zero;
			if (this.m_TransGuideCamera.Length > 0)
			{				
				m_SceneCamera.transform.parent = this.m_TransGuideCamera[0];

				m_SceneCamera.transform.localPosition = Vector3.zero;
				m_SceneCamera.transform.localRotation = Quaternion.identity;
			}
		}
	}

	/// <summary>
	/// Unparents the rig and puts it at the world origin with the saved rotation. The lens goes
	/// back to z -3 behind the rig, and spring follow and movement are given back to the main
	/// player.
	/// </summary>
	public void FreeCamera()
	{
		if (null != m_SceneCamera)
		{
			// Unlock Camera
			m_SceneCamera.TargetCamera.transform.localPosition = new Vector3(0.0f, 0.0f, -3.0f);
			m_SceneCamera.transform.parent = null;
			m_SceneCamera.transform.localPosition = Vector3.zero;
			m_SceneCamera.transform.localRotation = m_QuaOrgCamera;
			
			// Unlock Camera Input
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if (null != m_SceneCamera.SpringControl && null != mainPlayer)
			{
				m_SceneCamera.SpringControl.PlayerTran = mainPlayer.cachedTransform;
			}
			if(null != mainPlayer)
			{
				PlayerMoveController pmc = mainPlayer.gameObject.GetComponent<PlayerMoveController>();
				if(null != pmc)
				{
					pmc.enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// The main player goes to slot 0 of group 0. Player i in the list is parented to slot i of
	/// group 1. Players beyond the slot count keep their place but are still restyled when
	/// bNewStyle is set.
	/// </summary>
	public  void PlayerEnterScene(bool bNewStyle)
	{
		// Main Player
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (null != mainPlayer && 0 < m_TransMainPlayerPos.Length && m_TransMainPlayerPos[0] != null)
		{
			mainPlayer.cachedTransform.position = m_TransMainPlayerPos[0].position;
			mainPlayer.cachedTransform.rotation = m_TransMainPlayerPos[0].rotation;
			if (bNewStyle)
			{
				mainPlayer.CurrentStyle = PlayerStyleType.BigMamaPlayer;
			}
		}
		
		// Other Players
		System.Collections.Generic.List<PlayerBase> listPlayer = DanceGroupBigMamaData.m_ListBigMamaPlayer;
		for (int i = 0; i < listPlayer.Count; i++)
		{
			PlayerBase player = listPlayer[i];
			if (null != player)
			{
				if (i >= 0 && i < m_TransBigMamaPos.Length && m_TransBigMamaPos[i] != null)
				{
					player.cachedTransform.parent = m_TransBigMamaPos[i];
					player.cachedTransform.localPosition = Vector3.zero;
					player.cachedTransform.localRotation = Quaternion.identity;
				}
				if (bNewStyle)
				{
					player.CurrentStyle = PlayerStyleType.BigMamaNpc;
				}
			}
		}
	}

	public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
	{
		PlayerEnterScene(bNewStyle);
		
		yield return null;
	}
	
}
