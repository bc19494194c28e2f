/*
 * Displays one announcement reward: the goods widget shows an item, bound coin or money, checked
 * in that order, and a marker is shown when the reward type is Rare.
 */
using UnityEngine;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
public class StarShowAnnounceReward : MonoBehaviour {
    [SerializeField]
    private GlobUI_GoodsItem m_GoodsItem;
    [SerializeField]
    private GameObject m_GoRate;
	public void ShowItem(StarShowReward reward)
    {
        if (reward != null)
        {
            RefreshReward(reward.m_Item);
            RefreshBg(reward.m_Type);
        }
    }

    void RefreshReward(RewardItemOrMoney itemOrMoney)
    {
        if (itemOrMoney != null)
        {
            // An item element takes priority; otherwise positive bound coin is shown, and then
            // positive money. For example, bound coin 0 and money 500 lead to InitMoney(500). If
            // none of these applies, the widget keeps its previous content.
            RewardItemElem reward = itemOrMoney.m_RewardItem;
            if (reward != null)
            {
                if (m_GoodsItem != null)
                {
                    // The count and the time go to the widget as they are.
                    m_GoodsItem.InitGlobItem(reward.m_nItemID, reward.m_nCount, reward.m_nMatune);
                }
            }
            else if (itemOrMoney.m_nBindMCoin > 0)
            {
                if (m_GoodsItem != null)
                {
                    m_GoodsItem.InitMbindcoin(itemOrMoney.m_nBindMCoin);
                }
            }
            else if (itemOrMoney.m_nMoney > 0)
            {
                if (m_GoodsItem != null)
                {
                    m_GoodsItem.InitMoney(itemOrMoney.m_nMoney);
                }
            }
        }
    }
    void RefreshBg(StarShowRewardType type)
    {
        if (m_GoRate != null)
        {
            // The marker is on only for Rare rewards and is switched off for every other type.
            m_GoRate.SetActive(type == StarShowRewardType.Rare);
        }
    }
}
