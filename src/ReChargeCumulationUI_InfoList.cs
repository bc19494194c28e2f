/*
 * Fills a scrollable reward grid for one tier from a reusable cell cache. The cells come in order:
 * one for each non-null reward item, then one for money and one for bind coin when each is
 * non-zero. After filling, the panel is scrolled back to its start.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;

public class ReChargeCumulationUI_InfoList : MonoBehaviour
{
    #region Inspector
    [SerializeField]
    private GameObject m_ItemPrefab = null;

    [SerializeField]
    private UISimpleGrid m_ItemGrid = null;

    [SerializeField]
    private UIDraggablePanel m_ParentPanel = null;
    #endregion

    #region Field
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache = null;
    #endregion

    #region Method
    /// <summary>
    /// Example: 3 items, money 0 and bindMCoin 200 give 4 cells, the last showing bind coin. A
    /// negative amount is non-zero and still gets a cell.
    /// </summary>
    public void InitItemList(List<RewardItemElem> itemList, int money, int bindMCoin)
    {
        //Init Cache
        if (m_ItemCache == null)
        {
            // The cache is built on first use, from the prefab and grid set in the Inspector.
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_ItemGrid);
        }

        // The reset comes before any cell is taken, so cells from the previously shown tier are
        // reused rather than piling up.
        m_ItemCache.ResetCache();

        //Reward
        if (itemList != null)
        {
            RewardItemElem elem = null;

            for (int i = 0; i < itemList.Count; ++i)
            {
                elem = itemList[i];

                if (elem != null)
                {
                    GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();

                    if (goodsItem != null)
                    {
                        goodsItem.InitGlobItem(elem.m_nItemID, elem.m_nCount, elem.m_nMatune);
                    }
                    else
                    {
                        Debug.LogError("InfoList in ReChargeCumulation, InitItemList, OccupyItem fail, please check method OccupyItem()");
                    }
                }
                else
                {
                    Debug.LogError("InfoList in ReChargeCumulation, InitItemList, elem in itemList can not be not, please check index:" + i);
                }
            }
        }

        //money
        if (money != 0)
        {
            GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();

            if (goodsItem != null)
            {
                goodsItem.InitMoney(money);
            }
            else
            {
                Debug.LogError("InfoList in ReChargeCumulation, InitItemList, OccupyItem fail, please check method OccupyItem()");
            }
        }

        //bindmcoin
        if (bindMCoin != 0)
        {
            GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();

            if (goodsItem != null)
            {
                goodsItem.InitMbindcoin(bindMCoin);
            }
            else
            {
                Debug.LogError("InfoList in ReChargeCumulation, InitItemList, OccupyItem fail, please check method OccupyItem()");
            }
        }

        // Returns the draggable panel to its start position, so a newly shown tier is not left
        // scrolled.
        m_ParentPanel.ResetPosition();
    }
    #endregion
}
