/*
 * Fills one mall share reward row with its description and share text, then reports the vertical
 * space the row takes to the owning mall share UI.
 */
using UnityEngine;
using PrideLor.Client.Network.Activity;

public class ShareUI_MallRewardItem : DragpanelItem
{
	//奖励目标
	[SerializeField]
	private UILabel m_RewardTarget;
	//奖励容器
	[SerializeField]
	private UISimpleGrid m_RewardsGrid;										
	[SerializeField]
	private UILabel m_RewoardContect;
	[SerializeField]
	private UISprite m_BackGround;
	
	[SerializeField]
	private int m_OffectY = 60;
	
	private ActivityUI_MallShare  m_Control;
	
	public void SetRewardLevItem(RewardItemMall info, ActivityUI_MallShare control)
	{
		m_Control = control;
		// The else branch runs only for an empty description while the background is still shown;
		// it hides the background and lifts the content label by 1.1 times the background's
		// height, once per item.
		if (info.m_nRewardDescription != string.Empty || info.m_nRewardDescription.Length > 1)
		{
			m_RewardTarget.text = info.m_nRewardDescription;
		}
		else if (m_BackGround.enabled)
		{
			m_RewardTarget.text = info.m_nRewardDescription;
			m_BackGround.enabled = false;
			Vector3 tempPos = m_RewoardContect.cachedTransform.localPosition;
			tempPos.y = tempPos.y + m_BackGround.transform.localScale.y * 1.1f;
			m_RewoardContect.cachedTransform.localPosition = tempPos;
		}
		
		m_RewoardContect.text = info.m_RewordShareStr;	
		
		// Always counts one grid row: with CellHeight 100 the offset is 80 plus m_OffectY 60,
		// which gives 140.
		Vector3 tempOffect = new Vector3 (0,m_RewardsGrid.CellHeight * 0.8f * 1,0);
		
		tempOffect.y += m_OffectY;
		
		m_Control.SetMallRewardPos(tempOffect);
		
	}
	

}
