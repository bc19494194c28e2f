/*
 * Fills the ceremony guest panel from DanceGroupCeremonyData with either the new-member or the
 * old-member list, depending on which checkbox is on. Both check handlers create the shared item
 * cache on first use, clear it, take one item per entry, and reset the drag panel.
 * RefreshGuestList reruns the handler of each checked box.
 */
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;

public class DanceGroup_CeremonyGuestList : MonoBehaviour 
{
	[SerializeField]
	private DanceGroup_CeremonyRoomWnd		m_Control;

	[SerializeField]
	private UIDraggablePanel		m_DragPanel;

	[SerializeField]
	private UISimpleGrid			m_SimpleGrid;

	[SerializeField]
	private GameObject				m_GoGuestPrefab;

	[SerializeField]
	private UICheckboxExtern		m_CheckboxNew;

	[SerializeField]
	private UICheckboxExtern		m_CheckboxOld;

	[SerializeField]
	private UnityEngine.Vector3		m_VecShifting	= Vector3.zero;

	private DragpanelItemCache<DanceGroup_CeremonyGuestItem>	m_ItemCache;


	public void InitGuestList()
	{
		// Called directly because the box is already on; setting CheckedInstantly is used only
		// when it is off.
		if (m_CheckboxNew.isChecked)
		{
			OnCheckNew(true);
		}

		else
		{
			// 会触发OnCheckNew
			m_CheckboxNew.CheckedInstantly = true;
		}
	}


	public void RefreshGuestList()
	{
		if (m_CheckboxNew.isChecked)
		{
			OnCheckNew(true);
		}
		
		if (m_CheckboxOld.isChecked)
		{
			OnCheckOld(true);
		}
	}


	#region 点击事件相关

	// 点击新人
	private void OnCheckNew(bool isCheck)
	{
		if (isCheck)
		{
			List<CeremonyPlayerShowInfo> _listNewMember = DanceGroupCeremonyData.m_ListNewMember;

			if (m_ItemCache == null)
			{
				m_ItemCache = new DragpanelItemCache<DanceGroup_CeremonyGuestItem>(m_GoGuestPrefab, m_SimpleGrid, m_VecShifting);
			}

			// Both lists share one cache, so it is cleared first to keep rows from the previously
			// shown list out of the panel.
			HideAllItems();

			for (int i = 0; i < _listNewMember.Count; i++)
			{
				DanceGroup_CeremonyGuestItem objGuestItem = m_ItemCache.OccupyItem();
				// An item the cache does not supply is skipped, so the panel can show fewer rows
				// than the list has entries.
				if (objGuestItem != null)
				{
					objGuestItem.SetGuestItem(_listNewMember[i], m_Control.gameObject);
				}
			}

			m_DragPanel.ResetPosition();
		}
	}


	// 点击老人
	private void OnCheckOld(bool isCheck)
	{
		if (isCheck)
		{
			List<CeremonyPlayerShowInfo> _listOldMember = DanceGroupCeremonyData.m_ListOldMember;

			if (m_ItemCache == null)
			{
				m_ItemCache = new DragpanelItemCache<DanceGroup_CeremonyGuestItem>(m_GoGuestPrefab, m_SimpleGrid, m_VecShifting);
			}
			
			HideAllItems();
			
			for (int i = 0; i < _listOldMember.Count; i++)
			{
				DanceGroup_CeremonyGuestItem objGuestItem = m_ItemCache.OccupyItem();
				if (objGuestItem != null)
				{
					objGuestItem.SetGuestItem(_listOldMember[i], m_Control.gameObject);
				}
			}
			
			m_DragPanel.ResetPosition();
		}
	}



	// 隐藏所有条目
	private void HideAllItems()
	{
		if (m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}
	}

	#endregion
}
