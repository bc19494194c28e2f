/*
 * Invite panel that builds a list of candidates, records which ones the user checks, and on
 * confirm asks the control to invite them. Room mode lists online friends on the main player's
 * current line who are not already guests, with level and state shown and a checkbox multi-count
 * of 3. The two device modes list other players from AmusementData (all, or only those of the
 * other sex) as built FriendInfo records with level and state hidden and a multi-count of 1. Picks
 * arrive through ChooseInvite and UnChooseInvite from the list, and the mode set at init decides
 * which control request is sent.
 */
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Data.Tips;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Friend;

public class AmusementUI_Invite : MonoBehaviour
{
	/// <summary>
	/// Decides which request OnClickConfimInvite sends; None, the value before any init, sends
	/// nothing but the panel still closes.
	/// </summary>
	private enum InviteType : byte
	{
		None = 0,
		Room,
		Device,
	}

	[SerializeField]
	private AmusementUI_Control m_Control;
	[SerializeField]
	private AmusementUI_InviteList m_InviteList;
	[SerializeField]
	private UILabel m_Level;
	[SerializeField]
	private UILabel m_State;
	
	private InviteType m_InviteType;
	private List<uint> m_RoleIDList = new List<uint>();
	
	public void InitRoomInviteList()
	{
		m_InviteType = InviteType.Room;
		
		m_State.gameObject.SetActive(true);
		m_Level.gameObject.SetActive(true);
		
		// Each init clears earlier picks so they don't carry into a new list.
		m_RoleIDList.Clear();
		
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null)
		{
			List<FriendInfo> inviteList = new List<FriendInfo>();
					
			List<FriendInfo> friendList = FriendData.m_FriendList;
			for(int i = 0, count = friendList.Count; i < count; ++i)
			{
				FriendInfo item = friendList[i];
				if(item != null)
				{
					//好友是否已经邀请过
					if(AmusementData.GetAmusementGuestById(item.m_nRoleID) == null)
					{
						// Only friends online on the same line as the main player are offered.
						if(item.IsOnLine && item.Line == player.RoleAttr.CurLineID)
						{
							inviteList.Add(item);
						}
					}
				}
				else
				{
					Debug.LogError("AmusementUI_Invite InitRoomInviteList failed.FriendInfo can not be null.");
				}
			}
			
			// 3 is the checkbox multi-count, and true shows level and state.
			m_InviteList.SetInviteList(inviteList, 3, true);
		}
		else
		{
			Debug.LogError("AmusementUI_Invite InitRoomInviteList, PlayerBase can not be null.");
		}
	}
	
	public void InitDeviceInviteAllList()
	{
		m_InviteType = InviteType.Device;
		
		m_State.gameObject.SetActive(false);
		m_Level.gameObject.SetActive(false);
		
		m_RoleIDList.Clear();
		
		List<FriendInfo> inviteList = new List<FriendInfo>();
		
		List<uint> listIDs = AmusementData.ListIDs;
		for(int i = 0, listCount = listIDs.Count; i < listCount; ++i)
		{
			PlayerBase item = AmusementData.GetAmusementPlayerById(listIDs[i]);
			if(item != null)
			{
				// The main player is never offered as a candidate.
				if(!CommonLogicData.IsMainPlayer(item.RoleAttr.RoleID))
				{
					FriendInfo info = new FriendInfo();
					info.m_nRoleID = item.RoleAttr.RoleID;
					info.m_strRoleName = item.RoleAttr.RoleName;
					info.m_nLev = item.RoleAttr.Level;
					// Sex is encoded as 1 for boys and 2 otherwise, which the item compares
					// against Sex_Type.Male.
					info.m_nSex = item.RoleAttr.IsBoy ? (byte)1 : (byte)2;
					info.m_bIsVIP = item.RoleAttr.IsVIP;
					info.m_nVIPLevel = item.RoleAttr.VIPLevel;
					inviteList.Add(info);
				}
			}
			else
			{
				Debug.LogError("AmusementUI_Invite InitDeviceInviteAllList failed.NewPlayer can not be null.");
			}
		}
		
		m_InviteList.SetInviteList(inviteList, 1, false);
	}
	
	public void InitDeviceInviteDiffSexList()
	{
		m_InviteType = InviteType.Device;
		
		m_State.gameObject.SetActive(false);
		m_Level.gameObject.SetActive(false);
		
		m_RoleIDList.Clear();
		
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null)
		{
			List<FriendInfo> inviteList = new List<FriendInfo>();
			
			List<uint> listIDs = AmusementData.ListIDs;
			for(int i = 0, listCount = listIDs.Count; i < listCount; ++i)
			{
				PlayerBase item = AmusementData.GetAmusementPlayerById(listIDs[i]);
				if(item != null)
				{
					// Keeps only other players whose IsBoy differs from the main player's.
					if(!CommonLogicData.IsMainPlayer(item.RoleAttr.RoleID) && 
					   item.RoleAttr.IsBoy != player.RoleAttr.IsBoy)
					{
						FriendInfo info = new FriendInfo();
						info.m_nRoleID = item.RoleAttr.RoleID;
						info.m_strRoleName = item.RoleAttr.RoleName;
						info.m_nLev = item.RoleAttr.Level;
						info.m_nSex = item.RoleAttr.IsBoy ? (byte)1 : (byte)2;
						info.m_bIsVIP = item.RoleAttr.IsVIP;
						info.m_nVIPLevel = item.RoleAttr.VIPLevel;
						inviteList.Add(info);
					}
				}
				else
				{
					Debug.LogError("AmusementUI_Invite InitDeviceInviteDiffSexList failed.PlayerBase can not be null.");
				}
			}
			
			m_InviteList.SetInviteList(inviteList, 1, false);
		}
		else
		{
			Debug.LogError("AmusementUI_Invite InitDeviceInviteDiffSexList, NewPlayer can not be null.");
		}
	}
	
	public void ChooseInvite(uint roleID)
	{
		// Duplicates are ignored, so the list holds each ID once.
		if(!m_RoleIDList.Contains(roleID))
		{
			m_RoleIDList.Add(roleID);
		}
	}
	
	public void UnChooseInvite(uint roleID)
	{
		if(m_RoleIDList.Contains(roleID))
		{
			m_RoleIDList.Remove(roleID);
		}
	}
	
	private void OnClickConfimInvite()
	{
		if(m_RoleIDList.Count > 0)
		{
			if(m_InviteType == InviteType.Room)
			{	
				m_Control.RequestInvitePlayer(m_RoleIDList);
			}
			else if(m_InviteType == InviteType.Device)
			{
				// Device invites send only the first chosen ID.
				m_Control.RequestInviteDevice(m_RoleIDList[0]);
			}
			
			// Closing also releases the invite rows.
			OnClickCloseInvite();
		}
		else
		{
			// With nothing chosen the panel stays open and a tip is shown.
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"));
		}
	}
	
	private void OnClickCloseInvite()
	{
		m_InviteList.ClearInviteList();
		this.gameObject.SetActive(false);
	}
}
