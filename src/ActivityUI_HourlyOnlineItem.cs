/*
 * Fills one row of the hourly online activity. SetItemInfo writes the date range and trigger time,
 * reports the row's height to ActivityUI_HourlyOnlineControl so its cursor moves down, then fills
 * the row's goods cells from a per-row cache. The control decides through bShowDateTime whether
 * the date label is visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_HourlyOnlineItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_ActiveTime;
    [SerializeField]
    private UILabel m_ActiveTriggerTime;
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    private ActivityUI_HourlyOnlineControl m_Control;
    
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    public void SetItemInfo(PrideLor.Client.Network.Activity.HourlyOnlineItem info, ActivityUI_HourlyOnlineControl control,bool bShowDateTime)
    {
        if (info == null)
        {
            Debug.Log("Set Hourly Online Item Error: info is null");
            return;
        }
        m_Control = control;

        string[] strdata = new string[3];
        strdata[1] = info.m_datetimeStart.ToString("yyyy-MM-dd");
        strdata[2] = info.m_datetimeEnd.ToString("yyyy-MM-dd");

        // Dates are compared as day strings, so a range inside one calendar day uses the
        // begin-only tip.
        if (strdata[1].CompareTo(strdata[2]) == 0)
        {
            m_ActiveTime.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("AcitveTime_BeginOnly", strdata);
        }
        else
        {
            m_ActiveTime.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChargeReward_AcitveTime", strdata);
        }
        // The text is still set when the label is hidden.
        m_ActiveTime.gameObject.SetActive(bShowDateTime);

        // Two-digit padding: hour 9 and minute 5 show as 09:05.
        m_ActiveTriggerTime.text = info.m_nTriggerHour.ToString("d2") + ":" + info.m_nTriggerMin.ToString("d2");

        // Only items and money count here, with no bound-coin cell. 3 items plus money with
        // MaxPerLine 3 give 2 lines.
        int needLine = info.m_listItem.Count;
        if (info.m_nMoney > 0) needLine++;
        int fullLine = needLine / m_RewardsGrid.MaxPerLine;
        if (needLine % m_RewardsGrid.MaxPerLine != 0) fullLine++;

        Vector3 offset = new Vector3(0, fullLine * m_RewardsGrid.CellHeight * 0.8f, 0);
        // Row height is 80% of the grid lines plus 20.
        offset.y += 20;
        m_Control.SetRewardPos(offset);

        InitItemList(info.m_listItem, info.m_nMoney);
    }

    void OnClickGetBtn()
    {
      
    }


    private void InitItemList(List<PrideLor.Client.Network.RewardItemElem> itemList, int money)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }
        // Items fill cells first and the money cell comes last; a zero amount or a null cell adds
        // nothing.
        m_ItemCache.ResetCache();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }

        }
        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
    }
}
