/*
 * Shows a storey's rewards in a pooled, scrollable grid. InitRewardList resets the cache, creating
 * it on first use, adds one entry per reward, then resets the scroll position; ClearAllItem only
 * resets the cache. The left and right handlers scroll the panel in steps of 0.3 in either
 * direction.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class DanceGroup_ChallengeRewardList : MonoBehaviour
{
    public DanceGroup_ChallengeRewardList()
    {
    }

    public void InitRewardList(List<RewardItemElem> rewardList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<DanceGroup_ChallengeRewardItem>(m_GoRewardPrefab, m_SimpleGrid);
        }

        m_ItemCache.ResetCache();

        // A null list throws here, after the cache has already been reset.
        for (int i = 0; i < rewardList.Count; i++)
        {
            DanceGroup_ChallengeRewardItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitRewardItem(rewardList[i]);
            }
        }

        m_DragPanel.ResetPosition();
    }

    public void ClearAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    private void OnClickLeftBtn()
    {
        // The wheel factor is set to 1 before each step in both handlers.
        m_DragPanel.scrollWheelFactor = 1f;
        m_DragPanel.Scroll(-0.3f);
    }

    private void OnClickRightBtn()
    {
        m_DragPanel.scrollWheelFactor = 1f;
        m_DragPanel.Scroll(0.3f);
    }

    [SerializeField]
    UIDraggablePanel m_DragPanel;

    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    [SerializeField]
    GameObject m_GoRewardPrefab;

    DragpanelItemCache<DanceGroup_ChallengeRewardItem> m_ItemCache;
}
