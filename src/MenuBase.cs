/*
 * Places a popup menu beside the mouse cursor when it is enabled. EnableMenu measures the menu's
 * extents in screen space from its top-left, bottom-right and centre transforms. It places the
 * centre so the menu sits on the configured side of the cursor, flips the alignment where the menu
 * would leave the screen, and recomputes the position. It then converts back to world space and
 * toggles the object.
 */
using UnityEngine;

public class MenuBase : MonoBehaviour {

	[SerializeField]
	private Camera				m_Camera;
	[SerializeField]
	private Transform			m_TransTL;
	[SerializeField]
	private Transform			m_TransBR;
	[SerializeField]
	private Transform			m_TransCenter;
	[SerializeField]
	private HorizontalAlignment	m_hAlignment = HorizontalAlignment.Center;
	[SerializeField]
	private VerticalAlignment	m_vAlignment = VerticalAlignment.Center;

	public Transform TransTL
	{
		get { return m_TransTL; }
		set { m_TransTL = value; }
	}

	public Transform TransBR
	{
		get { return m_TransBR; }
		set { m_TransBR = value; }
	}

	public Transform TransCenter
	{
		get { return m_TransCenter; }
		set { m_TransCenter = value; }
	}

	public virtual void EnableMenu(bool isEnable)
	{
		if(isEnable == true)
		{
			Vector3 mouse = Input.mousePosition;            
			// Screen-space corners of the menu, used to measure its extents around the centre.
			Vector3 pos00 = m_Camera.WorldToScreenPoint(m_TransTL.position);
			Vector3 pos11 = m_Camera.WorldToScreenPoint(m_TransBR.position);            
			// Falls back to this object's own transform, and keeps it as the centre from then on.
			if(m_TransCenter == null)
				m_TransCenter = transform;
			Vector3 center = m_Camera.WorldToScreenPoint(m_TransCenter.position);
			
			// w and h are pixel distances from the centre to the left and top edges, and w1 and h1
			// to the right and bottom edges; screen y grows upward. For example, a centre x of 100
			// and a top-left x of 40 give w = 60.
			float w = center.x - pos00.x;
			float w1 = pos11.x - center.x;
			float h = pos00.y - center.y;
			float h1 = center.y - pos11.y;

			HorizontalAlignment _h = m_hAlignment;
			VerticalAlignment _v = m_vAlignment;
			
			Vector3 newPos = Vector3.zero;
			// Left puts the menu's left edge on the cursor, with the centre at mouse + w; Right
			// puts its right edge there, and Center centres it on the cursor. Top likewise puts
			// the top edge at the cursor, so the menu hangs below it.
			switch (_h)
			{
			case HorizontalAlignment.Left:
				newPos.x = mouse.x + w;
				break;
			case HorizontalAlignment.Center:
				newPos.x = mouse.x;
				break;
			case HorizontalAlignment.Right:
				newPos.x = mouse.x - w1;
				break;
			}
			
			switch (_v)
			{
			case VerticalAlignment.Top:
				newPos.y = mouse.y - h;
				break;
			case VerticalAlignment.Center:
				newPos.y = mouse.y;
				break;
			case VerticalAlignment.Bottom:
				newPos.y = mouse.y + h1;
				break;
			}
			
			// Each overflow test uses this first placement. When both horizontal or both vertical
			// tests fire, the later one wins; for example, mouse x 50 with w 60 flips Center to
			// Left, unless the right edge also overflows.
			if (newPos.x - w < 0)
			{
				if (_h == HorizontalAlignment.Right || _h == HorizontalAlignment.Center)
				{
					_h = HorizontalAlignment.Left;
				}
			}
			
			if (newPos.y + h > Screen.height)
			{
				if (_v == VerticalAlignment.Bottom || _v == VerticalAlignment.Center)
				{
					_v = VerticalAlignment.Top;
				}
			}
			
			if (newPos.x + w1 > Screen.width)
			{
				if (_h == HorizontalAlignment.Left || _h == HorizontalAlignment.Center)
				{
					_h = HorizontalAlignment.Right;
				}
			}
			
			if (newPos.y - h1 < 0)
			{
				if (_v == VerticalAlignment.Top || _v == VerticalAlignment.Center)
				{
					_v = VerticalAlignment.Bottom;
				}
			}


			
			// The position is computed again with the possibly flipped alignments.
			newPos = Vector3.zero;
			switch (_h)
			{
			case HorizontalAlignment.Left:
				newPos.x = mouse.x + w;
				break;
			case HorizontalAlignment.Center:
				newPos.x = mouse.x;
				break;
			case HorizontalAlignment.Right:
				newPos.x = mouse.x - w1;
				break;
			}
			
			switch (_v)
			{
			case VerticalAlignment.Top:
				newPos.y = mouse.y - h;
				break;
			case VerticalAlignment.Center:
				newPos.y = mouse.y;
				break;
			case VerticalAlignment.Bottom:
				newPos.y = mouse.y + h1;
				break;
			}

			
			Vector3 worldPos = m_Camera.ScreenToWorldPoint(newPos);
			// Depth comes from the centre transform, so only x and y follow the cursor.
			transform.position = new Vector3(worldPos.x, worldPos.y, m_TransCenter.position.z);
		}

		// Disabling only deactivates the object, without repositioning it.
		gameObject.SetActive(isEnable);
	}

	private enum HorizontalAlignment : byte
	{
		Left = 0,
		Center = 1,
		Right = 2,
	}

	private enum VerticalAlignment : byte
	{
		Top = 0,
		Center = 1,
		Bottom = 2,
	}
}
