using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Wedding;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// The couple's red envelope gift panel: how many red envelopes they got and, per tier, the
/// envelope range and the item it gives. One row is copied from m_GoRowPrefab per tier.
/// </summary>
public class WeddingRoomUI_WeddingGiftList : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelRedEnvelopeCount;
    [SerializeField]
    private UIGrid m_GridRows;
    [SerializeField]
    private GameObject m_GoRowPrefab;

    private List<GameObject> m_Rows = new List<GameObject>();

    public void Inited(GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult info)
    {
        if (info == null)
        {
            return;
        }
        m_LabelRedEnvelopeCount.text = info.m_nRedEnvelopeCount.ToString();

        for (int i = 0; i < m_Rows.Count; i++)
        {
            Destroy(m_Rows[i]);
        }
        m_Rows.Clear();

        for (int i = 0; i < info.m_WeddingGiftList.Count; i++)
        {
            WeddingGiftInfo gift = info.m_WeddingGiftList[i];
            GameObject row = (GameObject)Instantiate(m_GoRowPrefab);
            row.transform.parent = m_GridRows.transform;
            row.SetActive(true);
            UILabel label = row.GetComponent<UILabel>();
            if (label != null)
            {
                // The last tier has no upper bound (max 0).
                string range = gift.maxEnvelopeCount > 0 ? gift.minEnvelopeCount + "-" + gift.maxEnvelopeCount : gift.minEnvelopeCount + "+";
                CItemInfo itemInfo = ItemDataMgr.GetByID(gift.itemType);
                label.text = range + " " + (itemInfo != null ? itemInfo.m_strName : gift.itemType.ToString());
            }
            m_Rows.Add(row);
        }
        m_GridRows.repositionNow = true;
    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
