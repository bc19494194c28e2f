/*
 * Fills a scrolling grid with goods tiles for a reward display, using a pooled item cache. One
 * overload takes a month card item list plus gold and bound-coin amounts; the other reads items
 * and a typed money list from a RewardWndParam. Both reset the cache, then take tiles in order
 * with items first and money after, and finally scroll the panel back to its start.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Common;

/// <summary>
/// 一个奖励展示的类，供对话框调用
/// </summary>
public class MonthCard_RewardList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel = null;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;

    [SerializeField]
    private GameObject m_Preb = null;

    /// <summary>
    /// Created lazily by whichever overload runs first and then shared by both, so tiles are reused
    /// across calls.
    /// </summary>
    DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache = null;

    public void InitItemList(List<RewardItemElem> itemList, int money, int mcoin)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid);
        }
        // Resetting lets tiles from a previous fill be reused instead of piling up.
        m_ItemCache.ResetCache();
        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem rewardItem = m_ItemCache.OccupyItem();
            if (rewardItem != null)
            {
                rewardItem.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }

            else
            {
                Debug.LogError("Init monthCard rewardList error, Occupy item can not be null.");
            }
        }

        // A zero amount gets no tile. Example: 3 items, money 500 and mcoin 0 give 4 tiles.
        if (money != 0)
        {
            GlobUI_GoodsItem rewardItem = m_ItemCache.OccupyItem();
            if (rewardItem != null)
            {
                rewardItem.InitMoney(money);
            }
        }

        if (mcoin != 0)
        {
            GlobUI_GoodsItem rewardItem = m_ItemCache.OccupyItem();
            if (rewardItem != null)
            {
                rewardItem.InitMbindcoin(mcoin);
            }
        }

        // Scrolls the panel back to its start after the content changes.
        m_ParentPanel.ResetPosition();
    }

    public void InitItemList(RewardWndParam m_RewardParam)
    {
        List<IItemBriefInfo> rewardItemList = m_RewardParam.Rewards;

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid);
        }
        m_ItemCache.ResetCache();
        for (int i = 0; i < rewardItemList.Count; i++)
        {
            GlobUI_GoodsItem rewardItem = m_ItemCache.OccupyItem();
            if (rewardItem != null)
            {
                rewardItem.InitGlobItem(rewardItemList[i].ItemId, rewardItemList[i].Count, rewardItemList[i].Matune);
            }

        }
        var moneyList = m_RewardParam.MoneyRewardList;
        if (moneyList != null)
        {
            for (int i = 0; i < moneyList.Count; i++)
            {
                RewardMoneyElem money = moneyList[i];
                // The amount is cast to int before the zero check and display.
                int moneyAmout = (int)money.m_nAmount;
                if (moneyAmout != 0)
                {
                    GlobUI_GoodsItem rewardItem = m_ItemCache.OccupyItem();
                    if (rewardItem != null)
                    {
                        // Only money tiles are given the drag panel here; item tiles in the loop
                        // above are not.
                        rewardItem.SetDragPanelContents(m_ParentPanel);
                        if (money.m_nCurrencyType == Money_Type.GoldCoin)
                        {
                            rewardItem.InitMoney(moneyAmout);
                        }
                        else if (money.m_nCurrencyType == Money_Type.MB)
                        {
                            rewardItem.InitMcoin(moneyAmout);
                        }
                        else if (money.m_nCurrencyType == Money_Type.MBbind)
                        {
                            rewardItem.InitMbindcoin(moneyAmout);
                        }
                    }

                }
            }
        }

        // Same scroll reset as in the other overload.
        m_ParentPanel.ResetPosition();
    }
}
