/*
 * Shows a panel for choosing a rookie index for one player and sends the choice to the server.
 * InitSetRookie stores the role ID, fills the name label and preselects the default index from the
 * ceremony data, then lays out the grid again. Number buttons change the selection. Confirm sends
 * a message only when both the ID and the index are nonzero; otherwise it clears the state and
 * hides the panel, the same as cancel.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_CeremonySetRookie : MonoBehaviour
{
	#region ui control

	[SerializeField] private UILabel				m_LabelPlayerName;

	[SerializeField] private UILabel				m_LabelSelectIndex;

	[SerializeField] private PlayMakerFSM			m_FsmIndexList;

	[SerializeField] private UIDraggablePanel		m_DragPanel;

	[SerializeField] private UIGrid					m_GridIndexList;

	[SerializeField] private DanceGroup_CeremonyRookieIndexItem[] m_IndexItemArray;

	#endregion

	/// <summary>
	/// Zero means no player is set, and OnClickCancelBtn resets it to zero.
	/// </summary>
	private uint m_nPlayerID;

	/// <summary>
	/// Zero counts as no selection, and OnClickConfirm will not send while it is zero.
	/// </summary>
	private int m_nSelectIndex;

	public void InitSetRookie(uint roleID, string roleName)
	{
		m_nPlayerID = roleID;

		m_LabelPlayerName.text = SystemTips.GetTipsContent("Ceremony_SetRookieName", string.Empty, roleName);

		m_nSelectIndex = DanceGroupCeremonyData.GetDefaultRookieIndex();

		m_LabelSelectIndex.text = m_nSelectIndex.ToString();

		// Slots that are already taken are hidden here, and free slots are shown again on each
		// open.
		for(int i = 0; i < m_IndexItemArray.Length; ++i)
		{
			bool bHasChoosed = DanceGroupCeremonyData.CheckRookieIndex(m_IndexItemArray[i].RookieIndex);

			m_IndexItemArray[i].gameObject.SetActive(!bHasChoosed);
		}

		RefreshGrid();
	}
	
	#region private function

	private void RefreshGrid()
	{
		// Asks for a new layout after slot visibility changed, then scrolls the drag panel back to
		// its start.
		m_GridIndexList.repositionNow = true;
		
		m_DragPanel.ResetPosition();
	}
	
	#endregion
	
	#region ui event

	private void OnClickNumberBtn(GameObject go)
	{
		if (go != null)
		{
			DanceGroup_CeremonyRookieIndexItem indexItem = go.GetComponent<DanceGroup_CeremonyRookieIndexItem>();

			if (indexItem != null)
			{
				m_nSelectIndex = indexItem.RookieIndex;

				m_LabelSelectIndex.text = m_nSelectIndex.ToString();
			}

			// The FSM event is sent for any non-null clicked object, even one without an index
			// item.
			m_FsmIndexList.SendEvent("OnClick");
		}
	}

	private void OnClickConfirm()
	{
		// After a send the panel stays open; only the fallback branch closes it.
		if (m_nPlayerID != 0 && m_nSelectIndex != 0)
		{
			GameMsg_C2S_SetCeremonyRookie msg = new GameMsg_C2S_SetCeremonyRookie();

			msg.m_nRoleId = m_nPlayerID;

			msg.m_nRookieIndex = m_nSelectIndex;

			NetworkMgr.SendMsg(msg);
		}
		else
		{
			OnClickCancelBtn();
		}
	}

	private void OnClickCancelBtn()
	{
		// With both values cleared, a later confirm falls into the cancel branch unless
		// InitSetRookie runs again.
		m_nPlayerID = 0;

		m_nSelectIndex = 0;

		gameObject.SetActive(false);
	}
	
	#endregion
}
