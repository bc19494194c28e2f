/*
 * Fills a scrollable grid with one item for every achievement ID. An item is marked earned when
 * its ID appears in the player's earned list, and each item's loading coroutine is stepped one
 * frame at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Loader;

public class InfocardUI_AchieveList : MonoBehaviour {

    [SerializeField]
    UIDraggablePanel            m_ParentPanel; 

    [SerializeField]
    UISimpleGrid                m_AchieveGrid;

    [SerializeField]
    GameObject                 	m_Preb;

    DragpanelItemCache<InfocardUI_AchieveItem> m_ItemCache;

    public IEnumerator InitAchieveItemList( List<ushort> achieveList, List<uint> achList)
    {
		// The cache is created on the first call and reused afterwards, and ResetCache clears it
		// before each refill.
		if (m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<InfocardUI_AchieveItem>( m_Preb, m_AchieveGrid);
		}
        m_ItemCache.ResetCache();

        for (int i = 0; i < achieveList.Count; ++i)
        {
			InfocardUI_AchieveItem item = m_ItemCache.OccupyItem();
			if (item != null)
			{
				IEnumerator itor;
				// Each ushort ID is widened to uint for Contains, which scans achList linearly for
				// every achievement.
				if( achList.Contains( achieveList[i])) {
					itor = item.SetAchieveItemInfo( achieveList[i], true);
				} else {
					itor = item.SetAchieveItemInfo( achieveList[i], false);
				}
				while(itor.MoveNext())
					yield return null;
			}

        }
		// The scroll position is reset only after every item has finished loading.
		m_ParentPanel.ResetPosition();
    }
}
