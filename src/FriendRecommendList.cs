/*
 * Fills a grid with up to m_nFriendCount recommendation items, taken in order from the given list
 * and drawn from a DragpanelItemCache that is built on first use. Every fill resets the cache
 * first, so items from the previous fill are returned before new ones are taken.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Friend;

public class FriendRecommendList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoFriendPrefab;
    [SerializeField]
    private int m_nFriendCount = 5;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    private int m_nShowCount;
    private DragpanelItemCache<FriendRecommendItem> m_ItemCache;

    public int FriendRecommendCount { get { return m_nFriendCount; } }

    public void InitFriendItems(List<PlayerInfo> infoList)
    {
        if(m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<FriendRecommendItem>(m_GoFriendPrefab, m_SimpleGrid, m_VectShifting);
        }

        ClearAllItem();

        // For example, with a limit of 5, three entries show 3 items and eight entries show only
        // the first 5.
        m_nShowCount = m_nFriendCount > infoList.Count ? infoList.Count : m_nFriendCount;

        for(int i = 0; i < m_nShowCount; i++)
        {
            FriendRecommendItem tempItem = m_ItemCache.OccupyItem();
            // A null entry still takes an item from the cache but skips InitFriendItem.
            if(tempItem != null && infoList[i] != null)
            {
                tempItem.InitFriendItem(infoList[i]);
            }
        }
    }

    /// <summary>
    /// Does nothing before the first InitFriendItem call, because the cache does not exist until
    /// then.
    /// </summary>
    public void ClearAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
