/*
 * Fills one online-time reward row: condition text, claim button state, and a pooled grid of
 * reward goods plus an optional money entry. SetRewardItem also estimates the row's height from
 * its goods count and passes it to the owning control, which uses it to place the next row. The
 * button is enabled only on the row that matches the activity's current tier, and only when the
 * shared info says the reward can be taken. Clicks go back through the control.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;


public class ActivityUI_OnLineTimeRewardItem : DragpanelItem
{
    [SerializeField] private UILabel m_RewardTarget;
    // 领取条件

    [SerializeField] private UIImageButton m_GetRewardBtn;
    // 领取按钮

    [SerializeField] private UILabel m_BtnWord;
    // 领取按钮上的字

    [SerializeField] private UISimpleGrid m_RewardsGrid;
    // 奖励的格子

    [SerializeField] private GameObject m_ItemPrefab;
    // 奖励item的预制件
    
    private ActivityUI_OnLineTimeRewardControl m_Control;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;


    // 功能函数


    public void SetRewardItem(OnLineTimeItem info,ActivityUI_OnLineTimeRewardControl control)
    {
        if (info == null)
        {
            Debug.Log("Set Reward Item Error: info is null");
            return;
        }
        m_Control = control;
        
        // 领取条件


        string[] str = new string[3];
        str[1] = info.m_nIndex.ToString();
        str[2] = SetRequiareTime((int)(info.m_nRequireTime));
        m_RewardTarget.text = SystemTips.GetTipsContent("OnLineTime_Target", str);

        // 按钮状态
        m_BtnWord.effectStyle = UILabel.Effect.None;
        // Each row starts disabled and plain; only the current-tier branch can turn the button on.
        m_GetRewardBtn.isEnabled = false;
        // A current index of 0 marks every row as taken. Rows above the current index show the
        // claim text but stay disabled, and rows below it show as taken.
        if (AllActivityData.m_OnLineTimeInfo.m_CurIndex == 0)
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_AlreadyGet");
        else if (info.m_nIndex > AllActivityData.m_OnLineTimeInfo.m_CurIndex)
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
        else if (info.m_nIndex == AllActivityData.m_OnLineTimeInfo.m_CurIndex)
        {
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
            if (AllActivityData.m_OnLineTimeInfo.CanGetReward())
            {
                m_BtnWord.effectStyle = UILabel.Effect.Outline;
                m_GetRewardBtn.isEnabled = true;
            }                
        }
        else
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_AlreadyGet");

        // 奖励设置位置

        int goodsCount = info.m_listItem.Count;
        // Money takes a grid cell of its own.
        if (info.m_nMoney > 0)
            goodsCount++;

        // The row count is a ceiling division. For example, 5 goods at 4 per line gives 1 row plus
        // 1 for the remainder, so 2 rows.
        int rowCount = goodsCount / m_RewardsGrid.MaxPerLine;
        if (goodsCount % m_RewardsGrid.MaxPerLine != 0)
            rowCount++;

        // The height is 80% of the grid cell height per row plus 80. For example, 2 rows of height
        // 100 give 160 + 80 = 240.
        Vector3 tierOffset = new Vector3(0f, rowCount * m_RewardsGrid.CellHeight * 0.8f, 0f);
        tierOffset.y += 80f;

        // Must run while the control is placing rows, because it moves the position for the next
        // row.
        m_Control.SetRewardPos(tierOffset);

        // 刷新奖励内容

        InitItemList(info.m_listItem,info.m_nMoney);

        return ;
    }

    private string SetRequiareTime(int times)
    {
        string result = string.Empty;
        // Hours include whole days, so 1 day 2 hours shows as 26 hours. Zero parts are left out,
        // and an input of 0 yields an empty string.
        GameTime temp = new GameTime(times);
        if (temp.Hour > 0 || temp.Day > 0)
            result += (temp.Hour + temp.Day * 24).ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
        if (temp.Minute > 0)
            result += temp.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
        if (temp.Second > 0)
            result += temp.Second.ToString() + SystemTips.GetTipsContent("ItemBag_Second");
        return result;
    }

    // 功能回调函数

    private void OnClickGetBtn()
    {
        // Forwards the click to the panel control, which sends the claim request.
        m_Control.ClickGetReward();
    }

    private void InitItemList(List<RewardItemElem> itemList, int money)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>
                (m_ItemPrefab, m_RewardsGrid);
        }

        m_ItemCache.ResetCache();


        // 在格子中设置内容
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
            // The money cell comes after all goods.
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();

            if (item != null)
            {
                item.InitMoney(money);
            }
        }
    }
}
