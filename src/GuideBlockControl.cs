/*
 * Masks the screen outside one rectangle with four blocks under m_BlockRoot, seen through a camera
 * that is active only while the mask shows. The instance stores itself in s_GuideBlock in Awake
 * and survives scene loads. The static ShowBlock and HideBlock forward to it, so it must exist
 * before either is called. Start records each block's layout, ToWait resizes the blocks from a
 * screen rectangle, and ToHide restores the recorded layout.
 */
using UnityEngine;
using System.Collections;

public class GuideBlockControl : MonoBehaviour
{
	[SerializeField]
	private Camera m_MainCamera;
	[SerializeField]
	private Transform m_BlockRoot;

	[SerializeField]
	private Transform m_BlockTop;
	[SerializeField]
	private Transform m_BlockButtom;
	[SerializeField]
	private Transform m_BlockLeft;
	[SerializeField]
	private Transform m_BlockRight;

	private static GuideBlockControl s_GuideBlock;

	private Vector3 m_OriBlockPos_T = Vector3.zero;
	private Vector3 m_OriBlockScale_T = Vector3.one;
	private Vector3 m_OriBlockPos_B = Vector3.zero;
	private Vector3 m_OriBlockScale_B = Vector3.one;
	private Vector3 m_OriBlockPos_L = Vector3.zero;
	private Vector3 m_OriBlockScale_L = Vector3.one;
	private Vector3 m_OriBlockPos_R = Vector3.zero;
	private Vector3 m_OriBlockScale_R = Vector3.one;

	void Awake()
	{
		s_GuideBlock = this;

		DontDestroyOnLoad(gameObject);

		m_MainCamera.gameObject.SetActive(false);
	}

	void Start()
	{
		m_OriBlockPos_T = m_BlockTop.localPosition;
		m_OriBlockScale_T = m_BlockTop.localScale;

		m_OriBlockPos_B = m_BlockButtom.localPosition;
		m_OriBlockScale_B = m_BlockButtom.localScale;

		m_OriBlockPos_L = m_BlockLeft.localPosition;
		m_OriBlockScale_L = m_BlockLeft.localScale;

		m_OriBlockPos_R = m_BlockRight.localPosition;
		m_OriBlockScale_R = m_BlockRight.localScale;
	}

	void OnDestroy()
	{
		s_GuideBlock = null;
	}

	// 显示引导块
	public static void ShowBlock(Vector3 screenTL, Vector3 screenBR)
	{
		s_GuideBlock.ToShow(screenTL, screenBR);
	}

	// 隐藏引导块
	public static void HideBlock()
	{
		s_GuideBlock.ToHide();
	}

	#region Logic Functions

	private void ToShow(Vector3 screenTL, Vector3 screenBR)
	{
		m_MainCamera.gameObject.SetActive(true);

		StartCoroutine(ToWait(screenTL, screenBR));
	}

	IEnumerator ToWait(Vector3 screenTL, Vector3 screenBR)
	{
		// The conversion runs at the end of the frame in which ToShow activated the camera.
		yield return new WaitForEndOfFrame();

		// 屏幕坐标转为本地坐标
		Vector3 localTL = m_BlockRoot.InverseTransformPoint(m_MainCamera.ScreenToWorldPoint(screenTL));
		Vector3 localBR = m_BlockRoot.InverseTransformPoint(m_MainCamera.ScreenToWorldPoint(screenBR));
		localTL.z = 0;
		localBR.z = 0;

		// 记录目标区域中心点位置
		Vector3 showCenter = (localTL + localBR) / 2f;

		m_BlockTop.localPosition = m_OriBlockPos_T;
		// Example: with localTL (-100, 200) and localBR (100, -50), the top height is 720 - 200 +
		// 1 = 521 and the bottom height is 720 - 50 + 1 = 671. The left width is 1200 - 100 + 1 =
		// 1101 and the right width is 1200 - 100 + 1 = 1101. Both side blocks are 250 tall and
		// centred at y = 75.
		m_BlockTop.localScale = new Vector3(m_OriBlockScale_T.x, 720 - localTL.y + 1, m_OriBlockScale_T.z);

		m_BlockButtom.localPosition = m_OriBlockPos_B;
		m_BlockButtom.localScale = new Vector3(m_OriBlockScale_B.x, 720 + localBR.y + 1, m_OriBlockScale_B.z);

		// Side blocks take the target's height and sit at its vertical centre.
		m_BlockLeft.localPosition = new Vector3(m_OriBlockPos_L.x, showCenter.y, m_OriBlockPos_L.z);
		m_BlockLeft.localScale = new Vector3(1200 + localTL.x + 1, localTL.y - localBR.y, m_OriBlockScale_L.z);

		m_BlockRight.localPosition = new Vector3(m_OriBlockPos_R.x, showCenter.y, m_OriBlockPos_R.z);
		m_BlockRight.localScale = new Vector3(1200 - localBR.x + 1, localTL.y - localBR.y, m_OriBlockScale_R.z);
	}

	private void ToHide()
	{
		// 复原位置和缩放大小
		m_BlockTop.localPosition = m_OriBlockPos_T;
		m_BlockTop.localScale = m_OriBlockScale_T;

		m_BlockButtom.localPosition = m_OriBlockPos_B;
		m_BlockButtom.localScale = m_OriBlockScale_B;

		m_BlockLeft.localPosition = m_OriBlockPos_L;
		m_BlockLeft.localScale = m_OriBlockScale_L;

		m_BlockRight.localPosition = m_OriBlockPos_R;
		m_BlockRight.localScale = m_OriBlockScale_R;

		m_MainCamera.gameObject.SetActive(false);
	}

	#endregion
}
