/*
 * Counts down from 3600 seconds while the label is enabled and shows only the seconds part, so
 * 125.7 seconds left shows 05; updates stop once the time reaches zero.
 */
using UnityEngine;

public class ShowCountDown : MonoBehaviour {
    [SerializeField]
    private UILabel m_LabelHintTime = null;

    private float mEndWaitingTime = 3600f;

	void Update () {
        if (m_LabelHintTime.enabled && mEndWaitingTime > 0)
        {
            mEndWaitingTime -= Time.deltaTime;
            int time = ((int)mEndWaitingTime) % 60;
            m_LabelHintTime.text = time.ToString("d2");
        }
	}
}
