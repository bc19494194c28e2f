/*
 * Fills a scrollable help panel with LanternData's title and content, then hides itself when
 * closed.
 */
using UnityEngine;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;

public class LanternNews : MonoBehaviour
{
	[SerializeField] private UIDraggablePanel 	m_DragPanel;
	[SerializeField] private UILabel 			m_LabelNewsTitle;
	[SerializeField] private UILabel 	        m_LabelNewsContent;
    
	//初始化资讯
	public void InitLanternNews()
	{
		m_LabelNewsTitle.text   = LanternData.m_strHelpTitle;
		m_LabelNewsContent.text = LanternData.m_strHelpContent;
		
		// Scrolls back to the panel's starting position after the text changes.
		m_DragPanel.ResetPosition();
	}
	
	//关闭按钮
	private void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
