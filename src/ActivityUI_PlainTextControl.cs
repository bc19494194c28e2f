/*
 * Shows a plain-text activity's title and content and stacks its reward tiers below the content.
 * InitItemReward estimates how many wrapped lines the content takes to find the first tier's y,
 * then places each tier at m_ItemRewardPos. Each tier calls SetItemRewardPos with its own height,
 * so the next tier lands below it. Returns early with a log when the info is null.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;


public class ActivityUI_PlainTextControl : MonoBehaviour
{
	[SerializeField]
	UILabel m_ActiveTitle;
	[SerializeField]
	UILabel m_ActiveContent;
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
	
	DragpanelItemCache<ActivityUI_PlainTextLevItem> m_ItemCache;
	public Vector3 m_ItemRewardPos = Vector3.zero;

	public void InitItemReward()
	{
		if (AllActivityData.m_PlainTextInfo == null)
		{
			Debug.Log("Init Item Reward Error: info is null");
			return;
		}
		
		m_ActiveTitle.text = AllActivityData.m_PlainTextInfo.m_Title;
		m_ActiveContent.text = AllActivityData.m_PlainTextInfo.m_Content;

		m_RewardLevGrid.AddItemToGrid(m_RewardLevTitle);
		m_RewardLevTitle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		//设置起始位置
		SetOrgPosition();		
		SetRewardLevInfo();
	}
	
	public void SetItemRewardPos( Vector3 offset )
	{
		Vector3 position = m_ItemRewardPos;
		position.y -= offset.y;
		m_ItemRewardPos = position;
	}

	
	private void SetOrgPosition()
	{
		int line = 0;
		string str = m_ActiveContent.text;
		// Counts wrapped lines per newline-separated segment as scaled printed width over
		// lineWidth, rounded up. Example: width 500, scale 1 and lineWidth 200 give 3 lines, and
		// width 400 gives exactly 2. Empty segments count as one line.
		string[] strList = str.Split( '\n' );
		int strListLength = strList.Length;	
		for ( int k = 0; k < strListLength; ++k )
		{
			string childStr = strList[ k ];			
			Vector2 size = Vector2.zero;
			
			if ( !string.IsNullOrEmpty( childStr ) )
			{
				size = m_ActiveContent.font.CalculatePrintedSize( childStr, m_ActiveContent.supportEncoding, m_ActiveContent.symbolStyle );
			}
			else
			{
				size = Vector2.one;
			}
			
			int lineCount = ( size.x * m_ActiveContent.cachedTransform.localScale.x % m_ActiveContent.lineWidth ) == 0 ? 
				(int)( size.x * m_ActiveContent.cachedTransform.localScale.x / m_ActiveContent.lineWidth ) :
					(int)( size.x * m_ActiveContent.cachedTransform.localScale.x / m_ActiveContent.lineWidth ) + 1;
			
			line += lineCount;
		}
		//在父节点划分后，设置所有坐标点为真正位置
		float childPosition = ( m_ActiveContent.transform.localPosition.y - line * m_ActiveContent.cachedTransform.localScale.y );
		m_ItemRewardPos = new Vector3( 0, childPosition - 30f, 0 );
	}
	
	private void SetRewardLevInfo()
	{
		if ( m_ItemCache == null )
		{
			m_ItemCache = new DragpanelItemCache<ActivityUI_PlainTextLevItem>( m_RewardLevPrefab, m_RewardLevGrid );
		}

		m_ItemCache.ResetCache();

		int cnt = AllActivityData.m_PlainTextInfo.m_ListRewardInfo.Count;
		for ( int i = 0; i < cnt; ++i )
		{
			ActivityUI_PlainTextLevItem item = m_ItemCache.OccupyItem();
			if ( item != null )
			{
				item.transform.parent = m_Parent;
				// Position must be set before SetRewardLevItem, which lowers m_ItemRewardPos for
				// the next tier.
				item.transform.localPosition = m_ItemRewardPos;
				item.transform.localScale = new Vector3( 1, 1, 1 );

				item.SetRewardLevItem( AllActivityData.m_PlainTextInfo.m_ListRewardInfo[ i ], this );
			}
		}

		m_RewardPanel.ResetPosition();
	}
}
