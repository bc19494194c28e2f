/*
 * Lays out reward entries in a draggable grid using a pooled item cache. Each fill resets the
 * cache, takes one slot per item and then one per nonzero currency amount, and finally resets the
 * panel's scroll position. The cache is built on first use from the prefab, grid and panel, so any
 * InitItemList overload can be called first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;

public class RewardUI_RewardList : MonoBehaviour
{
	/// <summary>
	/// Fills items and gold only; a bound coin count of 0 is passed on, so no bound coin slot is
	/// added.
	/// </summary>
	public void InitItemList(List<RewardItemElem> itemList, int money)
	{
		this.InitItemList(itemList, money, 0);
	}

	public void InitItemList(List<RewardItemElem> itemList, int money, int bindMCoin)
	{
		if (this.m_ItemCache == null)
		{
			this.m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(this.m_Preb, this.m_RewardsGrid, this.m_ParentPanel);
		}
		// Earlier entries are released before the refill, and a null slot from OccupyItem just
		// skips that entry. For example, three items with money 500 and bindMCoin 0 fill four
		// slots: three items, then gold.
		this.m_ItemCache.ResetCache();
		if (itemList != null)
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				GlobUI_GoodsItem globUI_GoodsItem = this.m_ItemCache.OccupyItem();
				if (globUI_GoodsItem != null)
				{
					globUI_GoodsItem.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
				}
			}
		}
		if (money != 0)
		{
			GlobUI_GoodsItem globUI_GoodsItem2 = this.m_ItemCache.OccupyItem();
			if (globUI_GoodsItem2 != null)
			{
				globUI_GoodsItem2.InitMoney(money);
			}
		}
		if (bindMCoin != 0)
		{
			GlobUI_GoodsItem globUI_GoodsItem3 = this.m_ItemCache.OccupyItem();
			if (globUI_GoodsItem3 != null)
			{
				globUI_GoodsItem3.InitMbindcoin(bindMCoin);
			}
		}
		this.m_ParentPanel.ResetPosition();
	}

	public void InitItemList(RewardWndParam m_RewardParam)
	{
		// With a null param the cache is not reset, so the previous entries stay and only the
		// scroll position resets.
		if (m_RewardParam != null)
		{
			List<IItemBriefInfo> rewards = m_RewardParam.Rewards;
			if (this.m_ItemCache == null)
			{
				this.m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(this.m_Preb, this.m_RewardsGrid, this.m_ParentPanel);
			}
			this.m_ItemCache.ResetCache();
			for (int i = 0; i < rewards.Count; i++)
			{
				GlobUI_GoodsItem globUI_GoodsItem = this.m_ItemCache.OccupyItem();
				if (globUI_GoodsItem != null)
				{
					globUI_GoodsItem.InitGlobItem(rewards[i].ItemId, rewards[i].Count, rewards[i].Matune);
				}
			}
			List<RewardMoneyElem> moneyRewardList = m_RewardParam.MoneyRewardList;
			if (moneyRewardList != null)
			{
				for (int j = 0; j < moneyRewardList.Count; j++)
				{
					RewardMoneyElem rewardMoneyElem = moneyRewardList[j];
					// Amounts are narrowed to int, and a zero amount takes no slot.
					int amount = (int)rewardMoneyElem.m_nAmount;
					if (amount != 0)
					{
						GlobUI_GoodsItem moneyGoodsItem = this.m_ItemCache.OccupyItem();
						if (moneyGoodsItem != null)
						{
							if (rewardMoneyElem.m_nCurrencyType == Money_Type.GoldCoin)
							{
								moneyGoodsItem.InitMoney(amount);
							}
							else if (rewardMoneyElem.m_nCurrencyType == Money_Type.MB)
							{
								moneyGoodsItem.InitMcoin(amount);
							}
							else if (rewardMoneyElem.m_nCurrencyType == Money_Type.MBbind)
							{
								moneyGoodsItem.InitMbindcoin(amount);
							}
						}
					}
				}
			}
			// Extra entries are added after the currencies, so they appear last in the grid.
			if (m_RewardParam.m_ExtraDataList.Count > 0)
			{
				this.SetExtraInfoIcon(m_RewardParam.m_type, m_RewardParam.m_ExtraDataList);
			}
		}
		this.m_ParentPanel.ResetPosition();
	}

	/// <summary>
	/// Only LanternEndStageReward has extra icons. Each entry is cast to LanternPieceRewardInfo:
	/// null entries are skipped and an entry of any other type throws.
	/// </summary>
	private void SetExtraInfoIcon(RewardWndType rewardWndType, List<object> extraDataList)
	{
		if (rewardWndType == RewardWndType.LanternEndStageReward)
		{
			LanternPieceRewardInfo lanternPieceRewardInfo = null;
			for (int i = 0; i < extraDataList.Count; i++)
			{
				lanternPieceRewardInfo = (LanternPieceRewardInfo)extraDataList[i];
				if (lanternPieceRewardInfo != null)
				{
					GlobUI_GoodsItem globUI_GoodsItem = this.m_ItemCache.OccupyItem();
					if (globUI_GoodsItem != null)
					{
						globUI_GoodsItem.InitGlobItem(lanternPieceRewardInfo.m_strPieceIconName, lanternPieceRewardInfo.m_strPieceName, lanternPieceRewardInfo.m_PieceCount);
					}
				}
			}
		}
	}

	[SerializeField]
	private UIDraggablePanel m_ParentPanel;

	[SerializeField]
	private UISimpleGrid m_RewardsGrid;

	[SerializeField]
	private GameObject m_Preb;

	private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;
}
