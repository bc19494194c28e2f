/*
 * Fades either a UIPanel on this object or, if there is none, each child widget relative to its
 * alpha at Awake, so the widgets keep their relative transparency. Awake clamps both ends to 0..1
 * and stores the widgets with nonzero alpha. Widgets whose alpha is zero at Awake are never
 * changed.
 */
using UnityEngine;

/// <summary>
/// Tween the object's alpha.
/// </summary>

public class TweenAlphaEx : UITweener
{
	public float m_AlphaFrom = 1f;
	public float m_AlphaTo;

	UIPanel m_Panel;
	UIWidget[] m_Widgets;
	float[] m_OriAlphas;

	public float alpha
	{
		get
		{
			// Reports the first widget's alpha over its original, so an original 0.5 now at 0.25
			// reads 0.5.
			if(m_Widgets != null){
				for(int i = 0; i < m_Widgets.Length; i ++){
					if(m_OriAlphas[i] != 0.0f){
						return (m_Widgets[i].alpha / m_OriAlphas[i]);
					}
				}	
			}
			if (m_Panel != null)
			{
				return m_Panel.alpha;
			}
			return 0f;
		}
		set
		{
			if(m_Widgets != null){
				for(int i = 0; i < m_Widgets.Length; i ++){
					m_Widgets[i].alpha = value * m_OriAlphas[i];
				}
			}
			else if (m_Panel != null)
			{
				m_Panel.alpha = value;
			}
		}
	}

	void Awake ()
	{
		m_AlphaFrom = CheckAlpha(m_AlphaFrom);
		m_AlphaTo = CheckAlpha(m_AlphaTo);
		m_Panel = GetComponent<UIPanel>();
		if (m_Panel == null){
			UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
			// The first pass counts widgets with nonzero alpha so both arrays are sized exactly.
			int countReal = 0;
			for(int i = 0; i < widgets.Length; i ++){
				if(widgets[i].alpha != 0.0f){
					countReal ++;
				}
			}
			m_Widgets = new UIWidget[countReal];
			m_OriAlphas = new float[countReal];
			UIWidget curWidget = null;
			for(int i = 0, j = 0; i < widgets.Length; i ++){
				curWidget = widgets[i];
				if(curWidget.alpha != 0.0f){
					m_Widgets[j] = curWidget;
					m_OriAlphas[j] = curWidget.alpha;
					j ++;
				}
			}
		}
	}

	/// <summary>
	/// Tween the value.
	/// </summary>
	static public TweenAlphaEx Begin (GameObject go, float duration, float alpha)
	{
		TweenAlphaEx comp = UITweener.Begin<TweenAlphaEx>(go, duration);
		comp.m_AlphaFrom = comp.alpha;
		comp.m_AlphaTo = alpha;
		
		if (duration <= 0f)
		{
			// A duration of zero or less applies the end alpha at once.
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(m_AlphaFrom, m_AlphaTo, factor);
	}
	
	private float CheckAlpha(float alpha){
		if(alpha >= 1.0f){
			return 1.0f;
		}else if(alpha <= 0.0f){
			return 0.0f;
		}else{
			return alpha;
		}
	}
}
