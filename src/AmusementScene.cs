/*
 * Sets up the amusement scene on the client and handles what happens there: player placement, the
 * amusement devices the player clicks, the server's amusement events and photo mode. Awake must
 * run first. It reads the current scene behaviour for the scene camera and its culling mask,
 * points the spring camera at the main player, and takes spawn points from stand group 0 and
 * photo-mode transforms from stand group 2. Clicking a device walks the player to it, and on
 * arrival a use request is sent. The request is either a group-device message or an
 * amusement-action message, chosen by AmusementData.m_isCatWalk. Event handler components are
 * added to this GameObject the first time they are needed and then reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;

public class AmusementScene : IAmusementScene
{
	#region member

	[SerializeField]
	private bool m_isCatWalk;
	/// <summary>
	/// Spawn transforms from stand group 0. Element 0 is where the main player and newly entered
	/// players are placed, so group 0 needs at least one element before players enter.
	/// </summary>
	private Transform[] m_NewPlayerPos;
	/// <summary>
	/// Photo-mode transforms from stand group 2. Element 1 carries the camera used for photo mode.
	/// </summary>
	private Transform[] m_PhotoModeTrasnArr;

	// Scene Event Objects
	private SceneItem m_CurSceneItem;
	private SceneEvent_MerryGoRound m_MerryGoRound;
	private SecenEvent_ExtraExp m_ExtraExp;
	private SceneEvent_PushSwing m_PushSwing;
	private SceneEvent_UnderseaBoat m_UnderseaBoat;

	private SpringCameraControl m_SpringCameraControl;
	/// <summary>
	/// Culling masks are captured once in Awake. ShowPhotoMode subtracts the photo mask from the
	/// scene mask and later restores the saved scene mask.
	/// </summary>
	private int m_SceneCullingMask;
	private int m_PhotoModeCullingMask;
	private Camera m_SceneCamera;
	private Camera m_PhotoModeCamera;

	#endregion

	#region property

	/// <summary>
	/// Wraps the serialized field only. The use and stop requests below read
	/// AmusementData.m_isCatWalk, not this value.
	/// </summary>
	public bool IsCatWalk
	{
		get { return m_isCatWalk; }
		set { m_isCatWalk = value; }
	}

	public Transform[] PhotoModeTrasnArr
	{
		get { return m_PhotoModeTrasnArr; }
	}

	#endregion

	#region function

	/// <summary>
	/// Each lookup is null-checked, so a missing camera or stand group leaves its fields null
	/// instead of failing. SceneBehaviourHandler is added only when a current scene behaviour
	/// exists.
	/// </summary>
	void Awake()
	{
		SceneBehaviourBase CurrentSceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
		if (CurrentSceneBehaviour != null)
		{
			CSceneCamera sceneCamera = CurrentSceneBehaviour.CameraControl as CSceneCamera;
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if (sceneCamera != null)
			{
				m_SceneCamera = sceneCamera.TargetCamera;
				if (m_SceneCamera != null)
				{
					m_SceneCullingMask = m_SceneCamera.cullingMask;
				}
				m_SpringCameraControl = sceneCamera.SpringControl;
				if (m_SpringCameraControl != null && mainPlayer != null)
				{
					m_SpringCameraControl.PlayerTran = mainPlayer.cachedTransform;
				}
			}
			IStandPlayerPosition[] standPlayerPosition = CurrentSceneBehaviour.StandPlayerPosition;
			if (standPlayerPosition != null)
			{
				int length = standPlayerPosition.Length;
				IStandPlayerPosition val = null;
				if (length > 0)
				{
					val = CurrentSceneBehaviour.StandPlayerPosition[0];
					if (val != null)
					{
						m_NewPlayerPos = val.PlayerPosition;
					}
				}
				// Index 2 is read only when at least three groups exist. Group 1 is not used by
				// this class.
				if (length > 2)
				{
					val = standPlayerPosition[2];
					if (val != null)
					{
						m_PhotoModeTrasnArr = val.PlayerPosition;
						// The length check guarantees index 1 exists before the camera is read
						// from it.
						if (m_PhotoModeTrasnArr.Length > 1)
						{
							Transform cachedCamera = m_PhotoModeTrasnArr[1];
							if (cachedCamera != null)
							{
								m_PhotoModeCamera = cachedCamera.camera;
								if (m_PhotoModeCamera != null)
								{
									m_PhotoModeCullingMask = m_PhotoModeCamera.cullingMask;
								}
							}
						}
					}
				}
			}
			gameObject.AddComponent<SceneBehaviourHandler>();
		}
	}

	/// <summary>
	/// Dispatches on EventID, creating the matching handler component once and reusing it. The cast
	/// assumes the param's runtime type matches its event ID; a mismatch throws
	/// InvalidCastException. IDs not listed are ignored.
	/// </summary>
	private void SetAmusementEvent(AmusementEventParam param)
	{
		switch (param.EventID)
		{
			case (int)AmusementEvent.EventID_MerryGoRound:			// Merry go Round
				if (m_MerryGoRound == null)
				{
					m_MerryGoRound = gameObject.AddComponent<SceneEvent_MerryGoRound>();
				}
				AmusementEventParam_MerryGoRound mgr = (AmusementEventParam_MerryGoRound)param;
				m_MerryGoRound.OnMerryGoRound(mgr);
				break;
			case (int)AmusementEvent.EventID_ExtraExp:				// Extra exp
				if (m_ExtraExp == null)
				{
					m_ExtraExp = gameObject.AddComponent<SecenEvent_ExtraExp>();
				}
				AmusementEventParam_ExtraExp exp = (AmusementEventParam_ExtraExp)param;
				m_ExtraExp.OnAddExtraExp(exp);
				break;
			case (int)AmusementEvent.EventID_PushSwing:				// Push Swing
				if (m_PushSwing == null)
				{
					m_PushSwing = gameObject.AddComponent<SceneEvent_PushSwing>();
				}
				AmusementEventParam_PushSwing psr = (AmusementEventParam_PushSwing)param;
				m_PushSwing.OnPushSwing(psr);
				break;
			case (int)AmusementEvent.EventID_UnderseaBoat:			// Undersea Boat
				if (m_UnderseaBoat == null)
				{
					m_UnderseaBoat = gameObject.AddComponent<SceneEvent_UnderseaBoat>();
				}
				AmusementEventParam_UnderseaBoat ub = (AmusementEventParam_UnderseaBoat)param;
				m_UnderseaBoat.OnUnderseaBoat(ub);
				break;
		}
	}

	#region OnItem

	/// <summary>
	/// An active pose (nonzero m_MePoseID) is stopped first. The walk starts only when no item is
	/// in use (index 0) and the player is not on a vehicle. AutoMove heads for the item's Center
	/// within Distance and calls RequestUseAmusementObject on arrival, so the request uses the
	/// m_CurSceneItem stored here.
	/// </summary>
	private void OnClickItem(GameObject go)
	{
		if(go != null)
		{
			if(AmusementData.m_MePoseID != 0)
			{
				AmusementMgr.RequestStopPose();
			}
			if(AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
			{
				SceneItem sceneItem = go.GetComponent<SceneItem>();
				if (sceneItem != null)
				{
					m_CurSceneItem = sceneItem;

					PlayerBase mainPLayer = CommonLogicData.MainPlayer;
					if (mainPLayer != null)
					{
						mainPLayer.MovementMotor.StopAutoMove();
						mainPLayer.MovementMotor.AutoMove(sceneItem.Center.position, sceneItem.Distance, RequestUseAmusementObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the same idle guard as OnClickItem, so the refusal tip appears only when a device click
	/// would otherwise have started a walk.
	/// </summary>
	private void OnForbiddenCarrousel()
	{
		if (AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
		{
			string content = SystemTips.GetTipsContent("Amusement_MerryGoRound");
			TipsBoxMgr.ShowOKTipsBox(content);
		}
	}

	private void OnForbiddenPushSwing()
	{
		if (AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
		{
			string content = SystemTips.GetTipsContent("Amusement_PushSwing");
			TipsBoxMgr.ShowOKTipsBox(content);
		}
	}

	/// <summary>
	/// Sends nothing if no item was stored by a click. The item index is narrowed to short for the
	/// group message and to byte for the action message; for example, an index of 300 would become
	/// 44 as a byte.
	/// </summary>
	private void RequestUseAmusementObject()
	{
		if (m_CurSceneItem != null)
		{
			if(AmusementData.m_isCatWalk)
			{
				GameMsg_C2S_GroupAmuse_DoDevice msg = new GameMsg_C2S_GroupAmuse_DoDevice ();
				msg.m_nDeviceID = (short)m_CurSceneItem.ItemIndex;
				msg.m_bLeave = false;
				NetworkMgr.SendMsg (msg);
			}
			else
			{
				AmusementActionParam_UseItem param = new AmusementActionParam_UseItem();
				param.m_ItemIndex = (byte)m_CurSceneItem.ItemIndex;
				GameMsg_C2S_DoAmusementAction act = new GameMsg_C2S_DoAmusementAction();
				act.m_ActionType = param.ActionType;
				act.m_Param = param;
				NetworkMgr.SendMsg(act);
			}
		}
	}

	/// <summary>
	/// Forgets the current item before telling the server. The group message identifies leaving by
	/// the leave flag with device ID 0 rather than by a device.
	/// </summary>
	private void RequestStopUseAmusementItem()
	{
		if (m_CurSceneItem != null)
		{
			m_CurSceneItem = null;
		}
		if(AmusementData.m_isCatWalk)
		{
			GameMsg_C2S_GroupAmuse_DoDevice msg = new GameMsg_C2S_GroupAmuse_DoDevice ();
			msg.m_nDeviceID = 0;
			msg.m_bLeave = true;
			NetworkMgr.SendMsg (msg);
		}
		else
		{
			AmusementActionParam_StopUseItem param = new AmusementActionParam_StopUseItem();
			GameMsg_C2S_DoAmusementAction act = new GameMsg_C2S_DoAmusementAction();
			act.m_ActionType = param.ActionType;
			act.m_Param = param;
			NetworkMgr.SendMsg(act);
		}
	}

	/// <summary>
	/// Moves every scene item from the Scene layer to Scene_UI before switching to the device UI.
	/// FinishUseAmusementItem performs the reverse move and then returns to the room UI, so the two
	/// are expected to be called in pairs.
	/// </summary>
	private void PrepareUseAmusementItem(BehaviourUIType behaviourUIType)
	{
		if (CSceneBehaviour.Current != null)
		{
			Dictionary<int, ISceneItem> items = CSceneBehaviour.Current.GetSceneItemMap();
			foreach (KeyValuePair<int, ISceneItem> item in items)
			{
				CommonFunc.SetLayer(item.Value.Go, GameLayer.Scene, false, GameLayer.Scene_UI);
			}
		}
		AmusementMgr.ChangeToDeviceUI(behaviourUIType);
	}

	private void FinishUseAmusementItem()
	{
		if (CSceneBehaviour.Current != null)
		{
			Dictionary<int, ISceneItem> items = CSceneBehaviour.Current.GetSceneItemMap();
			foreach (KeyValuePair<int, ISceneItem> item in items)
			{
				CommonFunc.SetLayer(item.Value.Go, GameLayer.Scene_UI, true, GameLayer.Scene);
			}
		}
		AmusementMgr.ChangeToRoomUI();
	}

	#endregion

	/// <summary>
	/// Only the main player is moved locally. SendMessage then asks that player's GameObject to
	/// sync its new position, and DontRequireReceiver avoids an error if no component handles it.
	/// </summary>
	private void OnPlayerTeleport(TeleportParam param)
	{
		if (param != null)
		{
			PlayerBase player = param.m_Player.GetComponent<PlayerBase>();
			if (player != null && CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
			{
				player.cachedTransform.position = param.m_Trans.position;
				player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Only IDs that also have a guest record are placed. The main player goes to spawn 0; other
	/// players go to their stored position, raised 0.01 on y, and turned by RoleOrient degrees
	/// about the up axis (for example, 90 faces +X). The style is changed only when bNewStyle is
	/// set.
	/// </summary>
	public void PlayerEnterScene(bool bNewStyle)
	{
		List<uint> ids = AmusementData.ListIDs;
		int count = ids.Count;
		for (int i = 0; i < count; i++)
		{
			PlayerBase player = AmusementData.GetAmusementPlayerById(ids[i]);
			Transform tran = player.cachedTransform;
			Vector3 position = Vector3.zero;
			float orient = 0f;
			AmusementPlayer amusementPlayer = AmusementData.GetAmusementGuestById(player.RoleAttr.RoleID);
			if (amusementPlayer != null)
			{
				if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
				{
					tran.position = m_NewPlayerPos[0].position;
					tran.rotation = m_NewPlayerPos[0].rotation;
				}
				else
				{
					position = player.RoleAttr.RolePosition;
					position.y += 0.01f;
					orient = player.RoleAttr.RoleOrient;
					tran.position = position;
					tran.rotation = Quaternion.Euler(Vector3.up * orient);
				}
				if (bNewStyle)
				{
					player.CurrentStyle = PlayerStyleType.Amusement;
				}
			}
		}
	}

	/// <summary>
	/// Places any non-null player at spawn 0, whether or not it is the main player, and always
	/// switches it to the amusement style.
	/// </summary>
	public override void NewPlayerEnter(PlayerBase player)
	{
		if (player != null)
		{
			Transform tran = player.cachedTransform;
			tran.position = m_NewPlayerPos[0].position;
			tran.rotation = m_NewPlayerPos[0].rotation;
			player.CurrentStyle = PlayerStyleType.Amusement;
		}
	}
	#region UnderseaBoat

	/// <summary>
	/// Creates the boat handler if needed, so the dock can be queried before any boat event has
	/// arrived. SetPlayerToOcean, by contrast, does nothing until a handler exists.
	/// </summary>
	public override Transform GetUnderseaBoatDockTrans()
	{
		if (m_UnderseaBoat == null)
		{
			m_UnderseaBoat = gameObject.AddComponent<SceneEvent_UnderseaBoat>();
		}
		return m_UnderseaBoat.GetCurrentDockTran();
	}

	public override void SetPlayerToOcean(Vector3 playerPos)
	{
		if (m_UnderseaBoat != null)
		{
			m_UnderseaBoat.SetOcean(playerPos);
		}
	}

	#endregion

	/// <summary>
	/// Does all the work synchronously and then yields one frame before the coroutine ends.
	/// </summary>
	public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
	{
		PlayerEnterScene(bNewStyle);

		yield return null;
	}

	/// <summary>
	/// The spring camera and the photo camera are toggled opposite to each other. The photo camera
	/// copies the scene camera's pose so the view does not jump. While shown, the photo layers are
	/// removed from the scene camera; for example, a scene mask of 0b1111 and a photo mask of
	/// 0b0100 give 0b1011. Hiding restores the mask saved in Awake.
	/// </summary>
	public void ShowPhotoMode(bool isShow)
	{
		if (m_SpringCameraControl != null)
		{
			m_SpringCameraControl.gameObject.SetActive(!isShow);
		}
		if (m_PhotoModeCamera != null)
		{
			m_PhotoModeCamera.gameObject.SetActive(isShow);
			if (m_SceneCamera != null)
			{
				m_PhotoModeCamera.transform.position = m_SceneCamera.transform.position;
				m_PhotoModeCamera.transform.rotation = m_SceneCamera.transform.rotation;
			}
		}
		if (m_SceneCamera != null)
		{
			if (isShow)
			{
				m_SceneCamera.cullingMask = m_SceneCullingMask & ~m_PhotoModeCullingMask;
			}
			else
			{
				m_SceneCamera.cullingMask = m_SceneCullingMask;
			}
		}
	}
	#endregion
}
