/*
 * Drives the join-request tab of group management. InitApplication binds the shared
 * MyDanceGroupData.m_ApplyMemberList to a paged grid, hides the option list and shows the page
 * label. AddApplyItem registers row components, and SetItemMark keeps a mark flag for each role.
 * The select-all checkbox and the bulk accept and deny buttons work over the registered rows,
 * while the single-row options act on the row last clicked. Bulk replies go to the server as one
 * list message; single replies go through the controller.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_Manage_Application : UnityEngine.MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private DanceApplyGrid m_DanceApplyGrid;

	[SerializeField]
	private DanceGroupHallUI_OptionList m_OptionList;

	[SerializeField]
	private UILabel pagLabel;

	private ApplyMemberInfo m_SelectMemberInfo;

	/// <summary>
	/// Mark flags are keyed by role ID, and an entry is removed once a reply for that role is sent.
	/// </summary>
	private Dictionary<uint, bool> m_ItemMarkDic = new Dictionary<uint, bool>();

	/// <summary>
	/// A duplicate-free list, because AddApplyItem skips items it already holds.
	/// </summary>
	private List<MyDanceGroupUI_Manage_ApplyItem> m_ManagerApplyItemList = new List<MyDanceGroupUI_Manage_ApplyItem>();

	private readonly int m_UnitPrefabNumber = 2;

	public List<MyDanceGroupUI_Manage_ApplyItem> ManagerApplyItemList
	{
		get
		{
			return m_ManagerApplyItemList;
		}
	}

	public Dictionary<uint, bool> ItemMarkDic
	{
		get
		{
			return m_ItemMarkDic;
		}
	}

	public void InitApplication()
	{
		// Clears the applicant selected during the previous showing.
		m_SelectMemberInfo = null;
		m_DanceApplyGrid.DanceUseCases.SetDataSource(MyDanceGroupData.m_ApplyMemberList);
		m_DanceApplyGrid.ShowGrid(m_UnitPrefabNumber);
		m_OptionList.HideObject();
		// Page numbers are read from the grid after it has been shown.
		int curPage = m_DanceApplyGrid.CurPageCount();
		int pageCount = m_DanceApplyGrid.PageCount();
		ShowPageLabel(curPage, pageCount);
	}

	public void AddApplyItem(MyDanceGroupUI_Manage_ApplyItem item)
	{
		if (!m_ManagerApplyItemList.Contains(item))
		{
			m_ManagerApplyItemList.Add(item);
		}
	}

	public void DeleteItemMark(uint roleID)
	{
		if (m_ItemMarkDic.ContainsKey(roleID))
		{
			m_ItemMarkDic.Remove(roleID);
		}
	}

	public void SetItemMark(uint roleID, bool isMarking)
	{
		bool hasMark = m_ItemMarkDic.ContainsKey(roleID);
		if (hasMark)
		{
			m_ItemMarkDic[roleID] = isMarking;
		}
		else
		{
			m_ItemMarkDic.Add(roleID, isMarking);
		}
	}

	public void ShowPageLabel(int curPageCount, int pageCount)
	{
		int shownPageCount = pageCount;
		// An empty list still shows one page, e.g. a page count of 0 is displayed as a total of
		// "1".
		if (shownPageCount == 0)
		{
			shownPageCount = 1;
		}
		pagLabel.text = SystemTips.GetTipsContent("Lobby_Page", string.Empty, curPageCount.ToString(), shownPageCount.ToString());
	}

	private void OnClickApplyItem(UnityEngine.GameObject go)
	{
		if (go != null)
		{
			MyDanceGroupUI_Manage_ApplyItem applyItem = go.GetComponent<MyDanceGroupUI_Manage_ApplyItem>();
			if (applyItem != null)
			{
				m_SelectMemberInfo = applyItem.m_ApplyInfo;
				// Remembers the clicked applicant for the View, Agree and Refuse buttons and opens
				// the option list at that row.
				m_OptionList.ShowOptionList(applyItem.transform, OptionListType.ManageApplication);
			}
		}
	}

	private void OnCheckBox(bool IsCheckBox)
	{
		for (int i = 0; i < m_ManagerApplyItemList.Count; i++)
		{
			// The select-all checkbox pushes its state to every registered row.
			m_ManagerApplyItemList[i].SetItemState(IsCheckBox);
		}
	}

	private void OnAll_Accept()
	{
		string tip = string.Empty;
		// Asks for confirmation only when at least one registered row is checked; OnAllAccept
		// gathers the checked rows again after confirmation, so checks changed in the meantime
		// count there.
		if (m_ManagerApplyItemList.Count > 0)
		{
			List<uint> roleIDs = new List<uint>();
			for (int i = 0; i < m_ManagerApplyItemList.Count; i++)
			{
				MyDanceGroupUI_Manage_ApplyItem myDanceGroupUI_Manage_ApplyItem = m_ManagerApplyItemList[i];
				if (myDanceGroupUI_Manage_ApplyItem.IsChecked)
				{
					roleIDs.Add(myDanceGroupUI_Manage_ApplyItem.m_ApplyInfo.m_nRoleID);
				}
			}
			if (roleIDs.Count > 0)
			{
				tip = SystemTips.GetTipsContent("DanceGroup_ApplyRes_SurePermitEnter");
				TipsBoxMgr.ShowYesNoTipsBox(tip, OnAllAccept);
			}
			else
			{
				tip = SystemTips.GetTipsContent("DanceGroup_Apply_NoSelected");
				TipsBoxMgr.ShowOKTipsBox(tip);
			}
		}
		else
		{
			// With no rows registered, the tip depends on whether any applications exist at all.
			if (MyDanceGroupData.m_ApplyMemberList.Count > 0)
			{
				tip = SystemTips.GetTipsContent("DanceGroup_Apply_NoSelected");
			}
			else
			{
				tip = SystemTips.GetTipsContent("DanceGroup_Apply_NoApplication");
			}
			TipsBoxMgr.ShowOKTipsBox(tip);
		}
	}

	private void OnAllAccept()
	{
		if (m_ManagerApplyItemList.Count > 0)
		{
			List<uint> roleIDs = new List<uint>();
			for (int i = 0; i < m_ManagerApplyItemList.Count; i++)
			{
				MyDanceGroupUI_Manage_ApplyItem myDanceGroupUI_Manage_ApplyItem = m_ManagerApplyItemList[i];
				if (myDanceGroupUI_Manage_ApplyItem.IsChecked)
				{
					DeleteItemMark(myDanceGroupUI_Manage_ApplyItem.RoleID);
					roleIDs.Add(myDanceGroupUI_Manage_ApplyItem.m_ApplyInfo.m_nRoleID);
				}
			}
			if (roleIDs.Count > 0)
			{
				// One message carries every selected role ID together with the allow flag.
				RequestReplyListApplication(roleIDs, true);
			}
			else
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_Apply_NoSelected"));
			}
		}
	}

	/// <summary>
	/// Uses the same selection as accepting, but with no confirmation box; the deny request is sent
	/// at once.
	/// </summary>
	private void OnAll_Deny()
	{
		string tip = string.Empty;
		if (m_ManagerApplyItemList.Count > 0)
		{
			List<uint> roleIDs = new List<uint>();
			for (int i = 0; i < m_ManagerApplyItemList.Count; i++)
			{
				MyDanceGroupUI_Manage_ApplyItem myDanceGroupUI_Manage_ApplyItem = m_ManagerApplyItemList[i];
				if (myDanceGroupUI_Manage_ApplyItem.IsChecked)
				{
					DeleteItemMark(myDanceGroupUI_Manage_ApplyItem.RoleID);
					roleIDs.Add(myDanceGroupUI_Manage_ApplyItem.m_ApplyInfo.m_nRoleID);
				}
			}
			if (roleIDs.Count > 0)
			{
				RequestReplyListApplication(roleIDs, false);
			}
			else
			{
				tip = SystemTips.GetTipsContent("DanceGroup_Apply_NoSelected");
				TipsBoxMgr.ShowOKTipsBox(tip);
			}
		}
		else
		{
			if (MyDanceGroupData.m_ApplyMemberList.Count > 0)
			{
				tip = SystemTips.GetTipsContent("DanceGroup_Apply_NoSelected");
			}
			else
			{
				tip = SystemTips.GetTipsContent("DanceGroup_Apply_NoApplication");
			}
			TipsBoxMgr.ShowOKTipsBox(tip);
		}
	}

	private void RequestReplyListApplication(List<uint> roleIdList, bool reply)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_ReplyRequestListEnterDanceGroup
		{
			m_nRoleIDList = roleIdList,
			m_bAllow = reply
		});
		// Starts waiting for the matching result message type.
		MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult);
	}

	private void OnClickViewBtn()
	{
		m_Control.RequestViewInfocard(m_SelectMemberInfo.m_nRoleID);
	}

	private void OnClickAgreeBtn()
	{
		// The mark is removed before the controller request is made, as in the bulk replies.
		DeleteItemMark(m_SelectMemberInfo.m_nRoleID);
		m_Control.RequestReplyApplication(m_SelectMemberInfo.m_nRoleID, true);
	}

	private void OnClickRefuseBtn()
	{
		DeleteItemMark(m_SelectMemberInfo.m_nRoleID);
		m_Control.RequestReplyApplication(m_SelectMemberInfo.m_nRoleID, false);
	}
}
