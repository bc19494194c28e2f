/*
 * Displays one first-recharge reward in a drag-panel slot by handing its item ID, count and
 * m_nMatune to the goods widget; a null reward only logs.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;

public class FirstReChargeUI_Item : DragpanelItem {

    [SerializeField]
    private GlobUI_GoodsItem m_RewardItem;

    public void InitRewardItem(RewardItemElem rewardInfo) {
        if (rewardInfo != null) {
            m_RewardItem.InitGlobItem(rewardInfo.m_nItemID, rewardInfo.m_nCount, rewardInfo.m_nMatune);
        }
        else {
            Debug.Log("Init Reward Item Error: rewardInfo is null");
        }
    }
}
