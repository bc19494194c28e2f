/*
 * Grid row cell for the member list, holding up to two guests. OnCellCreate reads the attached
 * drag panel and main object, hooks drag input and points both guest buttons at the main object.
 * OnCellAdd applies the font. OnCellShow fills or hides each side from a
 * CatWalkAmuseMemberGroupInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class CatWalkAmuseUI_MemberGroup : MonoBehaviour {

	[SerializeField]
	private UIDragPanelContents     m_DragContent;

	[SerializeField]
	private AmusementUI_GuestItem	m_memberItemLeft;

	[SerializeField]
	private AmusementUI_GuestItem	m_memberItemRight;

	void OnCellCreate(List<object> attachData)
    {
		// attachData must hold the drag panel at index 0 and the main GameObject at index 1, the
		// order InitMemberControl attaches them.
		UIDraggablePanel listPanel = (UIDraggablePanel)attachData[0];
		
		m_DragContent.draggablePanel = listPanel;
		
		GameObject mainPanel = (GameObject)attachData[1];

		if (m_memberItemLeft == null || m_memberItemRight == null)
		{
			Debug.LogError("CatWalkAmuseUI_MemberGroup OnCellShow, m_memberItemLeft == null || m_memberItemRight == null, Check it!");
			
			return;
		}

        m_memberItemLeft.SetBtnMessageTarget(mainPanel);

        m_memberItemRight.SetBtnMessageTarget(mainPanel);
    }

	void OnCellAdd()
	{
		GlobalFunc.SetFont(this.gameObject);
	}
	
	void OnCellShow (object refreshData)
	{
		if (m_memberItemLeft == null || m_memberItemRight == null)
		{
			Debug.LogError("CatWalkAmuseUI_MemberGroup OnCellShow, m_memberItemLeft == null || m_memberItemRight == null, Check it!");
			
			return;
		}

		// A direct cast: refreshData of another type throws here.
		CatWalkAmuseMemberGroupInfo memberGroup = (CatWalkAmuseMemberGroupInfo)refreshData;

		TShowMemberInfo memberInfo = memberGroup.m_MemberInfoLeft;
		
		// A null side is hidden, so an odd last row shows only the left guest.
		if (memberInfo != null)
		{	
			AmusementPlayer playerInfo = AmusementPlayer.CreateFromTShowMemberInfo(memberInfo);
			
			m_memberItemLeft.SetGuestItem(playerInfo);

            m_memberItemLeft.gameObject.SetActive(true);
		}
		else
		{
            m_memberItemLeft.gameObject.SetActive(false);
		}

		memberInfo = memberGroup.m_MemberInfoRight;
		
		if (memberInfo != null)
		{	
			AmusementPlayer playerInfo = AmusementPlayer.CreateFromTShowMemberInfo(memberInfo);
			
			m_memberItemRight.SetGuestItem(playerInfo);

            m_memberItemRight.gameObject.SetActive(true);
		}
		else
		{
            m_memberItemRight.gameObject.SetActive(false);
		}
	}
}
