/*
 * Writes the current and total page into a label and plays a short pop animation on the content.
 * ShowPage scales the content up to m_ShowScale. When that tween completes, OnCompleteShow waits
 * m_HideDelay seconds and scales it back to m_HideScale.
 */
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class ItemCountPage : MonoBehaviour, IUpdatePageHandler
{
	[SerializeField]
	private GameObject m_GoContent;

	[SerializeField]
	private UILabel m_LblPage;


	[SerializeField]
	private float m_ShowDelay;

	[SerializeField]
	private Vector3 m_ShowScale = Vector3.one;

	[SerializeField]
	private float m_ShowTime = 0.7f;

	[SerializeField]
	private iTween.EaseType m_ShowType = iTween.EaseType.easeOutBounce;

	[SerializeField]
	private Vector3 m_HideScale = Vector3.one;

	[SerializeField]
	private float m_HideTime = 0.4f;

	[SerializeField]
	private float m_HideDelay = 0.8f;

	[SerializeField]
	private iTween.EaseType m_HideType = iTween.EaseType.easeInBack;

	// Use this for initialization
	void Start()
	{
		// A zero vector set in the Inspector is replaced here. The hidden scale becomes 0.001 on
		// each axis rather than zero.
		if (m_ShowScale == Vector3.zero)
		{
			m_ShowScale = Vector3.one;
		}

		if (m_HideScale == Vector3.zero)
		{
			m_HideScale = Vector3.one * 0.001f;
		}

		if (m_GoContent != null)
		{
			// The content starts at the hidden scale, so it stays out of sight until ShowPage
			// runs.
			m_GoContent.transform.localScale = m_HideScale;
		}
	}

	public void OnUpdatePage(int curPage, int totalPage)
	{
		if (m_LblPage != null)
		{
			m_LblPage.text = GetPage(curPage, totalPage);
		}
	}

	/// <summary>
	/// 显示
	/// </summary>
	public void ShowPage()
	{
		if (m_GoContent != null)
		{
			// Stopping running tweens first means repeated calls restart the animation from the
			// current scale instead of stacking tweens.
			iTween.Stop(m_GoContent);
			iTween.ScaleTo(m_GoContent,
			               iTween.Hash(
				               "scale", m_ShowScale,
				               "time", m_ShowTime,
				               "delay", m_ShowDelay,
				               "easetype", m_ShowType,
				               "oncomplete", "OnCompleteShow",
				               "oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// 显示完成回调函数
	/// </summary>
	private void OnCompleteShow()
	{
		if (m_GoContent != null)
		{
			iTween.ScaleTo(m_GoContent,
			               iTween.Hash(
				               "scale", m_HideScale,
				               "time", m_HideTime,
				               "delay", m_HideDelay,
				               "easetype", m_HideType,
				               "oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// 获得页
	/// </summary>
	/// <returns></returns>
	protected virtual string GetPage(int curPage, int totalPage)
	{
		// Fills the "All_Progress" tip with both numbers as text; for page 2 of 5 it passes "2"
		// and "5". Subclasses can override this method to use another format.
		return SystemTips.GetTipsContent("All_Progress", null,
		                                 curPage.ToString(),
		                                 totalPage.ToString());
	}
}
