/*
 * Fills one rank row. The score type uses the rank, name and score labels. The inspire type uses
 * the second name label and an inspire-count tip. Each branch blanks the other branch's labels, so
 * a reused row keeps no old text, and a null info or hiding the item blanks every label.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeBoardItem : DragpanelItem
{
	#region ui control

	[SerializeField] private UILabel			m_LabelRank;

	[SerializeField] private UILabel			m_LabelName;

	[SerializeField] private UILabel			m_LabelNameOther;

	[SerializeField] private UILabel			m_LabelScore;

	[SerializeField] private UILabel			m_LabelInspireCount;

	#endregion

	#region DragpanelItem function

	public override void OnHideItem()
	{
		base.OnHideItem();

		ClearRank();
	}

	#endregion

	#region public function

	public void UpdateRank(ChallengeRankInfo rankInfo)
	{
		if (rankInfo != null)
		{
			// Rank types other than score and inspire leave every label as it was.
			if(rankInfo.m_nRankType == (byte)EChallengeRankType.Score)
			{
				m_LabelRank.text = rankInfo.m_nRank.ToString();
				m_LabelName.text = rankInfo.m_strRoleName;
				m_LabelNameOther.text = string.Empty;
				m_LabelScore.text = rankInfo.m_nScore.ToString();
				m_LabelInspireCount.text = string.Empty;
			}
			else if(rankInfo.m_nRankType == (byte)EChallengeRankType.Inspire)
			{
				m_LabelRank.text = string.Empty;
				m_LabelName.text = string.Empty;
				m_LabelNameOther.text = rankInfo.m_strRoleName;
				m_LabelScore.text = string.Empty;
				m_LabelInspireCount.text = SystemTips.GetTipsContent("Challenge_InspireRank", string.Empty, rankInfo.m_nInspireCount.ToString());
			}
		}
		else
		{
			ClearRank();
		}
	}

	private void ClearRank()
	{
		m_LabelRank.text = string.Empty;
		m_LabelName.text = string.Empty;
		m_LabelNameOther.text = string.Empty;
		m_LabelScore.text = string.Empty;
		m_LabelInspireCount.text = string.Empty;
	}

	#endregion
}
