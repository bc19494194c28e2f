/*
 * Lists rewards that were equalized into money, one row per entry popped from RewardData, and
 * resizes the window to fit them. OnShowWnd clones the row template for each entry and adds it to
 * the grid. ChangeBGSize then grows the background, clip region, collider and scroll bar by the
 * number of visible rows. The base background scale and clip range are saved in Awake, so resizing
 * is always measured from the prefab size. Hiding destroys the rows and clears the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Network.Item;

public class RewardEqualize_Control : UIWnd 
{
	[SerializeField]
	RewardEqualize_Item	m_preItem = null;

	[SerializeField]
	UISimpleGrid m_selfGrid = null;

	[SerializeField]
	Transform m_transContent = null;

	[SerializeField]
	UIDraggablePanel m_dragPanel = null;

	[SerializeField]
	UISprite m_picBackGround = null;

	[SerializeField]
	UIPanel m_ItemPanel = null;

	[SerializeField]
	BoxCollider m_panelCollider = null;

	[SerializeField]
	float m_nItemSpace = 0f;

	[SerializeField]
	int m_nMaxViewCount = 0;

	[SerializeField]
	UIImageButton m_btnClick = null;

	[SerializeField]
	UISprite m_picScrollBar = null;

	[SerializeField]
	UIScrollBar m_ScrollBar = null;

	List<RewardEqualize_Item> m_listItem = new List<RewardEqualize_Item>();

	/// <summary>
	/// Captured in Awake and left at zero if the referenced component is missing.
	/// </summary>
	Vector3 m_baseBGScale = Vector3.zero;
	Vector4 m_basePanelSize = Vector4.zero;

	public override UIFlag UIID{
		get
		{
			return UIFlag.ui_rewardequalize;
		}
	}

	protected override void Awake ()
	{
		base.Awake ();
		if (m_picBackGround != null) 
		{
			m_baseBGScale = m_picBackGround.transform.localScale;
		}
		else
		{
			Debug.Log("RewardEqualize_Control Awake, m_picBackGround can not be null.");		
		}

		if (m_ItemPanel != null) 
		{
			m_basePanelSize = m_ItemPanel.clipRange;
		}
		else
		{
			Debug.Log("RewardEqualize_Control Awake, m_ItemPanel can not be null.");
		}
	}

	// Use this for initialization
	public override void OnShowWnd (WndData wndData)
	{
		List<EqualizeInfo> gtList = RewardData.PopEqualizeInfo();
		if (gtList != null)
		{
			for (int i = 0; i < gtList.Count; i ++)
			{
				GameObject objItem = Instantiate(m_preItem.gameObject) as GameObject;
				RewardEqualize_Item itemCtrl = objItem.GetComponent<RewardEqualize_Item>();

				itemCtrl.InitEqualizeItem(gtList[i]);
				m_listItem.Add(itemCtrl);
				m_selfGrid.AddItemToGrid(objItem);
			}
			ChangeBGSize(gtList.Count);
			m_dragPanel.ResetPosition();
		}
		else
		{
			Debug.Log("RewardEqualize_Control OnShowWnd, gtList can not be null.");
		}
		base.OnShowWnd (wndData);
	}

	public override void OnHideWnd ()
	{
		for (int i = 0; i < m_listItem.Count; i ++)
		{
			Destroy(m_listItem[i].gameObject);
		}

		m_listItem.Clear();
		m_selfGrid.DestoryItems();
		base.OnHideWnd ();
	}

	void ChangeBGSize(int nItemCount)
	{
		// Rows beyond m_nMaxViewCount scroll instead of growing the window. Example: 5 entries,
		// max 3 and spacing 40 give an added height of 120.
		if (nItemCount > m_nMaxViewCount)
		{
			nItemCount = m_nMaxViewCount;
		}

		float nHeight = nItemCount * m_nItemSpace;
		float nBeSize = 0f;

		if (m_btnClick != null)
		{
			nBeSize = m_btnClick.target.transform.localScale.y;
		}

		if (m_picBackGround != null)
		{
			// Grows by the row height plus the button's height, and the button is then placed at
			// -(background height) + half the button height + 20.
			m_picBackGround.transform.localScale = m_baseBGScale + new Vector3(0f, nHeight + nBeSize, 0f);
			if (m_btnClick != null)
			{
				Vector3 pos = m_btnClick.transform.localPosition;
				pos.y = -m_picBackGround.transform.localScale.y + nBeSize / 2f + 20f;
				m_btnClick.transform.localPosition = pos;
			}
			if (m_transContent != null)
			{
				Vector3 newPos = m_transContent.localPosition;
				newPos.y = m_picBackGround.transform.localScale.y / 2f;
				m_transContent.localPosition = newPos;
			}
		}
		if (m_ItemPanel != null)
		{
			Vector3 newPos = m_ItemPanel.transform.localPosition;
			newPos.x = 0;
			newPos.y = 0;
			m_ItemPanel.transform.localPosition = newPos;

			// NGUI clip ranges are centered, so moving the center down by half the added height
			// while adding the full height keeps the top edge fixed. For example, adding 120 gives
			// center y -60 and height +120.
			m_ItemPanel.clipRange = m_basePanelSize + new Vector4(0f, -nHeight / 2f, 0f, nHeight);
			if (m_panelCollider != null)
			{
				Vector3 center = m_panelCollider.center;
				// The collider follows the clip region so drags register over the whole visible
				// list.
				center.y = m_ItemPanel.clipRange.y;
				m_panelCollider.center = center;
				Vector3 size = m_panelCollider.size;
				size.y = m_ItemPanel.clipRange.w;
				m_panelCollider.size = size;
			}
			if (m_picScrollBar != null)
			{
				Vector3 newSize = m_picScrollBar.transform.localScale;
				newSize.y = nHeight;
				m_picScrollBar.transform.localScale = newSize;

			}
		}
		if (m_ScrollBar != null)
		{
			// Resets the scroll bar to its start position after each resize.
			m_ScrollBar.scrollValue = 0f;
		}
	}

	void OnClickClose()
	{
		UIMgr.CloseUI(this);
	}
}
