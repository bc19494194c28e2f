/*
 * Handles server messages for wedding rooms and for player movement, drives the entry into the
 * game world after a role is created, and sends a few friend, dance group and info-card requests.
 * The message handlers cast the incoming GameMsgBase to one concrete S2C type and pass its fields
 * to MyWeddingRoomData, AmusementData, DanceGroupCeremonyData or SceneSwitchMgr. _SyncExtraData
 * stores the playerInfo buffer in m_NetReadBuffer, and _EnterTheWorld later hands that buffer to
 * the main player's title system, so _SyncExtraData must run first. _EnterTheWorld runs each
 * nested loading step by calling MoveNext itself and yielding one frame per step. It goes through
 * resource loading, waits for server data, creates physics, passes user info to the platform, and
 * ends with ChangeScene, which picks the novice teaching stage, the teacher guide or the world
 * scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Third;

public partial class MainLogic : NetMonoBehaviour
{
	#region 婚礼相关
	void StartWedding(PrideLor.Client.Network.GameMsgBase msg)
	{
		// If the message is of another type, the as-cast gives null and the handler does nothing;
		// each wedding handler in this region uses the same guard.
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_NotifyWeddingStart;
		if (gameMsg != null) 
		{
			// Only the groom or bride records the marriage with the message's date; guests skip
			// this and only take the scene switch below.
			if(CommonLogicData.IsMainPlayer(gameMsg.m_GroomId) || CommonLogicData.IsMainPlayer(gameMsg.m_Brideid))
			{
				CoupleData.BeMarried(gameMsg.m_WeddingDate);
			}
			
			MyWeddingRoomData.m_WeddingTimeRemain = 0;
			MyWeddingRoomData.m_nBlessValue = gameMsg.m_BlessValue;
			// The in-room scene is built from the wedding type already held in MyWeddingRoomData,
			// not from this message, so that type must have been set beforehand.
			SceneSwitchMgr.TrySwitch(new WeddingInRoomSceneSwitch(MyWeddingRoomData.m_WeddingType));
		}
	}
	
	void EnterWeddingRoom(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_EnterWeddingRoomSuc;
		if (gameMsg != null) 
		{
			FriendFollowQuitCheck();
			// The friend-follow quit check runs first, then the switch to the outside-room wedding
			// scene, built from the room info in the message.
			SceneSwitchMgr.TrySwitch(new WeddingOutRoomSceneSwitch(gameMsg.m_RoomInfo));
		}
	}
	
	void QuitWeddingRoom(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingRoomSuc;
		if (gameMsg != null) 
		{
			// Leaving uses the QuitRoom coroutine of MyWeddingRoomData as the switch routine, with
			// the hall id from the message as its argument.
			SceneSwitchMgr.TrySwitch(new CallbackReturn<IEnumerator, object>(MyWeddingRoomData.QuitRoom),gameMsg.m_HallId );
		}
	}
	
	void EnterWeddingPlayer(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_EnterWeddingPlayer;
		if (gameMsg != null) 
		{
			// Adding a player is a coroutine, so it runs on the shared MainCoroutine behaviour; it
			// stops if that host object is disabled or destroyed.
			MainCoroutine.mainCoroutine.StartCoroutine(MyWeddingRoomData.EnterPlayer(gameMsg.m_PlayerInfo));
		}
	}
	
	void QuitWeddingPlayer(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingPlayer;
		if (gameMsg != null) 
		{
			// A voluntary quit and a successful kick both remove the player through QuitPlayer,
			// keyed by role id.
			MyWeddingRoomData.QuitPlayer(gameMsg.m_QuitPlayerId);
		}
	}
	
	void KickWeddingPlayerSuc(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_KickWeddingPlayerSuc;
		if (gameMsg != null) 
		{
			MyWeddingRoomData.QuitPlayer(gameMsg.m_RoleId);
		}
	}
	
	void ChangeWeddingRoomPwd(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_ChangeWeddingRoomPwdSuc;
		if (gameMsg != null) 
		{
			MyWeddingRoomData.ChangeWeddingRoomPwd(gameMsg.m_NewPwd);
		}
	}
	
	void SetWeddingPlayerType(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_SetWeddingPlayerTypeSuc;
		if (gameMsg != null) 
		{
			// The success reply to our own request and the notification of another player's change
			// both go through the same setter.
			MyWeddingRoomData.SetWeddingPlayerType(gameMsg.m_RoleId, gameMsg.m_PlayerType);
		}
	}
	
	void ChangeWeddingPlayerType(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_NotifyChangeWeddingPlayerType;
		if (gameMsg != null) 
		{
			MyWeddingRoomData.SetWeddingPlayerType(gameMsg.m_RoleId, gameMsg.m_PlayerType);
		}
	}
	
	/// <summary>
	/// 婚礼房间状态改变通知，(现在主要用于房间失效)
	/// </summary>
	void WeddingRoomStateChange(PrideLor.Client.Network.GameMsgBase msg)
	{
		var gameMsg = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_WeddingRoomStateChanged;
		if (gameMsg != null) 
		{
			// Only the invalid state is acted on; a state change that leaves the room valid is
			// ignored here.
			if(!gameMsg.m_IsValid)
			{
				MyWeddingRoomData.WeddingRoomNotValid();
			}
		}
	}
	#endregion

	private void OnPlayerMoveResult(PrideLor.Client.Network.GameMsgBase baseMsg)
	{
		var readMsg = baseMsg as PrideLor.Client.Network.Player.GameMsg_S2C_PlayerMoveTo;
		if (readMsg != null)
		{
			// The raw scene id is cast to SceneMove; an id that matches none of the branches
			// leaves palyer null, so the message has no effect.
			SceneMove sceneType = (SceneMove)readMsg.m_nSceneID;
			PlayerBase palyer = null;
			if (sceneType == SceneMove.WeddingHall)
			{
				// In the wedding hall the stored role position is updated only when the player is
				// known to the room.
				palyer = MyWeddingRoomData.GetWeddingPlayerById(readMsg.m_nRoleID);
				if (palyer != null)
				{
					palyer.RoleAttr.RolePosition = new Vector3(readMsg.m_fPosX, readMsg.m_fPosY, readMsg.m_fPosZ);
				}
			}
			else if (sceneType == SceneMove.Amusement || sceneType == SceneMove.CatWalkBackStage)
			{
				// For amusement and catwalk backstage, AmusementData applies the move itself and
				// returns the player whose motor is updated below.
				palyer = AmusementData.OnPlayerMoveResult(readMsg);
			}
            else if (sceneType == SceneMove.CeremonyOut)
			{
				// The ceremony guest record must exist before the player object is looked up; with
				// no guest record, the move is skipped.
				CeremonyPlayerShowInfo info = DanceGroupCeremonyData.GetCeremonyGuestById(readMsg.m_nRoleID);
				if (info != null)
				{
					palyer = DanceGroupCeremonyData.GetCeremonyPlayerById(readMsg.m_nRoleID);
					if(palyer != null)
					{
						palyer.RoleAttr.RolePosition = new Vector3(readMsg.m_fPosX, readMsg.m_fPosY, readMsg.m_fPosZ);
					}
				}
			}
			
			if (palyer != null && palyer.MovementMotor != null)
			{
				// A direction of zero on both axes means the player stopped, so the transform
				// snaps to the server position. A moving player keeps its local transform.
				// Example: direction (0, 0) at (3, 0, 5) puts the player at (3, 0, 5); direction
				// (1, 0) leaves the position alone and sets movement to (1, 0, 0).
				if (readMsg.m_fDirectionX == 0.0f && readMsg.m_fDirectionZ == 0.0f)
				{
					palyer.cachedTransform.position = new Vector3(readMsg.m_fPosX, readMsg.m_fPosY, readMsg.m_fPosZ);
				}
				// Y is always zero, so the motor only gets a horizontal direction.
				palyer.MovementMotor.movementDirection = new Vector3(readMsg.m_fDirectionX, 0.0f, readMsg.m_fDirectionZ);
			}
		}
	}
	
	private void OnPlayerMoveTypeResult(PrideLor.Client.Network.GameMsgBase baseMsg)
	{
		var readMsg = baseMsg as PrideLor.Client.Network.Player.GameMsg_S2C_PlayerMoveType;
		if (readMsg != null)
		{
			SceneMove sceneType = (SceneMove)readMsg.m_nSceneID;
			PlayerBase palyer = null;
			if (sceneType == SceneMove.WeddingHall)
			{
				palyer = MyWeddingRoomData.GetWeddingPlayerById(readMsg.m_nRoleID);
			}
			else if (sceneType == SceneMove.Amusement)
			{
				AmusementPlayer info = AmusementData.GetAmusementGuestById(readMsg.m_nRoleID);
				// An amusement player's move type changes only while idle, with item index 0 and
				// pose animation 0; otherwise palyer stays null and the warning below is logged.
				if (info != null && info.m_ItemIndex == 0 && info.m_PoseAniID == 0)
				{
					palyer = AmusementData.GetAmusementPlayerById(readMsg.m_nRoleID);
				}
			}
			else if (sceneType == SceneMove.WaitingRoom)
			{
				palyer = RoomData.GetRoomPlayerByID(readMsg.m_nRoleID);
			}
            else if (sceneType == SceneMove.CeremonyOut)
			{
				palyer = DanceGroupCeremonyData.GetCeremonyPlayerById(readMsg.m_nRoleID);
			}
			else if (sceneType == SceneMove.BigMama)
			{
				// For this scene the main player is used, whatever role id the message carries.
				palyer = CommonLogicData.MainPlayer;
			}
			
			if (palyer != null && palyer.RoleStyle != null)
			{
				// The numeric move type is cast to PlayerMoveType, and the move animation is
				// refreshed to match it.
				palyer.PlayerMoveType = (PlayerMoveType)readMsg.m_nMoveType;
				palyer.RoleStyle.ChangeMoveAnimation();
			}
			else if(sceneType != SceneMove.CeremonyOut)
			{
				Debug.LogWarning("Update move type failed.Player can not be null.");
			}
		}
	}

	private void _SyncExtraData(GameMsg_S2C_CreateRoleSuc msgCreateRole)
	{
		// Each subsystem reads its own named buffer from the create-role message.
		CMusicInfoManager.MusicDataMgr.LoadBoard(msgCreateRole.GetPacketBuffer("MusicBoard"));
		MediaPlayerData.SerializeMedia(msgCreateRole.GetPacketBuffer("BGM"));
		SystemManager.SysMgr.LoadSystemSetInfo(msgCreateRole.GetPacketBuffer("SystemSetting"));
		CMallCommendData.SerializeData(msgCreateRole.GetPacketBuffer("MallDataMgr"));
		CoupleData.SerializeCoupleData(msgCreateRole.GetPacketBuffer("Couple"));
		VIPData.Instance.LoadVIPData(msgCreateRole.GetPacketBuffer("VIP"));
		FestivalData.SerializeFesticalData(msgCreateRole.GetPacketBuffer("AllActivitiesConfig"));
		MsgBoxData.SerializeMsgBoxData(msgCreateRole.GetPacketBuffer("Notification"));

		// The playerInfo buffer is kept in a field because _EnterTheWorld later reads the player's
		// titles from it; pose data reads it here first.
		m_NetReadBuffer =  msgCreateRole.GetPacketBuffer("playerInfo");
		PoseData.SerializePoseData(m_NetReadBuffer);
		ClothAttributeData.SerializeData(msgCreateRole.GetPacketBuffer("DanceGroup"));
		ObjectPositionData.InitObjectPosition();
	}
	
	private IEnumerator _EnterTheWorld(GameMsg_S2C_CreateRoleSuc msg)
	{
		float logTime2 = Time.realtimeSinceStartup;
		Debug.Log("CreateRoleSuc step 2: start enter the world.");

		
		LoadingMgr.ShowLoading(false);
		// The create-role flag is read once and cleared, so a later entry skips the create-role
		// analytics event and platform call unless the flag is set again.
		bool unCreateRole = UnCreateRoleFlag;
		UnCreateRoleFlag = false;
		
		// If this gives null, the loading steps and data waits still run, but physics, platform
		// info, scene change and login are skipped, and the else branch logs instead.
		PlayerBase gtNewPlayer = PlayerManager.CreateMainPlayerLogic(msg);
		if (gtNewPlayer != null)
		{
			gtNewPlayer.RoleTitleSystem.SerializeTitle(m_NetReadBuffer);
			// The field is cleared once the titles are read from it.
			m_NetReadBuffer = null;
		}

		// Dispatch umeng event.
		if (gtNewPlayer != null && gtNewPlayer.RoleAttr != null)
		{
			// Analytics errors are caught and logged as warnings, so they cannot stop the world
			// entry.
			try
	   		{
				if (unCreateRole)
				{
					string eventName = "ddl_" + (int)PCommonLogic.PlatformID + "_createrolesuc";
					GlobalFunc.SendUmengEventName(eventName);
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("analysis data error,"+ e);
			}
		}

		// Nested steps are driven by MoveNext, yielding null once per step. Any value a step
		// yields, such as a wait instruction, is not passed on, so each step lasts exactly one
		// frame.
		IEnumerator itor = SwitchingControl.ShowSwitching(true, 110);
		while (itor.MoveNext())
		{
			yield return null;
		}

		float logTime3 = Time.realtimeSinceStartup;
		Debug.Log("CreateRoleSuc step 3: end create logic main player. Time scale=" + (logTime3 - logTime2));

		itor = ClientResourcesMgr.LoadClientResource();
		while (itor.MoveNext())
		{
			yield return null;
		}
		AnimationLoader.ClearRoomSceneAnimation();
		AnimationLoader.ClearStageSceneAnimation();

		float logTime4 = Time.realtimeSinceStartup;
		Debug.Log("CreateRoleSuc step 4: end load client resource. Time scale=" + (logTime4 - logTime3));
		
		// Checks every frame until the black list, mall, own dance group and item data have all
		// arrived; if any of them never arrives, the entry never moves past this point.
		while (!hasRecBlackData || !hasRecMallData || !hasRecMyDanceGroupData || !RoleData.m_HasRecPlayerItemData)
		{
			yield return null;
		}

		if (gtNewPlayer != null && gtNewPlayer.RoleAttr != null && gtNewPlayer.RoleItem != null)
		{
			float logTime5 = Time.realtimeSinceStartup;
			Debug.Log("CreateRoleSuc step 5: end wait black data, mall data, my dance group data and player item data. Time scale=" + (logTime5- logTime4));

			// Items are read from the buffer RoleData stored, which is why the item-data flag is
			// part of the wait above.
			gtNewPlayer.RoleItem.SerializeItem(RoleData.m_ItemNetBuffer); 
			
			float logTime6 = Time.realtimeSinceStartup;
			Debug.Log("CreateRoleSuc step 6: end serialize player item. Time scale=" + (logTime6 - logTime5));
			
			itor = (gtNewPlayer.CreateMainPlayerPhysics(PlayerStyleType.World));
			while (itor.MoveNext())
			{
				yield return null;
			}
			
			float logTime7 = Time.realtimeSinceStartup;
			Debug.Log("CreateRoleSuc step 7: end create physics main player. Time scale=" + (logTime7 - logTime6));
			
			// Money, group and VIP level go to the platform as empty strings; only payment, server
			// name, role id, name and level carry values.
			string money = string.Empty;
			string _group = string.Empty;
			string vipLevel = string.Empty;
			string tempServerName = string.Empty;
			string tempRoleID = string.Empty;
			string tempRoleName = string.Empty;
			string tempRoleLevel= string.Empty;
			tempServerName = ThirdData.m_ServerName;
			tempRoleID = gtNewPlayer.RoleAttr.RoleID.ToString();
			tempRoleName = gtNewPlayer.RoleAttr.RoleName;
			tempRoleLevel = gtNewPlayer.RoleAttr.Level.ToString();
			
			// A platform error is logged and the entry goes on to the scene change.
			try{
				PUserLogic.SetPlatformUserInfo(
					msg.m_strPayment,
					tempServerName,
					tempRoleID,
					tempRoleName,
					tempRoleLevel,
					money,
					_group,
					vipLevel);
				if (unCreateRole)
				{
					// The platform createRoleSuccess call is made only for a newly created role,
					// with the role name as its single argument.
					PCommonLogic.CallPlatformMethod("createRoleSuccess", new string[]{tempRoleName});
				}
			}
			catch(Exception e){
				Debug.LogError("Enter world platform SetPlatformUserInfo error, " + e);
			}

			float logTime8 = Time.realtimeSinceStartup;
			Debug.Log("CreateRoleSuc step 8: end set platform payment string. Time scale=" + (logTime8- logTime7));

			

			itor = ChangeScene(gtNewPlayer);
			while (itor.MoveNext()) {
				yield return null;
			}
			
			float logTime9 = Time.realtimeSinceStartup;
			Debug.Log("CreateRoleSuc step 9: end change scene." + (logTime9 - logTime8));
			
			// Voice login and login completion run only after the first scene is in place.
			PSpeechLogic.VoiceLogin(gtNewPlayer.RoleAttr.RoleID.ToString());
			PLoginLogic.DidLogin(gtNewPlayer.RoleAttr.RoleID);
		}
		else
		{
			Debug.Log("MainLogic _EnterTheWorld, NewPlayer can not be null.");
		}

		// The switching screen is hidden on both paths, including when the player is null.
		SwitchingControl.HideSwitching();

		float logTime10 = Time.realtimeSinceStartup;
		Debug.Log("CreateRoleSuc step 10: end enter the world. Time scale=" + (logTime10- logTime2));
	}
	
	IEnumerator RoomToMatch(byte[] stageInfo)
	{
        // The room is flagged as in a match and out of equipment before a half-second delay.
        RoomData.HasInMatch = true;
		RoomData.HasInEquip = false;
		yield return new WaitForSeconds(0.5f);

		// Downloads and music are stopped before the loading stage is shown.
		WWWDownLoader.StopAll();
		IEnumerator itor = null;
				
		MediaPlayerMgr.StopMusic();
		
		itor = LoadingStageMgr.Instance.ShowLoadingStage();
		while (itor.MoveNext())
		{
			yield return null;
		}
		
		// Waits for room creation to finish, then tears down the room's chat bubbles, curtain and
		// all UI.
		while (RoomData.IsCreatingRoom)
		{
			yield return null;
		}
		
		RoomData.HidePlayerChatBubble();
		RoomData.ReleaseCurtain();


		itor = UIMgr.DestoryAllUIAsync();
		while (itor.MoveNext())
		{
			yield return null;
		}

		// The scene-preparation progress message is raised before the match loads from the stage
		// info, and the loading stage UI is removed once loading is done.
		LoadingMgr.RequestProgressMsg(ProgressMsg.PrepareScene);
		itor = UIMgr.LoadMatch(stageInfo);
		while (itor.MoveNext())
		{
			yield return null;
		}

        LoadingStageMgr.Instance.OnDestroyUI();
	}

	IEnumerator PrepareRoomToMatch()
	{

		IEnumerator itor = UIMgr.DownLoadMatch();

		while (itor.MoveNext())
		{
			yield return null;
		}
      
	}

	IEnumerator ChangeScene(PlayerBase gtMainPlayer)
	{
		if (gtMainPlayer != null)
		{
			// Scene choice: unfinished ProcGuide goes to the world. Once it is finished, dance
			// animation not done with teaching done goes to the world, and both not done goes to
			// novice teaching. Dance animation done with teaching not done goes to the teacher
			// classroom guide, and both done go to the world.
			ProcGuide currentProcGuide = gtMainPlayer.RoleAttr.CompleteProcGuide;
			IEnumerator itor = null;
			if (currentProcGuide != ProcGuide.FINISH)
			{
				itor = EnterToWorld();
			}
			else
			{
				bool bCompleteTeachGuide = gtMainPlayer.RoleAttr.CompleteTeachGuide;
				bool bCompleteDanceAni = gtMainPlayer.RoleAttr.CompleteDanceAni;
				if (!bCompleteDanceAni)
				{
					if (bCompleteTeachGuide)
					{
						itor = EnterToWorld();
					}
					else
					{
						itor = SwitchToWelcome();
					}
				}
				else if (!bCompleteTeachGuide)
				{
					itor = SwitchToGuide(SongMode.TeacherClassRoom, false);
				}
				else
				{
					itor = EnterToWorld();
				}
			}
			// Every branch above assigns itor, so it is not null here.
			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		else
		{
			Debug.LogError("Change scene error, MainPlayer can not be null.");
		}
	}

	IEnumerator SwitchToWelcome()
	{
		IEnumerator itor = SceneLoader.LoadStageScene("novice_teaching");
		while (itor.MoveNext())
		{
			yield return null;
		}
		
		NoviceTeachScene noviceTeachScene = null;
		if (CSceneBehaviour.Current != null)
		{
			// The novice scene component is added only when a current scene exists; without one,
			// its enter step is skipped, but the novice UI is still shown.
			noviceTeachScene = CSceneBehaviour.Current.gameObject.AddComponent<NoviceTeachScene>();
		}
		
		if (noviceTeachScene != null)
		{
			itor = noviceTeachScene.PlayerEnterScene();
			while (itor.MoveNext())
			{
				yield return null;
			}
		}

		itor = UIMgr.ShowUIAsync(UIFlag.ui_noviceteaching);
		while (itor.MoveNext())
		{
			yield return null;
		}
	}
	
	IEnumerator EnterToWorld()
	{
		IEnumerator itor = SceneLoader.LoadStageScene("world_modify");
		while (itor.MoveNext())
		{
			yield return null;
		}
		
		if (CSceneBehaviour.Current != null)
		{
			// The world component is registered as the current scene before PlayerEnterScene is
			// sent; with RequireReceiver, Unity logs an error if no component handles that
			// message.
			WorldScene worldScene = CSceneBehaviour.Current.gameObject.AddComponent<WorldScene>();
			CSceneBehaviour.Current.CurScene = worldScene;
			worldScene.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);
		}

        // With a pending visitor reward error, only an OK tip box is shown, with ShowUIWorld as
        // its callback; otherwise ui_world is made the main UI and shown here.
        if (VisitorRewardData.NeedShowReward && VisitorRewardData.ResultType != VisitorRewardData.VisitorResultType.E_NO_RESULT)
        {
            // The tip key ends with the name of the result type's enum value.
            string tempStr = SystemTips.GetTipsContent("VistiorTips_RewardError_" + VisitorRewardData.ResultType);
            TipsBoxMgr.ShowOKTipsBox(tempStr, ShowUIWorld);
        }
        else
        {

            UIMgr.SetMainUI(UIFlag.ui_world);
            itor = UIMgr.ShowUIAsync(UIFlag.ui_world);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
	}

    /// <summary>
    /// 直接进入Guide
    /// </summary>
    public static IEnumerator SwitchToGuide(SongMode mode, bool showFlag)
    {
        // This overload puts any visitor reward error tip into BackToWorldData and passes it on as
        // exData.
        BackToWorldData dataBTW = new BackToWorldData();
        if (VisitorRewardData.NeedShowReward
            && VisitorRewardData.ResultType != VisitorRewardData.VisitorResultType.E_NO_RESULT)
        {
            string tempStr = SystemTips.GetTipsContent("VistiorTips_RewardError_" + VisitorRewardData.ResultType.ToString());
            dataBTW.m_strTips = tempStr;
        }

        IEnumerator itor = SwitchToGuide(mode, showFlag, dataBTW);
        while (itor.MoveNext())
        {
            yield return null;
        }
	}



    /// <summary>
    /// 直接进入Guide
    /// </summary>
    public static IEnumerator SwitchToGuide(SongMode mode, bool showFlag, object exData)
	{
		ModeGuideBase modeGuide = ModeGuideFactory.Create(mode);
		// If the factory gives null for the mode, the coroutine ends without doing anything.
		if (modeGuide != null)
		{
			if (modeGuide.NeedLoadGuideMusic())
			{
				MediaPlayerMgr.StopMusic();
			}
			
			IEnumerator itor = null;
			// With showFlag set, all UI is destroyed and the switching screen shown before
			// loading, and that screen is hidden again at the end.
			if (showFlag)
			{
				itor = UIMgr.DestoryAllUIAsync();
				while (itor.MoveNext())
				{
					yield return null;
				}
				
				itor = SwitchingControl.ShowSwitching(true, 100);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
			
			if (modeGuide.NeedLoadNPCGuide())
			{
				if (CommonLogicData.NpcPlayer != null)
				{
					// The old NPC is cleared from CommonLogicData before it is destroyed, then
					// replaced with a new girl NPC whose name comes from tips and whose skin
					// colour is 1, created with eye physics.
					PlayerBase tempPlayer = CommonLogicData.NpcPlayer;
					CommonLogicData.NpcPlayer = null;
					itor = tempPlayer.DestroyPlayer();
					while (itor.MoveNext())
					{
						yield return null;
					}
				}
				
				PrideLor.Client.Common.BriefAttr attr = new PrideLor.Client.Common.BriefAttr();
				attr.m_strRoleName = SystemTips.GetTipsContent("Guide_NpcName");
				attr.m_bIsBoy = false;
				attr.m_nSkinColor = 1;
				CommonLogicData.NpcPlayer = PlayerManager.CreateLogic(attr, true);
				itor = CommonLogicData.NpcPlayer.CreatePhysics(true, PhysicsType.Eyes);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}
			
			itor = UIMgr.LoadGuide(modeGuide, exData);
			while (itor.MoveNext())
			{
				yield return null;
			}
			
			if (showFlag)
			{
				SwitchingControl.HideSwitching();
			}

		}
	}
	#region 发送部分网络消息
	
	/// <summary>
	/// 请求添加舞团
	/// </summary>
	public static void RequestAddToDanceGroup(uint inviteeRoleId)
	{
		GameMsg_C2S_InviteDanceGroupMember gameMsg = new GameMsg_C2S_InviteDanceGroupMember();
		gameMsg.m_nInviteeRoleID = inviteeRoleId;
		NetworkMgr.SendMsg(gameMsg);
	}
	
	/// <summary>
	/// 请求添加好友
	/// </summary>
	public static void RequestAddFriend(FriendInfo info)
	{
		RequestAddFriend(info, false);
	}
	
	/// <summary>
	/// 请求添加好友
	/// </summary>
	public static void RequestAddFriend(FriendInfo info, bool m_bInsertMsgBox)
	{
		// A black-listed player with relation type 0, a one-way block, still gets the apply UI;
		// any other relation type sends AddBlackFriend instead of opening it.
		if(FriendData.IsInBlackList(info.m_nRoleID))
		{
			FriendInfo blackFriendInfo = FriendData.GetBlackFriend(info.m_nRoleID);
			if(blackFriendInfo.m_bRelationType == 0)
			{
				//单向黑名单
				FriendUIApplyData data = new FriendUIApplyData();
				data.m_nRoleId = info.m_nRoleID;
				data.m_strRoleName = info.m_strRoleName;
				data.m_bSex = info.m_nSex;
				data.m_bIsVIP = info.m_bIsVIP;
				data.m_nVIPLevel = info.m_nVIPLevel;
				data.m_bInsertMsgBox = m_bInsertMsgBox;
				UIMgr.ShowUISync(UIFlag.ui_friend_apply, data);
			}
			else
			{
				GameMsg_C2S_AddBlackFriend msg = new GameMsg_C2S_AddBlackFriend();
				msg.m_nRoleID = info.m_nRoleID;
				NetworkMgr.SendMsg(msg);
			}
		}
		else if(FriendData.IsInFriendList(info.m_nRoleID))
		{
			// A player already in the friend list gets a tip only, and no request is sent.
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_ExitFriend"));
		}
		else
		{
			FriendUIApplyData data = new FriendUIApplyData();
			data.m_nRoleId = info.m_nRoleID;
			data.m_strRoleName = info.m_strRoleName;
			data.m_bSex = info.m_nSex;
			data.m_bIsVIP = info.m_bIsVIP;
			data.m_nVIPLevel = info.m_nVIPLevel;
			data.m_bInsertMsgBox = m_bInsertMsgBox;
			UIMgr.ShowUISync(UIFlag.ui_friend_apply, data);
		}
	}
	
	/// <summary>
	/// 请求屏避好友
	/// </summary>
	public static void RequestForbidFriend(FriendInfo info)
	{
		// A moment friend gets StarShow-specific confirm text; on both paths the box passes the
		// FriendInfo to ForbidFriendCallback.
		if(StarShowData.IsMomentFriend(info.m_nRoleID))
		{
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("StarShow_ForbidFriend", new string[]{string.Empty,FriendData.GetFriendDisplayName(info)}),ForbidFriendCallback,info, null, null);
		}
		else
		{
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Fri_ForbidFriend", new string[]{string.Empty,FriendData.GetFriendDisplayName(info)}),ForbidFriendCallback,info, null, null);
	    }
	}
	
	private static void ForbidFriendCallback(object obj)
	{
		// The object is cast back directly, so the callback must be given a FriendInfo.
		FriendInfo info = (FriendInfo)obj;
		GameMsg_C2S_AddBlackList msg = new GameMsg_C2S_AddBlackList();
		msg.m_nRoleId = info.m_nRoleID;
		NetworkMgr.SendMsg(msg);	
	}
	
	/// <summary>
	/// 请求查看信息卡
	/// </summary>
	public static void RequestViewInfocard(uint roleId)
	{
		GameMsg_C2S_AskPlayerInfo gameMsg= new GameMsg_C2S_AskPlayerInfo();
		gameMsg.m_nRoleID = roleId;
		NetworkMgr.SendMsg(gameMsg);
		// After sending, the client waits for the GetRoleInfo reply.
		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetRoleInfo);
	}
	#endregion
}
