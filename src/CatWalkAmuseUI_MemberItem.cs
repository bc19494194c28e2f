/*
 * Shows one member's role name in a label and keeps the member info; the click handler does
 * nothing.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;

public class CatWalkAmuseUI_MemberItem : MonoBehaviour {

	[SerializeField]
	private UILabel 					m_txtName;

	private TShowMemberInfo				m_memberInfo;

    public void InitMemberItem(TShowMemberInfo memberInfo)
	{
		m_memberInfo = memberInfo;

		// memberInfo must not be null when the label exists, since its name is read.
		if (m_txtName != null)
		{
			m_txtName.text = m_memberInfo.m_strRoleName;
		}
	}

	private void OnClickItem()
	{
	}
}
