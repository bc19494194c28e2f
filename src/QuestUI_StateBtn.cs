/*
 * Sets a quest button's label text, label color and clickability from a quest state, and records
 * the state in m_CurState for other code to read. The accept text with an enabled button is the
 * default.
 */
using UnityEngine;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Data.Tips;

public class QuestUI_StateBtn : MonoBehaviour {
	
	[SerializeField]
	private UILabel m_TxtLabel;
	
	[SerializeField] 
	private UIImageButton m_SelfImageButton;
	
	[SerializeField]
	private Color m_EnableColor = Color.white;
	
	[SerializeField]
	private Color m_DisableColor = Color.white;
	
	[HideInInspector]
	public QuestState m_CurState = QuestState.UnAccept;
	
	public void SetState(QuestState qState)
	{
		string strBtnText = SystemTips.GetTipsContent("Quest_AcceptQuest");
		
		m_SelfImageButton.isEnabled = true;
		Color curColor = m_EnableColor;
		// UnAward keeps the button enabled with the prize text. Doing shows the same text but
		// disabled. HaveAward shows the already-rewarded text, disabled. Any other state keeps the
		// accept defaults.
		switch (qState)
		{
		case QuestState.UnAward:
			strBtnText = SystemTips.GetTipsContent("Quest_AcceptPrize");
			break;
		case QuestState.Doing:
			strBtnText = SystemTips.GetTipsContent("Quest_AcceptPrize");
			m_SelfImageButton.isEnabled = false;
			curColor = m_DisableColor;
			break;
		case QuestState.HaveAward:
			strBtnText = SystemTips.GetTipsContent("Quest_HaveReward");
			m_SelfImageButton.isEnabled = false;
			curColor = m_DisableColor;
			break;
		}
		
		m_TxtLabel.color = curColor;
		m_TxtLabel.text = strBtnText;
		m_CurState = qState;
	}
}
