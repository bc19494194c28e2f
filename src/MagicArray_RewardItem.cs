/*
 * Fills one pooled list cell with a reward's icon, count and m_nMatune value, and shows a
 * highlight effect only for special rewards.
 */
using UnityEngine;
using PrideLor.Client.Network.MagicArray;

public class MagicArray_RewardItem : DragpanelItem
{
    // 物品小图标
    [SerializeField]
    private GlobUI_GoodsItem m_RewardItem;

    [SerializeField]
    private GameObject m_GoEffect;

    public override void OnHideItem()
    {
        ClearRewardItem();
    }

    public void InitRewardItem(MagicArrayRewardInfo reward)
    {
        // A null reward leaves the cell as it was, including the effect state from its previous
        // use.
        if(reward != null)
        {
            m_RewardItem.gameObject.SetActive(true);
            m_RewardItem.InitGlobItem(reward.m_RewardItem.m_nItemID, reward.m_RewardItem.m_nCount, reward.m_RewardItem.m_nMatune);

            if(reward.m_bIsSpecial)
            {
                m_GoEffect.SetActive(true);
            }
            else
            {
                m_GoEffect.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Only the icon is hidden; m_GoEffect keeps whatever state it was last given.
    /// </summary>
    private void ClearRewardItem()
    {
        m_RewardItem.gameObject.SetActive(false);
    }

}
