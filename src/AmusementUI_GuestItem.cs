/*
 * Row of the guest list that shows one amusement guest's name, VIP name color and a position icon,
 * and forwards button clicks and drags to the control and panel supplied when the grid creates it.
 * The grid drives it through OnCellCreate (control at attach index 0, drag panel at index 1),
 * OnCellAdd and OnCellShow, which passes an AmusementPlayer to SetGuestItem. The menu hook object
 * starts hidden and is toggled through EnableMenuHook.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Amusement;

public class AmusementUI_GuestItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_Guest;
	[SerializeField]
	private UIButtonMessage m_Button;
	[SerializeField]
	private UIDragPanelContents m_DragContent;
	[SerializeField]
	private GameObject m_objMenuHook;
	[SerializeField]
	private UISprite m_picGuestPosition;
	
	private AmusementUI_Control m_Control;
	public AmusementPlayer m_GuestInfo;
	public uint m_GuestId;
	private string m_GuestRoleName = string.Empty;
	
	private void Start()
	{
		EnableMenuHook(false);
	}
	
	public void SetGuestItem(AmusementPlayer info)
	{
		// Refreshes when the bound record, its ID or its name differ from what was last shown; a
		// null info reaches the check below and is logged and ignored.
		if(m_GuestInfo == null || 
		   m_GuestInfo != info || 
		   m_GuestId != info.m_RoleId || 
		   (!m_GuestRoleName.Equals(info.m_RoleName)))
		{
			if(info == null)
			{
				Debug.Log("Set Guest Item Error: info is null");
				return;
			}

			m_Guest.text = info.m_RoleName;
			
			SetVIPColor(info.m_IsVIP, info.m_VIPLevel);
			m_GuestId = info.m_RoleId;
			m_GuestInfo = info;
			//因为服务器回调有可能拿到同一个数据，没办法判定是否需要刷新UI
			//不过无关紧要
			m_GuestRoleName = info.m_RoleName;
			
			//点歌台上的职位图标，燃舞-团长，歌迷-点歌台
			if(m_picGuestPosition != null)
			{
				bool active = false;
				// The local player's row gets the "titai_zj" icon, otherwise dance group position
				// 4 gets "wt_4", and any other guest has the icon hidden.
				if(CommonLogicData.IsMainPlayer(info.m_RoleId))
				{
					active = true;
					m_picGuestPosition.spriteName = "titai_zj";
				}
				else if(info.m_DanceGroupPos == 4)
				{
					active = true;
					m_picGuestPosition.spriteName = "wt_4";
				}
				else
				{
					active = false;
				}
				
				// The sprite is resized to its new image before its visibility is set.
				m_picGuestPosition.MakePixelPerfect();
				m_picGuestPosition.gameObject.SetActive(active);
			}
		}
	}

	public void SetBtnMessageTarget(GameObject targetObj)
	{
		if(m_Button !=null) {
			m_Button.target = targetObj;
		}
		else {
			Debug.LogError("AmusementUI_GuestItem SetBtnMessageTarget,m_Button can not be null.");
		}
	}

	public void SetUIDraggablePanel(UIDraggablePanel dragPanel)
	{
		if(m_DragContent != null) {
			m_DragContent.draggablePanel = dragPanel;
		}
		else {
			Debug.LogError("AmusementUI_GuestItem SetUIDraggablePanel,m_DragContent can not be null.");
		}
	}
	
	private void OnCellCreate(List<object> attachData)
	{
		// This index order must match AmusementUI_GuestList.Awake, which attaches the control
		// before the drag panel.
		m_Control = (AmusementUI_Control)attachData[0];
		SetBtnMessageTarget(m_Control.gameObject);
		
		UIDraggablePanel draggedPanel = (UIDraggablePanel)attachData[1];
		SetUIDraggablePanel(draggedPanel);
	}

	private void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}
	
	private void OnCellShow(object refreshData)
	{
		AmusementPlayer info = (AmusementPlayer)refreshData;

		SetGuestItem(info);
	}
	
	private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
	{
		ushort level = 0;
		// Non-VIP players and VIP level 0 both map to level 0, with black passed as the fallback
		// color.
		if(bIsVIP && nVIPLevel > 0)
		{
			level = nVIPLevel;
		}
		
		m_Guest.color = VIPData.GetVIPNameColor(level, new Color(0,0,0));
	}
	
	public void EnableMenuHook(bool isEnable)
	{
		if(m_objMenuHook != null)
		{
			m_objMenuHook.SetActive(isEnable);
		}
		else
		{
			Debug.LogError("AmusementUI_GuestItem EnableMenuHook,m_objMenuHook can not be null.");
		}
	}
}
