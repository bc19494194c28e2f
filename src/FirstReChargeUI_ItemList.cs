/*
 * Fills the first-recharge reward grid with one pooled FirstReChargeUI_Item per reward, then
 * resets the drag panel's scroll position.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;
using System.Collections.Generic;

public class FirstReChargeUI_ItemList : MonoBehaviour {
    [SerializeField]
    private Vector3 m_VectOffset = Vector3.zero;

    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [SerializeField]
    private GameObject m_GoPrefab;

    private DragpanelItemCache<FirstReChargeUI_Item> m_ItemCache;

    public void InitRewardItemList(List<RewardItemElem> rewardList) {
        // The cache is built on the first call from the prefab, grid and offset, and reset on
        // every call before slots are taken in list order; rewardList must not be null.
        if (m_ItemCache == null) {
            m_ItemCache = new DragpanelItemCache<FirstReChargeUI_Item>(m_GoPrefab, m_SimpleGrid, m_VectOffset);
        }
        m_ItemCache.ResetCache();
        for (int i = 0; i < rewardList.Count; i++) {
            var item = m_ItemCache.OccupyItem();
            if (item != null) {
                item.InitRewardItem(rewardList[i]);
            }
        }
        m_ParentPanel.ResetPosition();
    }
}
