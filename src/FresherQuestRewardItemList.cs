/*
 * Shows the reward slots of a newcomer quest. For each reward group it takes one pooled goods
 * widget per item, then one for money and one for bind coins when those amounts are positive.
 * Every slot of a group carries that group's VIP flag. Null groups and null items are logged and
 * skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Quest;

public class FresherQuestRewardItemList : MonoBehaviour {

    // 道具prefab
    [SerializeField]
    private GameObject m_ItemPrefab;

    // 方阵
    [SerializeField]
    private UISimpleGrid m_SelfGrid;

    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache; // 缓存机制

    /// <summary>
    /// Slots are taken in group order, with items first, then money, then bind coins. For example,
    /// a group with two items, money 500 and bind coins 0 uses three slots.
    /// </summary>
    public void ShowItemList(List<RewardItemAndMoney> rewardItemAndMoneys) {
        if (m_ItemCache == null) {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_SelfGrid);
        }
        m_ItemCache.ResetCache();

        int rewardCount = rewardItemAndMoneys.Count;
        for (int i = 0; i < rewardCount; i++) {
            var rewardItemAndMoney = rewardItemAndMoneys[i];
            if (rewardItemAndMoney != null) {
                bool isVipReward = false;
                // Reward type 1 marks the whole group as a VIP reward; any other value is a normal
                // one.
                if (rewardItemAndMoney.m_nRewardType == 1) {
                    isVipReward = true;
                }
                
                // 显示道具
                var rewardItems = rewardItemAndMoney.m_ListRewardItems;
                // The item list is read without a null check, so each non-null group must carry
                // one, even if empty.
                int itemCount = rewardItems.Count;
                for (int j = 0; j < itemCount; j++) {
                    var rewardItem = rewardItems[j];
                    if (rewardItem != null) {
                        var item = m_ItemCache.OccupyItem();
                        if (item != null) {
                            item.InitGlobItem(rewardItem.m_nItemID, rewardItem.m_nCount, rewardItem.m_nMatune);
                            item.IsVipReward = isVipReward;
                            item.gameObject.SetActive(true);
                        }
                    }
                    else {
                        Debug.LogError("FresherQuestRewardItemList ShowItemList failed.RewardItemElem can not be null.");
                    }
                }
                
                // 显示游戏币
                int rewardMoney = rewardItemAndMoney.m_nMoney;
                int rewardBindMoney = rewardItemAndMoney.m_nBindMoney;
                // A zero or negative amount adds no slot.
                if (rewardMoney > 0) {
                    var item = m_ItemCache.OccupyItem();
                    if (item != null) {
                        item.InitMoney(rewardMoney);
                        item.IsVipReward = isVipReward;
                        item.gameObject.SetActive(true);
                    }
                }

                // 显示绑定币
                if (rewardBindMoney > 0) {
                    var item = m_ItemCache.OccupyItem();
                    if (item != null) {
                        item.InitMbindcoin(rewardBindMoney);
                        item.IsVipReward = isVipReward;
                        item.gameObject.SetActive(true);
                    }
                }
            }
            else {
                Debug.LogError("FresherQuestRewardItemList ShowItemList failed.RewardItemAndMoney can not be null.");
            }
        }

        // After filling, the panel's spring is turned off, the content is kept within bounds and
        // the scroll position is reset.
        m_DraggablePanel.DisableSpring();

        m_DraggablePanel.RestrictWithinBounds(true);

        m_DraggablePanel.ResetPosition();
    }
}
