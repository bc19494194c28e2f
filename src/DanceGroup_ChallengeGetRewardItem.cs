/*
 * One row of the reward list. It keeps its storey and the reward control, and sends a
 * single-storey claim through that control when its button is clicked. Hiding the row clears both
 * values.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;

public class DanceGroup_ChallengeGetRewardItem : DragpanelItem
{
	#region ui control

	[SerializeField] private UILabel			m_LabelStoreyIndex;

	#endregion

	#region local value

	private DanceGroup_ChallengeGetReward		m_Control;

	private int m_nCurStoreyIndex;

	#endregion

	#region DragpanelItem function

	public override void OnHideItem()
	{
		ClesrGetRewardItem();
	}

	#endregion

	#region public function

	public void SetGetRewardItem(int storeyIndex, DanceGroup_ChallengeGetReward control)
	{
		m_Control = control;

		m_nCurStoreyIndex = storeyIndex;

		m_LabelStoreyIndex.text = SystemTips.GetTipsContent("Challenge_Storey", string.Empty, storeyIndex.ToString());
	}

	public void ClesrGetRewardItem()
	{
		m_Control = null;
		
		m_nCurStoreyIndex = 0;

		m_LabelStoreyIndex.text = null;
	}

	#endregion

	#region ui event 

	private void OnClickGetRewardBtn()
	{
		// A row that was hidden and not set again has no control, so it ignores clicks.
		if (m_Control != null)
		{
			m_Control.RequestGetReward(m_nCurStoreyIndex);
		}
	}

	#endregion
}
