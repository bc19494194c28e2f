/*
 * Shows a progress value as a percent label and a fill sprite. With a positive fill time, Update
 * animates pending additions at one full bar per m_FillTime seconds. Otherwise additions apply at
 * once. In both cases the value wraps past zero when it passes full.
 */
using UnityEngine;

public class UIProgressWithText : MonoBehaviour {
	[SerializeField]
	private UILabel m_LabelValue;
	[SerializeField]
	private UISprite m_SpriteProgress;
	[SerializeField]
	private float m_FillTime = 1;

	private float m_CurCount;
	private float m_FullCount;
	private float m_AddCount;

	void Update()
	{
		if(m_FillTime > 0 && m_AddCount > 0)
		{
			// With full 100 and fill time 2, each frame adds deltaTime times 50, capped by what is
			// still pending.
			float tempAddCount = Time.deltaTime * m_FullCount / m_FillTime;
			if(tempAddCount > m_AddCount)
			{
				tempAddCount = m_AddCount;
			}
			m_CurCount  += tempAddCount;
			// This wraps in the frame that goes past full, the add's last frame too.
			if(m_CurCount > m_FullCount)
			{
				m_CurCount -= m_FullCount;
			}
			RefreshCount();
			m_AddCount -= tempAddCount;
		}
	}

	public void InitProgress(float curCount,float fullCount)
	{
		m_CurCount = curCount;
		m_FullCount = fullCount;
		RefreshCount();
	}

	public void AddProgress(float count)
	{
		if(m_FillTime > 0)
		{
			m_AddCount += count;
		}
		else
		{
			m_CurCount += count;
			// Without animation the value is reduced modulo full at once: adding 250 to 30 with
			// full 100 leaves 80.
			m_CurCount -= (int)(m_CurCount/m_FullCount)*m_FullCount;
			RefreshCount();
		}
	}

	private void RefreshCount()
	{
		// The rate is clamped to 0..1, so the label never reads above 100%.
		float tempRate = Mathf.Clamp01(m_CurCount/m_FullCount);
		if(m_LabelValue != null)
		{
			m_LabelValue.text = ((int)(tempRate*100)).ToString()+"%";
		}
		if(m_SpriteProgress != null)
		{
			m_SpriteProgress.fillAmount = tempRate;
		}
	}
}
