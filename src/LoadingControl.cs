/*
 * Reference-counted loading screen kept across scenes. Each SHOW_LOADING true adds a user and each
 * false removes one. The object is inactive whenever the count is zero. HIDE_VIOLENTLY clears the
 * count and hides it at once.
 */
using UnityEngine;

using PrideLor.Client.Common.Messengers;

public class LoadingControl : MonoBehaviour
{
	// 引用计数
	private int m_nInUsing;

	void Awake()
	{
		// 跨场景存在
		DontDestroyOnLoad(gameObject);

		// 默认不显示
		gameObject.SetActive(false);
		
		Messenger<bool>.AddListener("SHOW_LOADING", ShowLoading);
		Messenger.AddListener("HIDE_VIOLENTLY", HideViolently);
	}

	void OnDestroy()
	{
		Messenger<bool>.RemoveListener("SHOW_LOADING", ShowLoading);
		Messenger.RemoveListener("HIDE_VIOLENTLY", HideViolently);
	}

	#region Logic Functions

	private void ShowLoading(bool bShow)
	{
		if (bShow)
			ShowOne();
		else
			HideOne();
	}

	// 强制隐藏
	private void HideViolently()
	{
		HideAll();
	}

	// 显示一下
	private void ShowOne()
	{
		if (m_nInUsing > 0)
		{
			// 引用计数增加
			m_nInUsing++;
		}
		else
		{
			// 显示读条界面
			gameObject.SetActive(true);

			// 设置当前使用人数
			m_nInUsing = 1;
		}
	}

	// 隐藏一下
	private void HideOne()
	{
		if (m_nInUsing > 0)
		{
			// 引用计数减少
			m_nInUsing--;
		}
	
		// Example: two shows and then three hides leave the count at 0, not -1, because a hide at
		// zero does not decrement.
		if (m_nInUsing <= 0)
		{
			// 引用计数为零，隐藏读条界面
			gameObject.SetActive(false);
		}
	}

	// 隐藏所有
	private void HideAll()
	{
		// 引用计数归零
		m_nInUsing = 0;

		// 隐藏界面
		gameObject.SetActive(false);
	}

	#endregion
}
