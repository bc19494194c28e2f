/*
 * Row of the invite list showing a candidate's name, sex icon, VIP name color and, optionally,
 * level and room state. Its checkbox is wired to the list's transform so choose and unchoose
 * events reach AmusementUI_InviteList, which reads m_RoleID. The checkbox is unchecked whenever
 * the row is set up again or hidden.
 */
using UnityEngine;

using PrideLor.Client.Data.Tips;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Common;

public class AmusementUI_InviteItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_RoleLev;
	[SerializeField]
	private UILabel m_RoleName;
	[SerializeField]
	private UILabel m_RoleState;
	[SerializeField]
	private UISprite m_BoyIcon;
	[SerializeField]
	private UISprite m_GirlIcon;
	[SerializeField]
	private UIMultiCheckbox m_CheckBox;
	
	public uint m_RoleID;

	public void SetInviteItem(FriendInfo info, Transform trans, int multiCount, bool showState)
	{
		if(info == null)
		{
			Debug.Log("Set Invite Item Error: info is null");
			return;
		}
		
		m_RoleID = info.m_nRoleID;
		m_RoleName.text = info.m_strRoleName;
		// Any sex value other than Sex_Type.Male shows the girl icon.
		bool bIsBoy = info.m_nSex == (byte)Sex_Type.Male ? true : false;
		m_BoyIcon.gameObject.SetActive(bIsBoy);
		m_GirlIcon.gameObject.SetActive(!bIsBoy);
		SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
		if(showState)
		{
			m_RoleLev.text = "Lv " + info.m_nLev.ToString();
			SetState(info.m_State);
		}
		else
		{
			m_RoleLev.text = string.Empty;
			m_RoleState.gameObject.SetActive(false);
		}
		
		// The list transform receives the checkbox events, and multiCount is passed through as the
		// checkbox's radio multi-count.
		m_CheckBox.eventReceiver = trans.gameObject;
		m_CheckBox.radioButtonRoot = trans;
		m_CheckBox.radioMultiCount = multiCount;
		// A reused row is unchecked so an earlier selection doesn't show on a new candidate.
		if(m_CheckBox.isChecked)
		{
			m_CheckBox.CheckedInstantly = false;
		}
	}

	public override void OnHideItem()
	{
		DisChecked();
	}
	
	private void DisChecked()
	{
		if(m_CheckBox.isChecked)
		{
			m_CheckBox.CheckedInstantly = false;
		}
	}
	
	private void SetState(byte roleState)
	{
		string state = string.Empty;
		// States outside the four handled cases show an empty label.
		switch((FriendRoomState)roleState)
		{
			case FriendRoomState.FriendRoomState_Free:
			{
				state = SystemTips.GetTipsContent("All_Free");
			}
			break;
			case FriendRoomState.FriendRoomState_Waiting:
			{
				state = SystemTips.GetTipsContent("All_Waiting");
			}
			break;
			case FriendRoomState.FriendRoomState_Watching:
			{
				state = SystemTips.GetTipsContent("All_Watching");
			}
			break;
			case FriendRoomState.FriendRoomState_Dancing:
			{
				state = SystemTips.GetTipsContent("All_Gaming");
			}
			break;
		}
		m_RoleState.gameObject.SetActive(true);
		m_RoleState.text = state;
	}
	
	private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
	{
		ushort level = 0;
		if(bIsVIP && nVIPLevel > 0)
		{
			level = nVIPLevel;
		}
		
		// Non-VIP players and VIP level 0 both map to level 0, with black passed as the fallback
		// color.
		m_RoleName.color = VIPData.GetVIPNameColor(level, new Color(0,0,0));
	}
}
