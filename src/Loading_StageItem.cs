/*
 * One player's name label and fill bar on the stage loading screen; Loading_StageCtrl resets,
 * names, updates and hides it.
 */
using UnityEngine;

public class Loading_StageItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_NameLabel;
	[SerializeField]
	private UISprite m_ProgressSprite;

	// 当前进度
	[HideInInspector]
	public byte m_CurProgressVal;

	void Start()
	{
		GlobalFunc.SetFont(gameObject);

		// 设置默认填充量
		m_ProgressSprite.fillAmount = 0;
	}

	// 刷新进度
	public void RefreshProgress(byte progressVal)
	{
		// Progress is a percentage: 50 gives a fill of 0.5 and 100 a full bar.
		m_ProgressSprite.fillAmount = progressVal / 100f;
		m_CurProgressVal = progressVal;
	}

	// 刷新名字
	public void RefreshName(string strName)
	{
		m_NameLabel.text = strName;
	}

	// 重置数据
	public void ResetData()
	{
		gameObject.SetActive(true);
		m_NameLabel.text = string.Empty;
		m_ProgressSprite.fillAmount = 0;
	}

	// 隐藏
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
