/*
 * Pooled spot item that exposes its checkbox and button and stores its index; SetPicSpotIndex also
 * marks it initialized, so one-time setup is skipped on reuse.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network.Activity;

public class ActivityUI_PictureSpotItem : DragpanelItem
{
	[SerializeField]
	UICheckboxExtern m_Checkbox;
	[SerializeField]
	UIButtonMessage m_Button;

	public int m_PicSpotIndex;

	public UIButtonMessage PicSpotButton
	{
		get
		{
			return m_Button;
		}
	}

	public UICheckboxExtern PicSpotRadio
	{
		get
		{
			return m_Checkbox;
		}
	}

	public void SetPicSpotIndex( int index )
	{
		m_PicSpotIndex = index;
		m_HasInit = true;
	}
}
