/*
 * Fills a scrolling list with one entry for each reward storey in
 * DanceGroupChallengeData.m_ListRewardStorey, reusing pooled item views from a cache that is
 * created on first use. InitGetRewardList resets the cache. It then either occupies one item per
 * storey and hands it the storey and m_Control, or, when the list is empty, shows the tip label
 * and disables the collect-all button. The drag panel's scroll position is reset last.
 */
using UnityEngine;

using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeGetRewardList : MonoBehaviour
{
    public DanceGroup_ChallengeGetRewardList()
    {
    }

    /// <summary>
    /// 初始化最后获得的奖励列表
    /// </summary>
    public void InitGetRewardList()
    {
        if (m_ItemCache == null)
        {
            // The cache is built only on the first call, so the prefab, grid and offset fields
            // must be assigned before then.
            m_ItemCache = new DragpanelItemCache<DanceGroup_ChallengeGetRewardItem>(m_GoGetRewardPrefab, m_SimpleGrid, m_VecShifting);
        }

        HideAllItems();

        if (DanceGroupChallengeData.m_ListRewardStorey.Count > 0)
        {
            m_LabelTips.gameObject.SetActive(false);
            m_BtnGetAllReward.isEnabled = true;

            for (int i = 0; i < DanceGroupChallengeData.m_ListRewardStorey.Count; i++)
            {
                DanceGroup_ChallengeGetRewardItem item = m_ItemCache.OccupyItem();
                // If the cache returns no item, that storey gets no entry and the loop moves on.
                if (item != null)
                {
                    item.SetGetRewardItem(DanceGroupChallengeData.m_ListRewardStorey[i], m_Control);
                }
            }
        }
        else
        {
            m_LabelTips.gameObject.SetActive(true);
            m_BtnGetAllReward.isEnabled = false;
        }

        m_DragPanel.ResetPosition();
    }

    /// <summary>
    /// 隐藏所有的格子
    /// </summary>
    public void HideAllItems()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    #region 变量定义

    [SerializeField]
    DanceGroup_ChallengeGetReward m_Control;

    [SerializeField]
    UIDraggablePanel m_DragPanel;

    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    [SerializeField]
    GameObject m_GoGetRewardPrefab;

    [SerializeField]
    UILabel m_LabelTips;

    [SerializeField]
    UIImageButton m_BtnGetAllReward;

    [SerializeField]
    Vector3 m_VecShifting = Vector3.zero;

    DragpanelItemCache<DanceGroup_ChallengeGetRewardItem> m_ItemCache;

    #endregion
}
