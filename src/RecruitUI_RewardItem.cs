/*
 * One reward row: it shows a title built from the reward's cumulation value, a claim button whose
 * state follows the received flag, and a grid of goods. Clicking claim sends a request with the
 * row's type and level; the button changes only when the server's success message comes back
 * through RecruitUI_Ctrl and the list calls RefreshItem.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Data.Tips;

public class RecruitUI_RewardItem : CacheItemBase
{
	[SerializeField]
	private UILabel m_ItemTitleLabel;

	[SerializeField]
	private UILabel m_RewardBtnLabel;

	[SerializeField]
	private UIImageButton m_RewardBtn;

	[SerializeField]
	private UISimpleGrid m_ItemGrid;

	[SerializeField]
	private GameObject m_ItemPrefab;

	private BindInvCodeRewardInfo m_CurrentInfo;
	private RecruitRewardType m_CurrentRewardType;

	private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

	public BindInvCodeRewardInfo CurrentRewardInfo
	{
		get {return m_CurrentInfo; }
	}

	public void InitRecruitItem(BindInvCodeRewardInfo info,RecruitRewardType rewardType)
	{
		// A null info is ignored, so the row keeps whatever it showed before.
		if(info != null)
		{
			m_CurrentRewardType = rewardType;
			m_CurrentInfo = info;
			if(rewardType == RecruitRewardType.Acclumulate)
			{
				m_ItemTitleLabel.text = SystemTips.GetTipsContent("Recruit_AccumulateRewardTitle",string.Empty,info.m_nCumulation.ToString());
			}
			else if(rewardType == RecruitRewardType.Cycle)
			{
				m_ItemTitleLabel.text = SystemTips.GetTipsContent("Recruit_CycleRewardTitle",string.Empty,info.m_nCumulation.ToString());
			}
			SetRewardButton((RecruitRewardFlag)info.m_nReceivedFlag);

			InitItemList(info.m_listItem,info.m_nMoney);
		}
	}

	public void RefreshItem()
	{
		// Re-reads the flag from the stored info object, so it reflects only updates made to that
		// same object.
		SetRewardButton((RecruitRewardFlag)m_CurrentInfo.m_nReceivedFlag);
	}

	private void SetRewardButton(RecruitRewardFlag flag)
	{
		// Unclaimable and claimable share a label and differ only in enablement; a flag outside
		// these three leaves the button unchanged.
		if(flag == RecruitRewardFlag.UnRecivied)
		{
			m_RewardBtnLabel.text = SystemTips.GetTipsContent("Recruit_Reward_Button_Reward");
			m_RewardBtn.isEnabled = false;
		}
		else if(flag == RecruitRewardFlag.Recivable)
		{
			m_RewardBtnLabel.text = SystemTips.GetTipsContent("Recruit_Reward_Button_Reward");
			m_RewardBtn.isEnabled = true;
		}
		else if(flag == RecruitRewardFlag.HaveReward)
		{
			m_RewardBtnLabel.text = SystemTips.GetTipsContent("Recruit_Reward_Button_HaveReward");
			m_RewardBtn.isEnabled = false;
		}
	}

	private void InitItemList(List<RewardItemElem> itemList,int money)
	{
		if(m_ItemCache == null)
		{
			// The cache is created once and reused; ResetCache clears the previous entries before
			// refilling.
			m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab,m_ItemGrid);
		}

		m_ItemCache.ResetCache();

		if(itemList != null)
		{
			for(int i = 0;i< itemList.Count;i++)
			{
				GlobUI_GoodsItem goodItem = m_ItemCache.OccupyItem();
				if(goodItem != null)
				{
					goodItem.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount,itemList[i].m_nMatune);
				}
			}
		}

		// Money gets its own slot after the goods, e.g. two goods and 500 money fill three slots
		// with money last; zero money adds none.
		if(money != 0)
		{
			GlobUI_GoodsItem moneyItem = m_ItemCache.OccupyItem();
			if(moneyItem != null)
			{
				moneyItem.InitMoney(money);
			}
		}
	}

	private void OnRewardClickEvent()
	{
		if(m_CurrentInfo != null)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_GetInvitationInviterReward(){ m_nType = (byte)m_CurrentRewardType,m_nLevel = m_CurrentInfo.m_nLevel} );
		}
	}
}
