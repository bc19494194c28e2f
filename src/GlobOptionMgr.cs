/*
 * Shows a pop-up list of option items next to a target transform, sizes it to the number of
 * visible items, and keeps it between two screen bounds. Other code registers handlers keyed by
 * byte type. Execute handlers run when an item is clicked, active handlers decide whether an item
 * shows at all, and enable handlers decide whether a shown item is clickable. ShowOption filters
 * the items first, then sizes and places the panel from the visible count, then turns on the
 * content and blocking objects. Clicking an item or the back area hides everything and runs the
 * hide callback passed to the latest ShowOption.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;

public class GlobOptionMgr : MonoBehaviour  {

	[SerializeField]
	private GlobOptionItemBase[] m_OptionArr;
	[SerializeField]
	private GameObject m_GoOptionContent;
	[SerializeField]
	private GameObject m_GoBlocking;

	[SerializeField]
	private UISprite m_SprBg;
	[SerializeField]
	private UIGrid m_Grid;
	[SerializeField]
	private Camera m_Camera;
	[SerializeField]
	private Transform m_TransTLBound;
	[SerializeField]
	private Transform m_TransBRBound;

	[SerializeField]
	private Vector4 m_Padding = Vector4.zero; //Top,Left,Bottom,Right

	private Dictionary<byte, Callback> m_OptionExecuteHandleDic;
	private Dictionary<byte, CallbackReturn<bool>> m_OptionActiveHandleDic;
	private Dictionary<byte, CallbackReturn<bool>> m_OptionEnableHandleDic;

	private Callback m_OnHideCallback;

	/// <summary>
	/// Items must be filtered before CalcPosition, because the background height and the vertical
	/// clamping both depend on the visible count.
	/// </summary>
	public void ShowOption(Transform transTarget, Callback onHide) {
		m_OnHideCallback = onHide;
		byte showCount = ShowOptionItems();
		CalcPosition(showCount, transTarget);
		if (m_GoOptionContent != null) {
			m_GoOptionContent.gameObject.SetActive(true);
		}
		if (m_GoBlocking != null) {
			m_GoBlocking.gameObject.SetActive(true);
		}
	}

	public void RegistExecuteHandle(byte type, Callback cb) {
		if (m_OptionExecuteHandleDic == null) {
			m_OptionExecuteHandleDic = new Dictionary<byte, Callback>();
		}
		// Repeated registrations for one type are chained with +=, so every callback registered
		// for that type runs on click, in registration order.
		if (m_OptionExecuteHandleDic.ContainsKey(type)) {
			m_OptionExecuteHandleDic[type] += cb;
		}
		else {
			m_OptionExecuteHandleDic.Add(type, cb);
		}
	}

	public void RegistActiveHandle(byte type, CallbackReturn<bool> cb) {
		if (m_OptionActiveHandleDic == null) {
			m_OptionActiveHandleDic = new Dictionary<byte, CallbackReturn<bool>>();
		}
		// Unlike execute handlers, only the first active handler for a type is kept and later ones
		// are ignored; enable handlers below follow the same first-wins rule.
		if (!m_OptionActiveHandleDic.ContainsKey(type)) {
			m_OptionActiveHandleDic.Add(type, cb);
		}
	}

	public void RegistEnableHandle(byte type, CallbackReturn<bool> cb) {
		if (m_OptionEnableHandleDic == null) {
			m_OptionEnableHandleDic = new Dictionary<byte, CallbackReturn<bool>>();
		}
		if (!m_OptionEnableHandleDic.ContainsKey(type)) {
			m_OptionEnableHandleDic.Add(type, cb);
		}
	}

	private void OnClickBack() {
		HideOption();
	}

	private void OnClickOption(byte type) {
		if (m_OptionExecuteHandleDic != null && m_OptionExecuteHandleDic.ContainsKey(type)) {
			m_OptionExecuteHandleDic[type]();
		}
		HideOption();
	}

	private void CalcPosition(byte showCount, Transform transTarget) {
		float gridHeight = 0f;
		float gridWidth = 0f;
		if (m_Grid != null) {
			gridHeight = m_Grid.cellHeight * showCount;
			gridWidth = m_Grid.cellWidth;
			m_Grid.transform.localPosition = new Vector3(gridWidth / 2f + m_Padding.w, -m_Grid.cellHeight / 2f - m_Padding.x);
		}
		// For example, cellWidth 200, cellHeight 40, three visible items and padding (10,5,10,5)
		// give gridHeight 120 and a box of 210 by 140.
		Vector3 rangeSize = new Vector3(gridWidth + m_Padding.y + m_Padding.w, gridHeight + m_Padding.x + m_Padding.z, 1f);
		if (m_SprBg != null) {
			m_SprBg.transform.localScale = rangeSize;
		}

		if (m_Camera != null && m_GoOptionContent != null) {
			Vector3 tlBound = m_Camera.WorldToScreenPoint(m_TransTLBound.position);
			Vector3 brBound = m_Camera.WorldToScreenPoint(m_TransBRBound.position);
			
			// The target's local position is offset by the box size and converted to world and
			// then screen space, so wpOffset is the box extent in screen pixels measured from the
			// target.
			Vector3 transLocPos = transTarget.localPosition;
			transLocPos.x += rangeSize.x;
			transLocPos.y += rangeSize.y;
			Vector3 transBRWPos = transTarget.parent.TransformPoint(transLocPos);
			transBRWPos.z = 0f;
			
			Vector3 transParentWPos = transTarget.position;
			transParentWPos.z = 0f;
			Vector3 wpParentScreenPos = m_Camera.WorldToScreenPoint(transParentWPos);
			Vector3 wpOffset = m_Camera.WorldToScreenPoint(transBRWPos) - wpParentScreenPos;
			
			// With bounds at y 600 and 100 and a 140-pixel box: a box taller than the gap is
			// centred between the bounds, a target at 650 drops to 600, and a target at 200 would
			// reach down to 60, so it rises to 240.
			if (tlBound.y - brBound.y < wpOffset.y) { //Y too high to show
				wpParentScreenPos.y = (tlBound.y + brBound.y + wpOffset.y) / 2f;
			}
			else if (wpParentScreenPos.y > tlBound.y) {
				wpParentScreenPos.y = tlBound.y;
			}
			else if (wpParentScreenPos.y - wpOffset.y < brBound.y) {
				wpParentScreenPos.y = brBound.y + wpOffset.y;
			}
			
			// Horizontally the left edge is clamped first, and only when it is already inside is
			// the right edge checked and the box pushed left.
			if (wpParentScreenPos.x < tlBound.x) {
				wpParentScreenPos.x = tlBound.x;
			}
			else if (wpParentScreenPos.x + wpOffset.x > brBound.x) {
				wpParentScreenPos.x = brBound.x - wpOffset.x;
			}
			
			// The screen z comes from the target's zero-depth point, and the content keeps its own
			// z, so only x and y move.
			Vector3 wpParentPos = m_Camera.ScreenToWorldPoint(wpParentScreenPos);
			Vector3 worldPos = m_GoOptionContent.transform.position;
			worldPos.x = wpParentPos.x;
			worldPos.y = wpParentPos.y;
			m_GoOptionContent.transform.position = worldPos;
		}
	}

	/// <summary>
	/// Shows the option items.
	/// </summary>
	/// <returns>How many items need to show.</returns>
	private byte ShowOptionItems() {
		byte showCount = 0;
		if (m_OptionArr != null) {
			GlobOptionItemBase currItem = null;
			bool isEnable = true;
			bool isActive = true;
			byte currItemType = 0;
			// With no handler registered for a type, the item counts as shown and enabled; null
			// slots are skipped and not counted.
			for (byte i=0; i<m_OptionArr.Length; ++i) {
				currItem = m_OptionArr[i];
				if (currItem != null) {
					currItemType = currItem.OptionType;
					//Check if item need to be shown
					isActive = true;
					if (m_OptionActiveHandleDic != null && m_OptionActiveHandleDic.ContainsKey(currItemType)) {
						isActive = m_OptionActiveHandleDic[currItemType]();
					}
					
					if (isActive) { //Show item on grid
						//Check if item availabe
						isEnable = true;
						if (m_OptionEnableHandleDic != null && m_OptionEnableHandleDic.ContainsKey(currItemType)) {
							isEnable = m_OptionEnableHandleDic[currItemType]();
						}
						
						currItem.ShowItem(isEnable, OnClickOption);
						showCount++;
					}
					else { //Hide item from grid
						currItem.Hide();
					}
				}
			}
		}
		
		if (m_Grid != null) {
			m_Grid.repositionNow = true;
		}
		
		return showCount;
	}

	private void HideOption() {
		if (m_GoOptionContent != null) {
			m_GoOptionContent.SetActive(false);
		}
		if (m_GoBlocking != null) {
			m_GoBlocking.SetActive(false);
		}
		// The hide callback is kept after it runs, so a later hide fires it again unless
		// ShowOption has replaced it.
		if (m_OnHideCallback != null) {
			m_OnHideCallback();
		}
	}
}
