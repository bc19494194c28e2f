/*
 * Fills a scrollable grid with stage rewards in a fixed order: item rewards first, then lantern
 * pieces that LanternData can resolve, then one money entry when the amount is not zero. The panel
 * is then scrolled back to its start. Grid items come from a cache that is created on first use
 * and reset on every call.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Tips;

public class LanternZone_StageRewardList : MonoBehaviour {
    [SerializeField]
    private UIDraggablePanel                    m_ParentPanel;
    [SerializeField]
    private UISimpleGrid                        m_RewardsGrid;
    [SerializeField]
    private GameObject                          m_Preb;
    private DragpanelItemCache<GlobUI_GoodsItem>          m_ItemCache;

    public void InitItemList(List<RewardItemElem> itemList, List<LanternPieceRewardInfo> pieceList, int money)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();
        
        for (int i = 0; i < itemList.Count; ++i)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }
        }

        for (int i = 0; i < pieceList.Count; ++i)
        {
            // A piece whose index LanternData cannot resolve gets no grid slot.
            LanternPieceInfo info = LanternData.GetPieceInfoByIndex(pieceList[i].m_PieceIndex);
            if (info != null)
            {
                GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.InitGlobItem(info.m_PieceIconName, info.m_PieceName, pieceList[i].m_PieceCount);
                }
            }
        }

        // Only a zero amount is skipped, so a negative amount still gets an entry.
        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
        // Reset after filling, so the view starts at the first reward.
        m_ParentPanel.ResetPosition();
    }
}
