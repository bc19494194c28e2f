/*
 * One lobby row showing a room's id, its state and its players. RefreshItem stores the room brief,
 * hides every player slot, picks the free or the full/started panel, and fills the slots in order,
 * up to the smaller of the player count and the slot count. OnJoin sends an enter-room request for
 * the stored room id.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Data.Tips;


public class DanceGroupFairyLobbyItem : DragpanelItem {

	[SerializeField]
	GameObject m_GoFree;
	[SerializeField]
	GameObject m_GoFull;
	[SerializeField]
	UILabel m_LblRoomIdFree;
	[SerializeField]
	UILabel m_LblRoomIdFull;
	[SerializeField]
	UILabel m_LblFull;
	[SerializeField]
	UILabel m_LblStart;

	[SerializeField]
	GoFairyLobbyPlayer[] m_Players;

	[SerializeField]
	string m_StrFreeSprName;
	[SerializeField]
	string m_StrFullSprName;

	[SerializeField]
	Color m_LblColorFree = Color.white;
	[SerializeField]
	Color m_LblColorFreeVip = Color.white;
	[SerializeField]
	Color m_LblColorFull = Color.white;

	FairyRoomBrief m_CurRoomBrief;

	public void RefreshItem(FairyRoomBrief brief)
	{
		// A room counts as free only when it has not started and is not full. Started and full
		// rooms share the second panel.
		bool isFreeRoom = !(brief.m_HasStart || brief.IsFull);
		uint roomId = brief.m_nRoomId;
		List<FairyRoomPlayerBrief> lstPlayer = brief.m_PlayerList;

		string sprName = null;
		Color c = Color.white;
		int i = 0;
		FairyRoomPlayerBrief player = null;
		GoFairyLobbyPlayer playerShow = null;
		string strLvl = null;

		m_CurRoomBrief = brief;

		// All slots are hidden first so that a reused row does not keep slots left over from a
		// room with more players.
		HideAllPlayers ();

		m_GoFree.SetActive (isFreeRoom);
		m_GoFull.SetActive (!isFreeRoom);

		// The room id goes in the second element of the format array, and the first element is
		// null. The same text fills whichever panel is active.
		string strRoomid = SystemTips.GetTipsContent ("FairyLobby_RoomId", new string[]{null, roomId.ToString()});
		if (isFreeRoom) {
			m_LblRoomIdFree.text = strRoomid;
			sprName = m_StrFreeSprName;
		} else {
			m_LblRoomIdFull.text = strRoomid;
			sprName = m_StrFullSprName;

			m_LblFull.gameObject.SetActive (brief.IsFull);
			// When a room is both full and started, IsFull wins and the full label is shown.
			m_LblStart.gameObject.SetActive (!brief.IsFull);
		}

		// i is declared outside the loop so it ends as the number of slots used. For example, 5
		// players with 4 slots stops at 4 and triggers the warning below.
		for (; i < lstPlayer.Count && i < m_Players.Length; i++) {
			player = lstPlayer [i];
			playerShow = m_Players [i];

			if (player != null) {
				// In full or started rooms every name uses the full colour. In free rooms, players
				// with the VIP flag and a VIP level above 0 get the VIP colour.
				if (!isFreeRoom) {
					c = m_LblColorFull;
				}else if(player.m_IsVip && player.m_nVipLevel>0){
					c = m_LblColorFreeVip;
				}else{
					c = m_LblColorFree;
				}

				strLvl = "Lv." + player.m_nLevel;

				playerShow.Show (player.m_StrRoleName, strLvl, sprName, c);

			} else {
				Debug.LogError ("DanceGroupFairyLobbyItem.RefreshItem.player can not be null");
			}
		}

		if (i < lstPlayer.Count) {
			Debug.LogWarning ("m_RoomPlayerList.Count is more than players can show");
		}
	}

	void HideAllPlayers()
	{
		GoFairyLobbyPlayer playerShow = null;
		for (int i = 0; i < m_Players.Length; i++) {
			playerShow = m_Players [i];
			if (playerShow != null) {
				playerShow.Hide ();
			}
		}
	}

	/// <summary>
	/// If RefreshItem was never called there is no brief, and the click only logs an error.
	/// </summary>
	void OnJoin()
	{
		if (m_CurRoomBrief != null) {
			DanceGroupFairyData.SendEnterRoom (m_CurRoomBrief.m_nRoomId);
		} else {
			Debug.LogError ("DanceGroupFairyLobbyItem.OnJoin m_CurRoomBrief can not be null");
		}
	}

	[System.Serializable]
	class GoFairyLobbyPlayer
	{
		[SerializeField]
		GameObject m_GoRoot;
		[SerializeField]
		UILabel m_LblName;
		[SerializeField]
		UILabel m_LblLv;
		[SerializeField]
		UISprite m_SprBg;

		public void Show(string strName,string strLvl,string strSprName,Color c){
			m_GoRoot.SetActive (true);
			m_LblName.text = strName;
			m_LblLv.text = strLvl;

			m_LblName.color = c;
			m_LblLv.color = c;

			// An empty sprite name leaves the previous background sprite in place.
			if (!string.IsNullOrEmpty (strSprName)) {
				m_SprBg.spriteName = strSprName;
			} else {
				Debug.LogError ("GoFairyLobbyPlayer,Show strSprName can not be null or empty");
			}
		}

		public void Hide()
		{
			m_GoRoot.SetActive (false);
		}
	}
}
