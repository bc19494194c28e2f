/*
 * Builds one spot per hot activity from a reusable item cache and checks the spot matching a
 * picture index. InitPicSpotList must run before CheckSpot, which reads the cache.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;


public class ActivityUI_PictureSpotList : MonoBehaviour
{
	[SerializeField]
	ActivityControl m_Control;
	[SerializeField]
	UISimpleGrid m_SpotGrid;
	[SerializeField]
	GameObject m_Preb;

	DragpanelItemCache<ActivityUI_PictureSpotItem>	m_ItemCache;

	public void InitPicSpotList()
	{
		if ( m_ItemCache == null )
		{
			m_ItemCache = new DragpanelItemCache<ActivityUI_PictureSpotItem>( m_Preb, m_SpotGrid );
		}
		
		m_ItemCache.ResetCache();		
		
		// Runs from the last index down, so the first item taken from the cache gets index
		// Count-1.
		for ( int i = AllActivityData.m_HotActList.Count - 1; i >= 0; --i )
		{
			ActivityUI_PictureSpotItem item = m_ItemCache.OccupyItem();
			
			if ( item != null )
			{
				// Fresh items join one radio group rooted at this transform and send button
				// messages to the control object.
				if (!item.HasInit())
				{
					item.PicSpotRadio.startsChecked = false;
					item.PicSpotRadio.radioButtonRoot = transform;
					item.PicSpotButton.target = m_Control.gameObject;
				}

				item.SetPicSpotIndex( i );
			}
		}
	}

	public void CheckSpot( int index )
	{
		int  count = m_ItemCache.ItemList.Count;
		for ( int i = 0; i < count; ++i )
		{
			ActivityUI_PictureSpotItem item = m_ItemCache.ItemList[ i ];
			if ( item != null )
			{
				if ( index == item.m_PicSpotIndex )
				{
					item.PicSpotRadio.CheckedInstantly = true;
					break;
				}
			}
			else
			{
				Debug.LogError( "ActivityUI_PictureSpotList CheckSpot failed.ActivityUI_PictureSpotItem can not be null." );
			}
		}
	}
}
