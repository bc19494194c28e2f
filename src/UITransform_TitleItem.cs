/*
 * Shows one transform title in a draggable list: a label and a selection marker that is lit when
 * the controller reports this title as current. A click asks the controller to set this title.
 */
using UnityEngine;
using PrideLor.Client.Data.Transform;

public class UITransform_TitleItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_LabelTitle;

	[SerializeField]
	private GameObject m_Selected;

	private UITransform_Ctrl mCtrl;

	private CClothEffectTransformInfo mInfo;

	public uint ID
	{
		get
		{
			uint result = 0u;
			if (this.mInfo != null)
			{
				result = this.mInfo.ID;
			}
			return result;
		}
	}

	public void InitItem(CClothEffectTransformInfo info)
	{
		this.m_LabelTitle.text = info.TitleName;
		this.mInfo = info;
		this.RefreshItem();
	}

	public void SetCtrl(UITransform_Ctrl ctrl)
	{
		this.mCtrl = ctrl;
	}

	public void OnClickItem()
	{
		if (this.mCtrl != null)
		{
			this.mCtrl.SetTitle(this.mInfo);
		}
	}

	public void RefreshItem()
	{
		bool value = false;
		// With no controller set yet, the marker is turned off.
		if (this.mCtrl != null)
		{
			value = this.mCtrl.IsCurTitle(this.ID);
		}
		this.m_Selected.SetActive(value);
	}
}
