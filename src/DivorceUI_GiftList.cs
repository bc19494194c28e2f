/*
 * Fills a scrollable grid with gift entries, either the divorce gift list from DivorceData or a
 * given wish list. Entries are pooled: m_GiftItemList only grows, and m_OccupyCount counts how
 * many entries from its front are in use for the current list.
 */
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Divorce;
using UnityEngine;

public class DivorceUI_GiftList : MonoBehaviour
{
    [SerializeField]
    DivorceUI_GiftInfo m_Control;
    [SerializeField]
    UIDraggablePanel m_GiftPanel;
    [SerializeField]
    UISimpleGrid m_GiftGrid;
    [SerializeField]
    GameObject m_GiftPrefab;

    /// <summary>
    /// Number of pooled entries in use; entries at this index and beyond are hidden.
    /// </summary>
    int m_OccupyCount = 0;
    List<DivorceUI_GiftItem> m_GiftItemList = new List<DivorceUI_GiftItem>();

    /// <summary>
    /// 更新离婚礼品列表
    /// </summary>
    public void InitDivorceGiftList()
    {
        // Resetting the count first makes HideAllItem hide every pooled entry, which OccupyItem
        // then reactivates one by one.
        RecycleOccupyItem();
        HideAllItem();

        List<uint> goodlist = DivorceData.GetGiftList();
        // Example: with 5 pooled entries and 3 gifts, entries 0 to 2 are reused and 3 to 4 stay
        // hidden; with 7 gifts, two new entries are instantiated and the pool becomes 7.
        for (int i = 0; i < goodlist.Count; i++)
        {
            DivorceUI_GiftItem item = OccupyItem();
            if (item != null)
            {
                item.InitGiftItem(goodlist[i], m_Control);
            }
        }

        m_GiftPanel.ResetPosition();
    }

    /// <summary>
    /// 更新心愿列表
    /// </summary>
    public void InitWishList(List<uint> wishlist)
    {
        RecycleOccupyItem();
        HideAllItem();

        for (int i = 0; i < wishlist.Count; i++)
        {
            DivorceUI_GiftItem item = OccupyItem();
            if (item != null)
            {
                item.InitGiftItem(wishlist[i], m_Control);
            }
        }

        m_GiftPanel.ResetPosition();
    }

    void RecycleOccupyItem()
    {
        m_OccupyCount = 0;
    }

    void HideAllItem()
    {
        for (int i = m_OccupyCount; i < m_GiftItemList.Count; i++)
        {
            // Each checkbox is unchecked with its radio root detached, then given this list's
            // transform as radio root, so every entry ends up with the same root.
            m_GiftItemList[i].GiftCheckBox.radioButtonRoot = null;
            m_GiftItemList[i].GiftCheckBox.CheckedInstantly = false;
            m_GiftItemList[i].GiftCheckBox.radioButtonRoot = this.transform;
            m_GiftItemList[i].gameObject.SetActive(false);
        }
    }

    DivorceUI_GiftItem OccupyItem()
    {
        DivorceUI_GiftItem item = null;

        if (m_OccupyCount < m_GiftItemList.Count)
        {
            item = m_GiftItemList[m_OccupyCount];

            item.GiftCheckBox.radioButtonRoot = null;
            item.GiftCheckBox.CheckedInstantly = false;
            item.GiftCheckBox.radioButtonRoot = this.transform;
            item.gameObject.SetActive(true);

            m_OccupyCount++;
        }
        else
        {
            // When the pool is used up, a new entry is cloned from the prefab and added to the
            // grid.
            GameObject info = (GameObject)Object.Instantiate(m_GiftPrefab, m_GiftPrefab.transform.position, m_GiftPrefab.transform.rotation);
            if (info != null)
            {
                item = info.GetComponent<DivorceUI_GiftItem>();
                if (item != null)
                {
                    m_GiftGrid.AddItemToGrid(info);

                    item.GiftCheckBox.radioButtonRoot = null;
                    item.GiftCheckBox.CheckedInstantly = false;
                    item.GiftCheckBox.radioButtonRoot = this.transform;

                    m_GiftItemList.Add(item);
                    m_OccupyCount++;

                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    // A clone without DivorceUI_GiftItem is destroyed and null is returned, so the
                    // caller skips that id and the count doesn't grow.
                    Object.Destroy(info);
                }
            }
        }
        
        return item;
    }
}
