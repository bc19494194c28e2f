/*
 * Fills a scrollable reward grid from a pooled item cache. Each reward item gets one slot, money
 * and bound coin get one more each when non-zero, and the panel then scrolls back to its start.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Item;

public class VisitorRewardList : MonoBehaviour 
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UISimpleGrid m_RewardsGrid;

    [SerializeField]
	private GameObject m_Preb;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;
 
    public void InitItemList(List<RewardItemElem> itemList,int money, int bindMCoin)
    {
       
        // The cache is built once, on first use, and kept; ResetCache runs on every call, so
        // earlier slots are released before the grid is refilled.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();

        if (null != itemList)
        {
            for (int i = 0; i < itemList.Count; ++i)
            {
                GlobUI_GoodsItem newitem = m_ItemCache.OccupyItem();

                // OccupyItem may return null, and that reward is then skipped.
                if (newitem)
                {
                    newitem.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
                }
            }
        }

        // Zero amounts get no slot; for example money 0 and bindMCoin 50 add only a bound-coin
        // slot after the items.
        if (money != 0)
        {
            GlobUI_GoodsItem newitem = m_ItemCache.OccupyItem();
            if (newitem)
            {
                newitem.InitMoney(money);
            }
        }


        if (bindMCoin != 0)
        {
            GlobUI_GoodsItem newitem = m_ItemCache.OccupyItem();
            if (newitem)
            {
                newitem.InitMbindcoin(bindMCoin);
            }
        }
        m_ParentPanel.ResetPosition();
    }
}
