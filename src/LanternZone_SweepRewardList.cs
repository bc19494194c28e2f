/*
 * Lists the rewards of a successful sweep in a scrollable grid. InitItemList resets the cache,
 * then adds the lantern pieces from the message, then one experience entry, then the item rewards,
 * and it logs each entry it cannot show. The cache is created through the ItemCache property on
 * first use, so ResetCache can be called before any list has been built.
 */
using UnityEngine;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network;
using System.Collections.Generic;

public class LanternZone_SweepRewardList : MonoBehaviour {
    [SerializeField] private GameObject                     m_PreReward;
    [SerializeField] private UISimpleGrid                   m_ItemsGrid;
    [SerializeField] private UIDraggablePanel               m_ParentPanel;
    private DragpanelItemCache<GlobUI_GoodsItem>            m_ItemCache;
    /// <summary>
    /// Every use goes through this property. The serialized prefab, grid and panel must therefore
    /// be assigned before the first call.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem> ItemCache
    {
        get
        {
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_PreReward, m_ItemsGrid, m_ParentPanel);
            }
            return m_ItemCache;
        }
    }
    public void InitItemList(GameMsg_S2C_QuickFinishParcloseSuc msg)
    {
        GlobUI_GoodsItem globItem = null;
        RewardItemElem item = null;
        LanternPieceRewardInfo pieceRewardInfo = null;
        LanternPieceInfo pieceInfo = null;
        // Clears the items from an earlier sweep before filling.
        ResetCache();
        uint exp = msg.m_ExpReward;
        List<RewardItemElem> listItemRewards = msg.m_ListItemRewards;
        List<LanternPieceRewardInfo> pieceRewardInfoList = msg.m_PieceRewardInfoList;
        // A null piece list is logged and skipped, and the experience and item rewards are still
        // added.
        if (pieceRewardInfoList != null)
        {
            for (int i = 0; i < pieceRewardInfoList.Count; i++)
            {
                pieceRewardInfo = pieceRewardInfoList[i];
                if (pieceRewardInfo != null)
                {
                    // A piece that LanternData cannot resolve gets no slot and is logged.
                    pieceInfo = LanternData.GetPieceInfoByIndex(pieceRewardInfo.m_PieceIndex);
                    if (pieceInfo != null)
                    {
                        globItem = ItemCache.OccupyItem();
                        if (globItem != null)
                        {
                            globItem.InitGlobItem(pieceInfo.m_PieceIconName, pieceInfo.m_PieceName,
                                                  pieceRewardInfo.m_PieceCount);
                        }
                        else
                        {
                            Debug.LogError("LanternZone_SweepRewardList.InitItemList.item occupy fail");
                        }
                    }
                    else
                    {
                        Debug.LogError("LanternZone_SweepRewardList.InitItemList.pieceInfo can not be null");
                    }
                }
                else
                {
                    Debug.LogError("LanternZone_SweepRewardList.InitItemList.pieceRewardInfo can not be null");
                }
            }
        }
        else
        {
            Debug.LogError("LanternZone_SweepRewardList.InitItemList.pieceRewardInfoList can not be null");
        }

        // Experience is unsigned in the message, but InitExp takes an int. A value above
        // int.MaxValue is logged and not shown; for example, 3000000000 exceeds 2147483647 and is
        // dropped. An experience of 0 adds no entry.
        if (exp > 0)
        {
            if (exp <= int.MaxValue)
            {
                globItem = ItemCache.OccupyItem();
                if (globItem != null)
                {
                    globItem.InitExp((int)exp);
                }
                else
                {
                    Debug.LogError("LanternZone_SweepRewardList.InitItemList.item occupy fail");
                }
            }
            else
            {
                Debug.LogError("LanternZone_SweepRewardList.InitItemList.Exp out of MaxInt");
            }
        }

        for (int i = 0; i < listItemRewards.Count; i++)
        {
            item = listItemRewards[i];
            // Null entries in the item reward list are skipped without a log, unlike null piece
            // entries.
            if (item != null)
            {
                globItem = ItemCache.OccupyItem();
                if (globItem != null)
                {
                    globItem.InitGlobItem(item.m_nItemID, item.m_nCount, item.m_nMatune);
                }
                else
                {
                    Debug.LogError("LanternZone_SweepRewardList.InitItemList.item occupy fail");
                }
            }
        }
    }

    public void ResetCache()
    {
        // LanternZone_SweepReward also calls this when its popup is closed.
        ItemCache.ResetCache();
    }
}
