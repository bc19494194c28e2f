/*
 * Cycles the label through one, two and three dots, advancing every half second.
 */
using UnityEngine;
using System.Text;

public class LoadingPointLabel : MonoBehaviour
{
	private const float m_Time = 0.5f;

	[SerializeField]
	private UILabel m_LabelPoint;

	private float m_CurTime;
	private int m_CurPoint = 1;

	void Update()
	{
		// m_CurTime starts at 0, so the first frame updates at once. m_CurPoint goes from 1 to 2
		// before display, so two dots show first.
		if (Time.time > m_CurTime)
		{
			m_CurTime = Time.time + m_Time;

			m_CurPoint++;

			if (m_CurPoint > 3)
				m_CurPoint = 1;

			// 刷新点数标签
			SetLabelPoint(m_CurPoint);
		}
	}

	private void SetLabelPoint(int point)
	{
		StringBuilder strPoint = new StringBuilder();
		for (int i = 0; i < point; i++)
		{
			strPoint.Append('.');
		}
		m_LabelPoint.text = strPoint.ToString();
	}
}
