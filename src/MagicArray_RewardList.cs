/*
 * Places pooled reward cells into fixed dock transforms, one reward per dock, stopping when either
 * the rewards or the docks run out. The first dock is moved to a single-reward or multi-reward
 * position. Every filled dock is shrunk to near-zero scale, so the cells stay out of view until
 * something else scales them up.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.MagicArray;

public class MagicArray_RewardList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    // 道具预设
    [SerializeField]
    private GameObject m_GoRewardPrefab;
    [SerializeField]
    private List<Transform> m_ListDockTrans;

    /// <summary>
    /// Created lazily on the first InitRewardList; ClearRewardList does nothing before then.
    /// </summary>
    private DragpanelItemCache<MagicArray_RewardItem> m_ItemCache = null;

    [SerializeField]
    private Vector3 m_VecSingleReward = Vector3.zero;
    [SerializeField]
    private Vector3 m_VecMulitRewards = Vector3.zero;

    public void InitRewardList(List<MagicArrayRewardInfo> rewardList)
    {
        if(m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MagicArray_RewardItem>(m_GoRewardPrefab, m_SimpleGrid); 
        }

        // The pool is reset before items are occupied, so cells placed by an earlier draw are
        // reused.
        m_ItemCache.ResetCache();

        Vector3 rewardPos = Vector3.zero;
        if (rewardList.Count == 1)
        {
            rewardPos = m_VecSingleReward;
        }
        else
        {
            rewardPos = m_VecMulitRewards;
        }

        // Rewards beyond the dock count are not shown; for example, 10 rewards with 8 docks show
        // 8.
        for (int i = 0; i < rewardList.Count && i < m_ListDockTrans.Count; i++)
        {
            MagicArray_RewardItem item = m_ItemCache.OccupyItem();
            // If the pool returns no item, that dock is skipped and keeps its previous position
            // and scale.
            if(item != null)
            {
                item.InitRewardItem(rewardList[i]);
                item.transform.parent = m_ListDockTrans[i];
                item.transform.localPosition = Vector3.zero;

                // Only the first dock is moved; the others keep the positions set on them in the
                // scene.
                if(i == 0)
                {
                    m_ListDockTrans[i].localPosition = rewardPos;
                }

                m_ListDockTrans[i].transform.localScale = new Vector3(0.001f, 0.001f, 1f);
            }

        }


    }

    public void ClearRewardList()
    {
        if(m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }


}
