/*
 * Confirmation popup for removing one member: InitKickOut stores the member and shows the name,
 * and confirm asks the controller to kick that role ID, then clears and hides the popup the same
 * way cancel does.
 */
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_KickOut : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[UnityEngine.SerializeField]
	private UILabel m_RoleName;

	private DanceGroupMember m_MemberInfo;

	public void InitKickOut(DanceGroupMember info)
	{
		m_MemberInfo = info;
		m_RoleName.text = info.m_strRoleName;
	}

	private void OnClickRoleName()
	{
		m_Control.RequestViewInfocard(m_MemberInfo.m_nRoleId);
	}

	private void OnClickConfirmBtn()
	{
		m_Control.RequestKickOut(m_MemberInfo.m_nRoleId);
		OnClickCancelBtn();
	}

	private void OnClickCancelBtn()
	{
		m_MemberInfo = null;
		m_RoleName.text = string.Empty;
		base.gameObject.SetActive(false);
	}
}
