/*
 * Builds and refreshes the popup's list of RecruitUI_RewardItem rows from a byte-keyed reward
 * dictionary, reusing rows through an item cache.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;

public class RecruitUI_RewardItemList : MonoBehaviour
{
	[SerializeField]
	private UIGrid m_RewardItemGrid;

	[SerializeField]
	private GameObject m_RewardItemPrefab;

	private ItemCache<RecruitUI_RewardItem> m_ItemCache;

	public void InitRewardList(RecruitRewardType rewardType,Dictionary<byte,BindInvCodeRewardInfo> rewardData)
	{
		if(m_ItemCache == null)
		{
			// The cache is built on the first call and reused afterwards.
			m_ItemCache = new ItemCache<RecruitUI_RewardItem>(m_RewardItemPrefab,m_RewardItemGrid.transform);
		}
		m_ItemCache.ResetCache();

		// Rows follow the dictionary's enumeration order and null entries are skipped; Reposition
		// lays out the grid after all rows are filled.
		var itor = rewardData.Values.GetEnumerator();
		while(itor.MoveNext())
		{
			BindInvCodeRewardInfo info = itor.Current;
			if(info != null)
			{
				RecruitUI_RewardItem rewardItem = m_ItemCache.OccupyItem();
				if(rewardItem != null)
				{
					rewardItem.InitRecruitItem(info,rewardType);
				}
			}
		}

		m_RewardItemGrid.Reposition();
	}

	public void RefreshRewardItem(RecruitRewardType recruitRewardType,byte level)
	{
		int count = m_ItemCache.ItemList.Count;
		for(int i = 0;i < count;i++)
		{
			RecruitUI_RewardItem item = m_ItemCache.ItemList[i];
			if(item != null)
			{
				// Only active rows whose info has the given level refresh; matching is by level
				// alone.
				if(item.CurrentRewardInfo != null && item.gameObject.activeSelf)
				{
					if(item.CurrentRewardInfo.m_nLevel == level)
					{
						item.RefreshItem();
					}
				}
			}
			else
			{
				Debug.LogError("RecruitUI_RewardItemList RefreshRewardItem failed.RecruitUI_RewardItem can not be null.");
			}
		}
	}
}
