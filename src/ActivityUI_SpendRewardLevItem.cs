/*
 * Fills one row of the spend-reward activity list from a SpendRewardInfo: the target text, the
 * claim button state and a grid of reward icons. SetRewardLevItem is the entry point. It stores
 * the info and the owning control, reports a height to the control through SetSpendRewardPos, then
 * has InitItemList fill the grid from a pooled item cache. OnClickGetBtn later uses the stored
 * control and info to ask the control to claim the reward by its index.
 */
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;

using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;


public class ActivityUI_SpendRewardLevItem : DragpanelItem
{
    [SerializeField]
    private UILabel             m_RewardTarget;
    [SerializeField]
    private UIImageButton       m_GetRewardBtn;
    [SerializeField]
    private UILabel             m_BtnWord;
    [SerializeField]
    private UISimpleGrid        m_RewardsGrid;
    
    [SerializeField]
    private GameObject          m_ItemPrefab;

    private ActivityUI_SpendRewardControl           m_Control;
    private SpendRewardInfo                         m_info;

    /// <summary>
    /// Created on the first InitItemList call and reset on every later one, so repeated
    /// SetRewardLevItem calls reuse the same icon objects.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem>    m_ItemCache;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void SetRewardLevItem(SpendRewardInfo info, ActivityUI_SpendRewardControl control)
    {
        if (info == null)
        {
            Debug.Log("Set Reward Lev Item Error: info is null");
            return;
        }

        m_Control = control;
        m_info = info;

        //设置领取条件
        string [] temp = {null, info.m_nIndex.ToString(), info.m_nTarget.ToString()};
        if (AllActivityData.m_SpendRewardInfo.m_type == 1)
        {
            m_RewardTarget.text = SystemTips.GetTipsContent("SpendReward_TargetLevOnlyM", temp);
        }
        if (AllActivityData.m_SpendRewardInfo.m_type == 2)
        {
            m_RewardTarget.text = SystemTips.GetTipsContent("SpendReward_TargetLevTotal", temp);
        }

        //设置领取按钮状态
        m_GetRewardBtn.isEnabled = false;
        m_BtnWord.effectStyle = UILabel.Effect.None;
        if (info.m_bAlreadyGet )                                                    ///已经领取
        {
            m_BtnWord.text = SystemTips.GetTipsContent("SpendReward_AlreadyGet");
        }
        else if (AllActivityData.m_SpendRewardInfo.m_nSpendGrandTotal >= info.m_nTarget)    ///未领取并且消费大于等于领取需求
        {
            m_GetRewardBtn.isEnabled = true;
            m_BtnWord.text = SystemTips.GetTipsContent("SpendReward_GetReward");
            m_BtnWord.effectStyle = UILabel.Effect.Outline;
        }
        else                                                                        ///未领取并且消费小于领取需求
        {
            m_BtnWord.text = SystemTips.GetTipsContent("SpendReward_GetReward");
        }

        // Money and bind coin each take one extra cell when positive. Rows are rounded up: 7 cells
        // at 4 per line give 7/4 = 1, plus 1 for the remainder, so 2 rows.
        int itemCount = info.m_listItem.Count;
        if (info.m_nMoney > 0)
            ++itemCount;
        if (info.m_nBindMCoin > 0)
            ++itemCount;
        int column = itemCount / m_RewardsGrid.MaxPerLine;
        if (itemCount % m_RewardsGrid.MaxPerLine != 0)
            ++column;

        // The control gets 80% of the rows' cell height plus 80. With 2 rows and a cell height of
        // 100, that is 160 + 80 = 240.
        Vector3 pos = new Vector3(0, column * m_RewardsGrid.CellHeight * (float)0.8, 0);
        pos.y += 80;
        m_Control.SetSpendRewardPos(pos);
        
        InitItemList(info.m_listItem, info.m_nMoney, info.m_nBindMCoin);
    }

    private void OnClickGetBtn()
    {
        if (m_Control != null)
        {
            m_Control.ClickGetReward(m_info.m_nIndex);
        }
    }
    
    private void InitItemList(List<RewardItemElem> itemList, int money, int bindmcoin)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }
        // Cells are filled in a fixed order: listed items, then money, then bind coin. A null from
        // OccupyItem skips that entry.
        m_ItemCache.ResetCache();
        
        for (int i = 0; i < itemList.Count; ++i)
        {
            GlobUI_GoodsItem globItem = m_ItemCache.OccupyItem();
            if (globItem != null)
            {
                globItem.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }
        }

        if (money != 0)
        {
            GlobUI_GoodsItem globItem = m_ItemCache.OccupyItem();
            if (globItem != null)
            {
                globItem.InitMoney(money);
            }
        }

        if (bindmcoin != 0)
        {
            GlobUI_GoodsItem globItem = m_ItemCache.OccupyItem();
            if (globItem != null)
            {
                globItem.InitMbindcoin(bindmcoin);
            }
        }
    }
}
