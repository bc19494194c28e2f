/*
 * Pins the scroll bar to value 1 while its alpha is above zero and to 0 otherwise, rechecked on
 * alpha or input changes.
 */
using UnityEngine;

// 输入框文本对齐适配
public class InputTextAdjust : MonoBehaviour
{
	[SerializeField]
	private UIScrollBar m_ScrollBar;

	void Awake()
	{
		m_ScrollBar.onAlphaChange = (scrollbar) =>
		{
			// 修改文本位置
			AdjustPanelPosition();
		};
	}

	void OnInputChanged(UIInput input)
	{
		AdjustPanelPosition();
	}

	private void AdjustPanelPosition()
	{
		// 滚动条可见时充满
		if (m_ScrollBar.alpha > 0)
			m_ScrollBar.scrollValue = 1;
		else
			m_ScrollBar.scrollValue = 0;
	}
}
