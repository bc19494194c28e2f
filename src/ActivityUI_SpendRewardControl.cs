/*
 * Shows a spending reward activity with active dates, title, content, the player's spend total and
 * a stacked list of reward tiers. Unlike the plain-text page, tiers start from the serialized
 * m_OrgPosition rather than from the measured content height. Each tier item is placed at
 * m_SpendRewardPos, which SetSpendRewardPos lowers by a given offset. Claim clicks go to m_Control
 * with the tier index.
 */
using UnityEngine;

using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Data.Tips;

public class ActivityUI_SpendRewardControl : MonoBehaviour
{
	[SerializeField]
	ActivityCenterUI_Control m_Control;
	[SerializeField]
	UILabel m_ActiveTime;
	[SerializeField]
	UILabel m_ActiveTitle;
	[SerializeField]
	UILabel m_ActiveContent;
	[SerializeField]
	UILabel m_MyGroundTotal;
	[SerializeField]
	Transform m_Parent;
	[SerializeField]
	UIDraggablePanel m_RewardPanel;
	[SerializeField]
	UISimpleGrid m_RewardLevGrid;

	[SerializeField]
	GameObject m_RewardLevTitle;
	[SerializeField]
	GameObject m_RewardLevPrefab;

	DragpanelItemCache<ActivityUI_SpendRewardLevItem> m_ItemCache;	
	[SerializeField]
	Vector3 m_OrgPosition = Vector3.zero;
	public Vector3 m_SpendRewardPos = Vector3.zero;

	public void InitSpendReward( bool reposition )
	{
		if (AllActivityData.m_SpendRewardInfo == null)
		{
			Debug.Log("Init Spend Reward Error: info is null");
			return;
		}
		
		m_ActiveTime.text = SystemTips.GetTipsContent( "SpendReward_AcitveTime"
		                                              , null
		                                              , CommonFunc.GetDateTimeByInt32From1970( ( int )( AllActivityData.m_SpendRewardInfo.m_nStartTime ) ).ToString( "yyyy-MM-dd" )
		                                              , CommonFunc.GetDateTimeByInt32From1970( ( int )( AllActivityData.m_SpendRewardInfo.m_nEndTime ) ).ToString( "yyyy-MM-dd" ) );		
		m_ActiveTitle.text = AllActivityData.m_SpendRewardInfo.m_strTitle;
		m_ActiveContent.text = AllActivityData.m_SpendRewardInfo.m_strContent;

		// Types 1 and 2 pick different tips for the total; any other type leaves the label's text
		// unchanged.
		if ( AllActivityData.m_SpendRewardInfo.m_type == 1 )
		{
			m_MyGroundTotal.text = SystemTips.GetTipsContent( "SpendReward_MySpendOnlyM", null, AllActivityData.m_SpendRewardInfo.m_nSpendGrandTotal.ToString() );
		}

		if ( AllActivityData.m_SpendRewardInfo.m_type == 2 )
		{
			m_MyGroundTotal.text = SystemTips.GetTipsContent( "SpendReward_MySpendTotal", null, AllActivityData.m_SpendRewardInfo.m_nSpendGrandTotal.ToString() );
		}
		
		m_RewardLevGrid.AddItemToGrid( m_RewardLevTitle );
		m_RewardLevTitle.transform.localScale = new Vector3( 1, 1, 1 );

		// Resetting here makes each rebuild restart the stack at the top rather than continue from
		// the last tier.
		m_SpendRewardPos = m_OrgPosition;
		SetRewardLevInfo(reposition);
	}

	//数据初始化之前的偏移
	public void SetSpendRewardPos( Vector3 offset )
	{
		Vector3 position = m_SpendRewardPos;
		// Only the offset's y is used. For example, an offset of (0, 190, 0) moves the next tier
		// 190 units down.
		position.y -= offset.y;
		m_SpendRewardPos = position;
	}

	//领取对应档位的奖励
	public void ClickGetReward( byte index )
	{
		m_Control.RequestGetSpendReward( index );
	}
	
	private void SetRewardLevInfo(bool reposition)
	{
		if ( m_ItemCache == null )
		{
			m_ItemCache = new DragpanelItemCache<ActivityUI_SpendRewardLevItem>( m_RewardLevPrefab, m_RewardLevGrid );
		}
		
		m_ItemCache.ResetCache();
		
		int cnt = AllActivityData.m_SpendRewardInfo.m_ListSpendInfo.Count;
		for (int i = 0; i < cnt; ++i )
		{
			ActivityUI_SpendRewardLevItem item = m_ItemCache.OccupyItem();
			if ( item != null )
			{
				item.transform.parent = m_Parent;
				item.transform.localPosition = m_SpendRewardPos;
				item.transform.localScale = new Vector3( 1, 1, 1 );
				
				item.SetRewardLevItem( AllActivityData.m_SpendRewardInfo.m_ListSpendInfo[ i ], this );
			}
		}
		// Callers passing false keep the panel's current scroll position.
		if (reposition)
		{
			m_RewardPanel.ResetPosition();
		}
	}
}
