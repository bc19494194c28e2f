/*
 * Fills one studio share reward row with its description, a grid of reward icons and the vertical
 * space it needs. SetRewardLevItem counts the icons and turns that count into grid rows. It hands
 * the resulting height to the owning ShareUI_StudioRewordControl, which moves its placement cursor
 * down for the next row. It then fills the grid from a reusable icon cache.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

public class ShareUI_StudioRewardItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_RewardTarget;
	[SerializeField]
	private UISimpleGrid m_RewardsGrid;
	[SerializeField]
	private GameObject m_ItemPrefab;
	[SerializeField]
	private UISprite m_BackGround;
	
	private ShareUI_StudioRewordControl  m_Control;
	private DragpanelItemCache<GlobUI_GoodsItem>	m_ItemCache;
	
	[SerializeField]
	private int m_OffectY = 80;
	public void SetRewardLevItem(RewardItemStudio info, ShareUI_StudioRewordControl control)
	{
		m_Control = control;
		// Only an empty description while the background is still shown reaches the else branch,
		// which hides the background and raises the grid by the background's height, once per
		// item.
		if (info.m_nRewardDescription != string.Empty || info.m_nRewardDescription.Length > 1)
		{
			m_RewardTarget.text = info.m_nRewardDescription;
		}
		else if (m_BackGround.enabled)
		{
			m_RewardTarget.text = info.m_nRewardDescription;
			m_BackGround.enabled = false;
			m_RewardsGrid.transform.localPosition = new Vector3(m_RewardsGrid.transform.localPosition.x,
				m_RewardsGrid.transform.localPosition.y + m_BackGround.transform.localScale.y,
				m_RewardsGrid.transform.localPosition.z);
		}
		
		m_RewardTarget.text = info.m_nRewardDescription;
		
		int itemCount = GetRewardItemCount(info.m_ListStudioReward);
		
		// Ceiling division of icons by icons per line: 7 icons with MaxPerLine 4 give 1, plus 1
		// for the remainder, so 2 rows and an offset of CellHeight * 1.6 plus m_OffectY.
		int fillStep = itemCount / m_RewardsGrid.MaxPerLine;
		if(itemCount %  m_RewardsGrid.MaxPerLine != 0)
			fillStep = fillStep + 1;
		
		Vector3 tempOffect = new Vector3 (0,m_RewardsGrid.CellHeight * 0.8f * fillStep,0);
		
		tempOffect.y += m_OffectY;
		
		m_Control.SetStudioRewardPos(tempOffect);
		
		InitItemList(info.m_ListStudioReward);
	}
	
	private int GetRewardItemCount(List<RewardItemAndMoney> rewardList)
	{
		// Each reward group adds its item count, plus one for a positive coin amount and one for a
		// positive bound-coin amount.
		int sum = 0;
		for (int i = 0; i < rewardList.Count; i++)
		{
			sum += rewardList[i].m_ListRewardItems.Count;
			if (rewardList[i].m_nMoney > 0)
				sum++;
			if (rewardList[i].m_nBindMoney > 0)
				sum++;
		}
		
		return sum;
	}
	
	private void InitItemList(List<RewardItemAndMoney> rewardList)
	{
		if (m_ItemCache == null) {
			m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
		}

		m_ItemCache.ResetCache();
		for(int i = 0;i < rewardList.Count;i++)
		{
			RewardItemAndMoney curReward = rewardList[i];
			
			for(int j = 0;j < curReward.m_ListRewardItems.Count;j++)
			{
				GlobUI_GoodsItem infoItem = m_ItemCache.OccupyItem();
				// When OccupyItem returns null, that icon is skipped without any message.
				if(infoItem != null){
					infoItem.InitGlobItem(curReward.m_ListRewardItems[j].m_nItemID
						,curReward.m_ListRewardItems[j].m_nCount
						,curReward.m_ListRewardItems[j].m_nMatune);
					// Every icon of a group, its coin icons included, is flagged as a VIP reward
					// when the group's m_nRewardType is above 0.
					if(curReward.m_nRewardType > 0)
					{
						infoItem.IsVipReward = true;
					}else {
						infoItem.IsVipReward = false;
					}
				}
			}
			
			if(curReward.m_nMoney > 0){
				GlobUI_GoodsItem moneyItem = m_ItemCache.OccupyItem();
				if(moneyItem != null){
					moneyItem.InitMoney(curReward.m_nMoney);
					if(curReward.m_nRewardType > 0)
					{
						moneyItem.IsVipReward = true;
					}
					else {
						moneyItem.IsVipReward = false;
					}
				}
			}
			
			if(curReward.m_nBindMoney != 0){
				GlobUI_GoodsItem mBindcoinItem = m_ItemCache.OccupyItem();
				if(mBindcoinItem != null){
					mBindcoinItem.InitMbindcoin(curReward.m_nBindMoney);
					if(curReward.m_nRewardType > 0)
					{
						mBindcoinItem.IsVipReward = true;
					}
					else{
						mBindcoinItem.IsVipReward = false;
					}
				}
			}
		}
	}
}
