/*
 * One timeline entry. InitScheduleItem sets its title and data labels and resets it to unselected,
 * and SetItemIsSelect shows exactly one of its two backgrounds.
 */
using UnityEngine;

public class CatWalkMainUI_ScheduleItem : MonoBehaviour {

	[SerializeField] private GameObject		m_picNormalBG;
	[SerializeField] private GameObject		m_picSelectBG;
	[SerializeField] private UILabel		m_txtTitle;
	[SerializeField] private UILabel		m_txtData;

	public void InitScheduleItem (string strTitle, string strData) {
		m_txtTitle.text = strTitle;
		m_txtData.text = strData;

		SetItemIsSelect (false);
	}

	public void SetItemIsSelect (bool isSelect) {
		m_picNormalBG.SetActive (!isSelect);
		m_picSelectBG.SetActive (isSelect);
	}
}
