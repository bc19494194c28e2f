/*
 * Fills the reward popup's title, optional subtitle and row list for one reward type, and forwards
 * server refreshes to RecruitUI_RewardItemList; the close button only deactivates it.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Activity;

public class RecruitUI_RewardCtrl : MonoBehaviour
{
	[SerializeField]
	private UILabel m_TitleLabel;

	[SerializeField]
	private UILabel m_SubTitleLabel;

	[SerializeField]
	private GameObject m_SubTitleObejct;

	[SerializeField]
	private RecruitUI_RewardItemList m_RewardItemList;

	public void InitRewards(RecruitRewardType rewardType)
	{
		// Accumulate shows a subtitle with the invited-people count; Cycle hides it. An unknown
		// type only logs, leaving labels and rows from the previous call.
		if(rewardType == RecruitRewardType.Acclumulate)
		{
			m_TitleLabel.text = SystemTips.GetTipsContent("Recruit_AccumulateTitle");
			m_SubTitleObejct.SetActive(true);
			m_SubTitleLabel.text = SystemTips.GetTipsContent("Recruit_AccumulateSubTitle",string.Empty,RecruitData.m_nInvitePeopNum.ToString());
			m_RewardItemList.InitRewardList(rewardType,RecruitData.m_AcculumateRewardDic);
		}
		else if(rewardType == RecruitRewardType.Cycle)
		{
			m_TitleLabel.text = SystemTips.GetTipsContent("Recruit_CycleTitle");
			m_SubTitleObejct.SetActive(false);
			m_RewardItemList.InitRewardList(rewardType,RecruitData.m_CycleRewardList);
		}
		else
		{
			Debug.LogWarning("Unknown recruit reward item.Please check it.");
		}
	}

	public void RefreshReward(RecruitRewardType recruitRewardType, byte level)
	{
		// Called from RecruitUI_Ctrl when a claim succeeds.
		m_RewardItemList.RefreshRewardItem(recruitRewardType,level);
	}

	private void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
