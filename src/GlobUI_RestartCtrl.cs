/*
 * Draws a Restart button with the immediate-mode GUI. When pressed, it either returns to the lobby
 * or rebuilds the room scene and asks the server to start again. A dancer first sends EndRoom. If
 * the room has already been quit, the room is destroyed and the lobby is loaded instead. Otherwise
 * QuitMarkAward is sent, and a coroutine on MainCoroutine reloads animations, scene and room UI
 * before sending StartRoom.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.Room;

public class GlobUI_RestartCtrl : MonoBehaviour {


	void OnGUI() {
		// Uses a fixed screen rect at x 550, y 40, 60 pixels square.
		if (GUI.Button(new Rect(550,40,60,60),"Restart")) {
			RestartClickEvent();
		}
	}

	private void RestartClickEvent () {
		bool isDancer = false;
		if (RoomData.Me != null && RoomData.Me.RoleType == RoleRoomType.Dancer) {
			isDancer = true;
		}
		
		if (isDancer) {
			GameMsg_C2S_EndRoom msg = new GameMsg_C2S_EndRoom();
			msg.m_nRoomType = (byte)RoomData.RoomType;
			NetworkMgr.SendMsg(msg);
		}
		
		if (RoomData.HasQuit) {
			BackToWorldData backData = new BackToWorldData();
			backData.m_strTips = RoomData.QuitTips();
			RoomData.DestroyRoom();
			SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_lobby, backData));
			return;
		}
		else {
			GameMsg_C2S_QuitMarkAward msg = new GameMsg_C2S_QuitMarkAward();
			msg.m_nRoomType = (byte)RoomData.RoomType;
			NetworkMgr.SendMsg(msg);
		}
		
		MainCoroutine.mainCoroutine.StartCoroutine(SwitchToRoomAndRestart());
	}
	private IEnumerator SwitchToRoomAndRestart () {
		RoomData.ResetRoom();
		RoomData.IsCreatingRoom = true;
		
		// Each loader is stepped by hand, one MoveNext per frame. Anything the inner iterator
		// yields is discarded, so each step waits exactly one frame between moves.
		IEnumerator itor = SwitchingControl.ShowSwitching(true, 100);
		while (itor.MoveNext()) {
			yield return null;
		}
		
		itor = UIMgr.DestoryAllUIAsync();
		while (itor.MoveNext()) {
			yield return null;
		}
		
		AnimationLoader.ClearStageSceneAnimation();
		itor = AnimationLoader.LoadRoomSceneAnimation();
		while (itor.MoveNext()) {
			yield return null;
		}
		
		itor = SceneLoader.LoadStageScene(RoomData.RoomSceneName());
		while (itor.MoveNext()) {
			yield return null;
		}
		
		if (CSceneBehaviour.Current != null) {
			CSceneBehaviour.Current.CurScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
		}
		
		itor = UIMgr.PrepareUIAsync(UIFlag.ui_room);
		while (itor.MoveNext()) {
			yield return null;
		}
		
		if (CSceneBehaviour.Current != null) {
			// RequireReceiver makes Unity log an error if no component handles PlayerEnterScene.
			CSceneBehaviour.Current.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);
		}
		
		RoomData.IsCreatingRoom = false;
		// While a match is in progress, the room UI is prepared but not switched to.
		if (!RoomData.HasInMatch) {
			itor = UIMgr.SwitchUIAsync(UIFlag.ui_room, null);
			while (itor.MoveNext()) {
				yield return null;
			}
		}
		
		SwitchingControl.HideSwitching();
		StartGame();
	}
	private void StartGame () {
		GameMsg_C2S_StartRoom msg = new GameMsg_C2S_StartRoom();
		msg.m_nRoomType = (byte)RoomData.RoomType;
		NetworkMgr.SendMsg(msg);
	}
}
