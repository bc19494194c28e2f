/*
 * Fills one mission's detail view from plain values: three text labels, the reward button's state
 * and a progress bar. Each serialized reference is optional and is skipped when unassigned.
 */
using UnityEngine;

public class Mission_DataPart : MonoBehaviour 
{	
	[SerializeField]
	UILabel m_txtTitle;
	
	[SerializeField]
	UILabel m_txtDescription;
	
	[SerializeField]
	UILabel m_txtConditions;
	
	[SerializeField]
	UIRoundCornerProcessBar m_ProcessBar;
	
	[SerializeField]
	QuestUI_StateBtn m_btnReward;
	
	[SerializeField]
	UIDraggablePanel m_DesPanel;
	
	[SerializeField]
	UIDraggablePanel m_ConPanel;

    public void Set_DataPart( string strTitle,  string strDescription, string  strConditions, float nRate, PrideLor.Client.Data.Quest.QuestState questState)
    {
        if (m_DesPanel != null)
            m_DesPanel.Scroll(1.0f);
        if (m_ConPanel != null)
            m_ConPanel.Scroll(1.0f);

        if (m_txtTitle != null)
            m_txtTitle.text = strTitle;
        if (m_txtDescription != null)
            m_txtDescription.text = strDescription;
        if (m_txtConditions != null)
            m_txtConditions.text = strConditions;
        if (m_btnReward != null)
            m_btnReward.SetState(questState);
        // nRate goes to CurValue as given; no range check or clamping happens here.
        if (m_ProcessBar != null)
            m_ProcessBar.CurValue = nRate;
    }
}
