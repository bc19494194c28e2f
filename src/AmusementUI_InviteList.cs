/*
 * Builds invite rows from a cached pool of item prefabs in a grid, and relays checkbox events from
 * the rows to AmusementUI_Invite as chosen or unchosen role IDs. SetInviteList releases all rows
 * before filling, and ClearInviteList releases them without refilling.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Friend;

public class AmusementUI_InviteList : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Invite m_Control;
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;
	[SerializeField]
	private GameObject m_Prefab;
	[SerializeField]
	private UISimpleGrid m_InviteGrid;
	
	private DragpanelItemCache<AmusementUI_InviteItem> m_ItemCache;
	
	public void SetInviteList(List<FriendInfo> inviteList, int multiCount, bool showState)
	{
		// The cache is made on first use from the prefab and grid.
		if(m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<AmusementUI_InviteItem>(m_Prefab, m_InviteGrid);
		}
		
		m_ItemCache.ResetCache();
		for(int i = 0; i < inviteList.Count; ++i)
		{
			FriendInfo info = inviteList[i];
			if(info != null)
			{
				//受邀者不能是正在跳舞或者体感游戏中的人
				PlayerBase player = AmusementData.GetAmusementPlayerById(info.m_nRoleID);
				// Players with a nonzero VehicleID are skipped; candidates with no player record
				// are still listed.
				if(player != null
					&& player.RoleAttr != null 
					&& player.RoleAttr.VehicleID != 0)
				{
					continue;
				}
				
				AmusementUI_InviteItem item = m_ItemCache.OccupyItem();
				// Rows the cache can't supply are skipped.
				if(item != null)
				{
					item.SetInviteItem(info, transform, multiCount, showState);
				}
			}
		}
		// The scroll position is reset after the rows change.
		m_ParentPanel.ResetPosition();
	}
	
	public void ClearInviteList()
	{
		if(m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}
	}
	
	private void OnInviteChoose(GameObject go)
	{
		if(go != null)
		{
			AmusementUI_InviteItem itemCom = go.GetComponent<AmusementUI_InviteItem>();
			if(itemCom != null)
			{
				m_Control.ChooseInvite(itemCom.m_RoleID);
			}
		}
	}
	
	private void OnInviteUnchoose(GameObject go)
	{
		if(go != null)
		{
			AmusementUI_InviteItem itemCom = go.GetComponent<AmusementUI_InviteItem>();
			if(itemCom != null)
			{
				m_Control.UnChooseInvite(itemCom.m_RoleID);
			}
		}
	}
	
	private void OnInviteForbidden(GameObject go)
	{
		// Only a tip is shown here; the chosen IDs are left unchanged.
		TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Room_InviteTooMany"));
	}
}
