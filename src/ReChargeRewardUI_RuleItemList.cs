/*
 * Lays out recharge rule items top to bottom with variable heights. Each item is placed at the
 * running position m_VecItemPos, and after measuring its own text it calls SetItemPos to move that
 * position down by its height.
 */
using UnityEngine;
using PrideLor.Client.Logic.Charge;
using System.Collections.Generic;

public class ReChargeRewardUI_RuleItemList : MonoBehaviour {

    [SerializeField]
    private GameObject m_RuleItemPrefab;
    [SerializeField]
    private UISimpleGrid m_SimpleGride;

    private DragpanelItemCache<ReChargeRewardUI_RuleItem> m_ItemCache;
    private Vector3 m_VecItemPos = Vector3.zero;

    public void InitRewardRuleList(List<ChargeRuleInfo> list) {
        if (m_ItemCache == null) {
            m_ItemCache = new DragpanelItemCache<ReChargeRewardUI_RuleItem>(m_RuleItemPrefab, m_SimpleGride);
        }
        m_ItemCache.ResetCache();
        // Restarting at zero on every call puts the first rule back at the top. Null rules are
        // logged and take no slot.
        m_VecItemPos = Vector3.zero;
        if (list != null) {
            int count = list.Count;
            for (int i = 0; i < count; i++) {
                ChargeRuleInfo info = list[i];
                if (info != null) {
                    var item = m_ItemCache.OccupyItem();
                    if (item != null) {
                        item.transform.localPosition = m_VecItemPos;
                        item.InitRewardRuleItem(i, info, this);
                    }
                    else {
                        Debug.LogWarning("Init Reward rule list waring,ReChargeRewardUI_RuleItem can not be null,Index=" + i);
                    }
                }
                else {
                    Debug.LogError("Charge reward rule info is null.");
                }

            }
        }
    }

    /// <summary>
    /// Only the y component is used; for example, an offset of 75 moves the next item from y 0 to y
    /// -75.
    /// </summary>
    public void SetItemPos(Vector3 offset) {
        Vector3 pos = m_VecItemPos;
        pos.y -= offset.y;
        m_VecItemPos = pos;
    }
}
