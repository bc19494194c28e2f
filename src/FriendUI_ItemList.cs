/*
 * Owns the grid of FriendUI_Item rows for one friend type, together with the list of FriendInfo
 * behind it. Awake attaches itself, the drag panel and the option list to the grid, in the order
 * each row reads them back in OnCellCreate. InitFriendList always rebuilds from scratch.
 * RefreshFriendList also rebuilds when the type changes; otherwise it merges the new list into the
 * stored one, so rows that remain keep their order.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;

public class FriendUI_ItemList : MonoBehaviour 
{
	[SerializeField]
	private FriendUI_Ctrl m_Ctrl;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UIDraggableGrid m_FriendItemGrid;
	[SerializeField]
	private FriendUI_OptionList m_OptionList;
	
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	/// <summary>
	/// On each axis this is 0 if the drag panel's scale is approximately zero on that axis, and 1
	/// otherwise.
	/// </summary>
	private Vector3 mScale = Vector3.zero;
	
	private List<FriendInfo> m_InfoList;
	
	private FriendType m_curFriendType;

	public FriendType CurFriendType
	{
		get{return m_curFriendType;}
	}

	/// <summary>
	/// Falls back to UIFlag.none when no controller is assigned.
	/// </summary>
	public UIFlag FromUI
	{
		get
		{
			UIFlag rt = UIFlag.none;
			if (m_Ctrl != null)
			{
				rt = m_Ctrl.PreWndID;
			}
			return rt;
		}
	}
	
	void Awake()
	{
		m_FriendItemGrid.InitOffset(m_Shifting);
		m_FriendItemGrid.AttachData(this);
		m_FriendItemGrid.AttachData(m_DragPanel);
		m_FriendItemGrid.AttachData(m_OptionList);

		mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0)?0:1;
		mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0)?0:1;
	}
	
	/// <summary>
	/// Clears the grid, refreshes it empty and resets the panel before re-adding, so the view
	/// starts from its reset position. The caller's list object is stored, not copied, so later
	/// merges in GetList change that same list.
	/// </summary>
	public void InitFriendList(FriendType curType, List<FriendInfo> infoList)
	{
		m_curFriendType = curType;
		m_FriendItemGrid.ClearData();
		m_FriendItemGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
		
		int count = infoList.Count;
		
		for (int i = 0; i < count; ++i)
		{
			m_FriendItemGrid.AddData(infoList[i]);
		}
		
		m_InfoList = infoList;
		
		m_FriendItemGrid.RefreshGrid();
	}
	/// <summary>
	/// ClearData runs in both branches, but only a change of type resets the scroll position and
	/// replaces the stored list.
	/// </summary>
	public void RefreshFriendList(FriendType curType, List<FriendInfo> infoList)
	{
		m_FriendItemGrid.ClearData();
		
		
		if (m_curFriendType != curType)
		{
			m_curFriendType = curType;
			
			
			m_FriendItemGrid.RefreshGrid();
			m_DragPanel.ResetPosition();
			int count = infoList.Count;
			for (int i = 0; i < count; ++i)
			{
				m_FriendItemGrid.AddData(infoList[i]);
			}
			m_InfoList = infoList;
		}
		else
		{
			List<FriendInfo> infoLists = GetList(infoList);
			int count = infoLists.Count;
			
			for (int i = 0; i < count; ++i)
			{
				m_FriendItemGrid.AddData(infoLists[i]);
			}
		}
		m_FriendItemGrid.RefreshGrid();
	}
	
	//只添加列表中没有的数据而不替换list
	private List<FriendInfo> GetList(List<FriendInfo> infoList)
	{
		// With nothing stored, the caller's list is adopted as it is. Otherwise entries missing
		// from the new list are removed and new entries are appended, with equality as
		// List.Contains decides. For example, stored [A, B, C] and new [B, D] give [B, D].
		if( m_InfoList == null || m_InfoList.Count == 0)
		{
			m_InfoList = infoList;
		}
		else
		{
			// Removals are collected first and applied afterwards, so m_InfoList is not changed
			// while it is being walked by index.
			List<FriendInfo> tempInfoList = new List<FriendInfo>();
			for( int i = 0; i < m_InfoList.Count; i++)
			{
				FriendInfo f = m_InfoList[i];
				if(!infoList.Contains(f))
				{
					tempInfoList.Add(f);
				}
			}
			for( int i = 0; i < tempInfoList.Count; i++)
			{
				//移除好友列表中已经删除的好友
				m_InfoList.Remove(tempInfoList[i]);
			}
			for( int i = 0; i < infoList.Count; i++)
			{
				//插入好友列表中没有保存的好友
				FriendInfo f = infoList[i];
				if(!m_InfoList.Contains(f))
				{
					m_InfoList.Add(f);
				}	
			}
		}			
		return m_InfoList;		
	}
}
