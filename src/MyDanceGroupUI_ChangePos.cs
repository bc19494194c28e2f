/*
 * Dialog for changing one member's position. InitChangePos stores the member, shows the name and
 * current title and refills the position list; a click on a list item updates the pending position
 * and title, and confirm sends the change through the control before closing exactly as cancel
 * does.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_ChangePos : MonoBehaviour {
	#region UI Value
	[SerializeField]private MyDanceGroupUI_Control m_Control;
	[SerializeField]private MyDanceGroupUI_ChangePosList m_PosList;
	[SerializeField]private UILabel m_RoleName;					// 名字
	[SerializeField]private UILabel m_PosTitle;					// 职位

	[SerializeField]private PlayMakerFSM m_FSM;					// 状态机
	#endregion

	/// <summary>
	/// Cleared on close, so the name and confirm clicks depend on InitChangePos having run since.
	/// </summary>
	private DanceGroupMember m_MemberInfo;
	/// <summary>
	/// Holds the picked position; each open starts from the member's current position, so
	/// confirming without picking keeps it.
	/// </summary>
	private uint m_NewPosId;
	
	public void InitChangePos(DanceGroupMember info) {
		m_MemberInfo = info;
		m_NewPosId = info.m_nPosition;
		m_RoleName.text = info.m_strRoleName;
		m_PosTitle.text = MyDanceGroupData.GetPositionTitle(m_MemberInfo.m_nPosition);
		m_PosList.InitPosList();
	}

	// 点击名字
	private void OnClickRoleName() {
		m_Control.RequestViewInfocard(m_MemberInfo.m_nRoleId);
	}
	
	// 点击确定按钮
	private void OnClickConfirmBtn() {
		// Sent even when the pending position equals the current one.
		m_Control.RequestChangePosition(m_MemberInfo.m_nRoleId, m_NewPosId);
		OnClickCancelBtn();
	}

	// 点击取消按钮
	private void OnClickCancelBtn() {
		m_MemberInfo = null;
		m_RoleName.text = string.Empty;
		m_PosTitle.text = string.Empty;
		this.gameObject.SetActive(false);
	}

	// 点击职位选项
	private void OnClickPosIten(GameObject go) {
		if (go != null) {
			// The clicked object is a list cell; its stored position and title become the pending
			// choice.
			MyDanceGroupUI_ChangePosItem item = go.GetComponent<MyDanceGroupUI_ChangePosItem>();
			if (item != null) {
				m_NewPosId = item.m_Position;
				m_PosTitle.text = item.m_Title;
				// Sends the "OnClick" event to the state machine after the pending values are
				// updated.
				m_FSM.Fsm.Event("OnClick");
			}
		}
	}
}
