/*
 * Fills a pooled draggable list with title items and scrolls it so that a chosen title sits at a
 * dock point. m_DockID records which title is docked, and m_StartID the one to dock after the next
 * fill. OpenModeList shows the popup and either scrolls at once or, while m_bStart is false,
 * stores the ID for InitList. The popup's animation finish events enable and disable the panel.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Transform;
using UnityEngine;

public class UITransform_TitleList : MonoBehaviour
{
	[SerializeField]
	private UITransform_Ctrl m_TransformCtrl;

	[SerializeField]
	private UIPanel m_PopupUI;

	[SerializeField]
	private UIDraggablePanel m_ParentPanel;

	[SerializeField]
	private Transform m_Dock;

	[SerializeField]
	private GameObject m_ItemPreb;

	[SerializeField]
	private UISimpleGrid m_SimpleGrid;

	[SerializeField]
	private UIPanel m_SelfPanel;

	private DragpanelItemCache<UITransform_TitleItem> mItemCache;

	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	private List<UITransform_TitleItem> mListTitle = new List<UITransform_TitleItem>();

	private bool m_bStart;

	private bool m_bIgnore;

	private uint m_StartID;

	private uint m_DockID;

	private DragpanelItemCache<UITransform_TitleItem> ItemCache
	{
		get
		{
			if (this.mItemCache == null)
			{
				this.mItemCache = new DragpanelItemCache<UITransform_TitleItem>(this.m_ItemPreb, this.m_SimpleGrid, this.m_Shifting);
			}
			return this.mItemCache;
		}
	}

	public void InitList(List<CClothEffectTransformInfo> list)
	{
		this.mListTitle.Clear();
		this.ItemCache.ResetCache();
		int createdCount = 0;
		for (int i = 0; i < list.Count; i++)
		{
			UITransform_TitleItem uitransform_TitleItem = this.ItemCache.OccupyItem();
			if (uitransform_TitleItem != null)
			{
				uitransform_TitleItem.SetCtrl(this.m_TransformCtrl);
				uitransform_TitleItem.InitItem(list[i]);
				// The first item sets m_DockID, so the freshly filled list counts as docked at its
				// top item. m_StartID follows it unless OpenModeList already supplied an ID
				// through m_bIgnore.
				if (createdCount == 0)
				{
					this.m_DockID = uitransform_TitleItem.ID;
					if (!this.m_bIgnore)
					{
						this.m_StartID = this.m_DockID;
					}
				}
				createdCount++;
				this.mListTitle.Add(uitransform_TitleItem);
			}
		}
		this.RelocateList(this.m_StartID);
	}

	public void RefreshList()
	{
		for (int i = 0; i < this.mListTitle.Count; i++)
		{
			this.mListTitle[i].RefreshItem();
		}
	}

	public void OpenModeList(uint transformID)
	{
		this.m_PopupUI.gameObject.SetActive(true);
		if (this.m_bStart)
		{
			this.RelocateList(transformID);
		}
		else
		{
			this.m_bIgnore = true;
			this.m_StartID = transformID;
		}
	}

	public void SetPanelState(bool state)
	{
		this.m_SelfPanel.enabled = state;
	}

	private void RelocateList(uint transformID)
	{
		// If the wanted title is already docked nothing moves; an ID not found among the children
		// also leaves the list in place.
		if (this.m_DockID != transformID)
		{
			foreach (object obj in base.transform)
			{
				Transform child = (Transform)obj;
				UITransform_TitleItem titleItem = child.GetComponent<UITransform_TitleItem>();
				if (titleItem != null && titleItem.ID == transformID)
				{
					// Both points are converted into the scroll panel's local space and the panel
					// moves by their difference. For example, an item at y -120 with the dock at y
					// 0 shifts the panel by +120. The panel is then clamped to its bounds.
					Vector3 from = this.m_ParentPanel.transform.InverseTransformPoint(child.position);
					Vector3 to = this.m_ParentPanel.transform.InverseTransformPoint(this.m_Dock.position);
					Vector3 v = to - from;
					this.m_ParentPanel.MoveRelative(v, false);
					this.m_ParentPanel.RestrictWithinBounds(true);
					this.m_DockID = transformID;
				}
			}
		}
	}

	private void OnTanchuFinishEvent()
	{
		this.SetPanelState(true);
	}

	private void OnSuojinFinishEvent()
	{
		this.SetPanelState(false);
	}
}
