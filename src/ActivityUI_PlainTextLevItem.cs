/*
 * Fills one reward tier with its title, a grid of reward goods and an optional money entry. It
 * reports the tier's height back to the control so the next tier is placed below it.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

public class ActivityUI_PlainTextLevItem : DragpanelItem
{
	[SerializeField]
	UILabel m_LevTitle;
	[SerializeField]
	UISimpleGrid m_RewardsGrid;
	[SerializeField]
	GameObject m_ItemPrefab;
	
	ActivityUI_PlainTextControl m_Control;
	
	DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;
	
	public void SetRewardLevItem( PlainTextInfo info, ActivityUI_PlainTextControl control )
	{
		if (info == null)
		{
			Debug.Log("Set Reward Lev Item Error: info is null");
			return;
		}
		
		m_Control = control;
		m_LevTitle.text = info.m_ExtraStr;
		
		int itemCount = info.m_listItem.Count;
		if ( info.m_nMoney > 0 )
			itemCount += 1;
		
		// Rows are rounded up. Example: 5 items plus money with MaxPerLine 4 gives 2 rows, and
		// CellHeight 100 yields 2*100*0.8+30 = 190 units of offset.
		int line = itemCount / m_RewardsGrid.MaxPerLine;
		if( itemCount % m_RewardsGrid.MaxPerLine != 0 )
			line += 1;
		
		Vector3 itemRewardPos = new Vector3( 0, line * m_RewardsGrid.CellHeight * 0.8f, 0 );
		//加上活动名称的偏移量
		itemRewardPos.y += 30;
		m_Control.SetItemRewardPos( itemRewardPos );

		InitItemList( info.m_listItem, info.m_nMoney );
	}
	
	private void InitItemList( List< RewardItemElem > itemList, int money )
	{
		if ( m_ItemCache == null )
		{
			m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>( m_ItemPrefab, m_RewardsGrid );
		}
		
		m_ItemCache.ResetCache();
		
		for ( int i = 0; i < itemList.Count; ++i )
		{
			GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
			if ( item != null )
			{
				item.InitGlobItem( itemList[ i ].m_nItemID
				                  ,itemList[ i ].m_nCount
				                  ,itemList[ i ].m_nMatune );
			}
		}

		// Money takes its own cell after the listed items.
		if ( money != 0 )
		{
			GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
			if ( item != null )
			{
				item.InitMoney( money );
			}
		}
	}
}
