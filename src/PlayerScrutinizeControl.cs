/*
 * Orbits and zooms the target player's UI role camera from drag and pinch input. The state is two
 * fractions clamped to 0..1 plus an accumulated yaw: m_xDistance sets zoom between the near and
 * far points, and m_yDistance sets height. Setting TargetPlayer derives the fractions from the
 * camera's current position. Each drag then rebuilds the whole camera pose from them in
 * RePosition.
 */
using UnityEngine;

public class PlayerScrutinizeControl : MonoBehaviour
{
	[SerializeField]
	private bool m_CanScale = true;
	[SerializeField]
	private bool m_CanMove = true;

	private PlayerBase m_TargetPlayer;
	private Quaternion m_BeginRotation = new Quaternion(0, 0, 0, 0);

	private Vector3 m_Near = new Vector3(0f, 1.17f, 2.1f);
	private Vector3 m_Far = new Vector3(0f, 2.22f, 10f);
	private Vector3 m_Top = new Vector3(0f, 1.6f, 2f);
	private Vector3 m_Bottom = new Vector3(0f, 0.37f, 2.2f);
	/// <summary>
	/// Pixels of drag or pinch that move a fraction across its whole 0 to 1 range.
	/// </summary>
	private float m_Vertical = 100f;

	private Camera m_ca;
	private float m_xDistance;
	private float m_yDistance;
	private float m_Rotation;
	private float m_MultiTouchDistance;

	public PlayerBase TargetPlayer
	{
		get{return m_TargetPlayer;}
		set
		{
			m_TargetPlayer = value;
			InitScrutinize();
		}
	}

	private void InitScrutinize()
	{
		if (TargetPlayer != null) 
		{
			m_ca = m_TargetPlayer.UIRoleCamera.camera;
			m_BeginRotation = m_ca.transform.localRotation;
			// The zoom fraction is the camera's distance from m_Near over the near-to-far
			// distance.
			m_xDistance = Vector3.Distance(m_Near, TargetPlayer.UIRoleCamera.transform.localPosition) / Vector3.Distance(m_Near, m_Far);
			// Built only from fixed points, so height always starts at about 0.65 (0.806 / 1.246).
			m_yDistance = Vector3.Distance(m_Bottom, m_Near) / Vector3.Distance(m_Bottom, m_Top);
		}
		else
		{
			m_ca = null;
			m_BeginRotation = new Quaternion(0, 0, 0, 0);
			m_xDistance = 0;
			m_yDistance = 0;
		}

		m_Rotation = 0;
		m_MultiTouchDistance = 0;
	}

	private void OnPress(bool bPress)
	{
		if (TargetPlayer != null) 
		{
			if (bPress && Input.touchCount > 1)
			{
				m_MultiTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
			}
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (TargetPlayer != null) 
		{
			if (Input.touchCount > 1)
			{
				if(m_CanScale)
				{
					float distance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
					// Spreading the fingers shrinks this value and moves the camera nearer; a
					// 100-pixel change spans the full range.
					m_xDistance += ((m_MultiTouchDistance - distance) / m_Vertical);
					m_MultiTouchDistance = distance;
				}
			}
			else if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
			{
				m_Rotation += delta.x;
			}
			else
			{
				if(m_CanMove)
				{
					float value = delta.y;
					// Dragging up lowers the camera toward m_Bottom.
					m_yDistance -= (value / m_Vertical);
				}
			}
			RePosition();
		}
	}

	private void RePosition()
	{
		m_xDistance = Mathf.Clamp(m_xDistance, 0.0f, 1.0f);
		m_yDistance = Mathf.Clamp(m_yDistance, 0.0f, 1.0f);
		
		Vector3 FarY = Vector3.Lerp (m_Top, m_Far, m_xDistance);
		// At zoom 1 both ends are m_Far, so height has no effect; at zoom 0 the camera moves
		// between m_Bottom and m_Top.
		Vector3 NearY = Vector3.Lerp (m_Bottom, m_Far, m_xDistance);
		m_ca.transform.localPosition = Vector3.Lerp (NearY, FarY, m_yDistance);
		
		// The starting rotation is restored each time, so m_Rotation is an absolute yaw in degrees
		// around the player's vertical axis.
		m_ca.transform.localRotation = m_BeginRotation;
		m_ca.transform.RotateAround (TargetPlayer.transform.position, Vector3.up, m_Rotation);
	}
}
