/*
 * Fills one row of a reward window. It sets the row's text and counts the icons the row will show:
 * listed items, money, bound money, each numerical reward and a medal. It turns that count into
 * grid lines, so the owning window can move its running position down by the row's height. Then it
 * lays out the icons. Goods icons and the medal icon come from two pooled caches that share one
 * grid, and any reward type above zero flags them as VIP. SetRewardItem is the entry point, and
 * the InitItemList overloads and CreateMedalItem do the filling.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Loading;

public class RewardWithVipItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelContent;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoItemPrefab;
    [SerializeField]
    private GameObject m_GoMedalPrefab;

    private RewardWithVipUIControl m_Control;
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;
    private DragpanelItemCache<MedalUI_MedalEquipItem> m_MedalCache;

    public void SetRewardItem(RewardItemAndMoney rewardInfo, string content, RewardWithVipUIControl control)
    {
        m_Control = control;
        m_LabelContent.text = content;

        // The count only sizes the row; the icons themselves are occupied later in InitItemList.
        int itemCount = rewardInfo.m_ListRewardItems.Count;
        if (rewardInfo.m_nMoney > 0)
        {
            itemCount++;
        }

        if (rewardInfo.m_nBindMoney > 0)
        {
            itemCount++;
        }

        if (null != rewardInfo.m_DicNumericalReward &&
            rewardInfo.m_DicNumericalReward.Count > 0)
        {
            itemCount += rewardInfo.m_DicNumericalReward.Count;
        }

        if (rewardInfo.m_nMedalID > 0)
        {
            itemCount++;
        }

        // This is ceiling division. With 7 icons and MaxPerLine 5, 7 / 5 gives 1 and the remainder
        // 2 adds a line, so the row has 2 lines.
        int lineCount = itemCount / m_SimpleGrid.MaxPerLine;
        if (itemCount % m_SimpleGrid.MaxPerLine != 0)
        {
            lineCount++;
        }

        // Row height is lines times cell height plus a fixed 40. For example, 2 lines at cell
        // height 80 give 200, which the window subtracts from its y so the next row starts below
        // this one.
        Vector3 vecLine = new Vector3(0f, lineCount * m_SimpleGrid.CellHeight, 0f);
        vecLine.y += 40f;
        // The offset is applied before the icons are built; the row's own position was already set
        // by the window before this call.
        m_Control.SetItemRewardPos(vecLine);
        InitItemList(rewardInfo.m_ListRewardItems, rewardInfo.m_nMoney, rewardInfo.m_nBindMoney,
            rewardInfo.m_nMedalID, rewardInfo.m_nRewardType, rewardInfo.m_DicNumericalReward);
    }

    /// <summary>
    /// This variant has no medal or numerical rewards, so it passes medal ID 0 and a null
    /// dictionary and those steps are skipped.
    /// </summary>
    void InitItemList(List<RewardItemElem> itemList, int money, int bindMoney, byte rewardType)
    {
        InitItemList(itemList, money, bindMoney, 0, rewardType, null);
    }

    void InitItemList(List<RewardItemElem> itemList, int money, int bindMoney, int nMedalID, byte rewardType, Dictionary<ItemNumerical_Type, int> numItems)
    {
        // Both caches are created once on first use and reset on every call before any icon is
        // occupied, so a reused row starts from its cache's reset state.
        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_GoItemPrefab, m_SimpleGrid);
        }
        m_ItemCache.ResetCache();

        if (null == m_MedalCache)
        {
            m_MedalCache = new DragpanelItemCache<MedalUI_MedalEquipItem>(m_GoMedalPrefab, m_SimpleGrid);
        }
        m_MedalCache.ResetCache();

        // Icons are occupied in this order: listed items, money, bound money, numerical rewards,
        // then the medal from its own cache.
        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (null != item)
            {
                item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
                // Any reward type above zero marks the icon as VIP; every icon kind below repeats
                // this test.
                if(rewardType > 0)
                {
                    item.IsVipReward = true;
                }
                else
                {
                    item.IsVipReward = false;
                }
            }
            
        }

       
        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (null != item)
            {
                item.InitMoney(money);
                if (rewardType > 0)
                {
                    item.IsVipReward = true;
                }
                else
                {
                    item.IsVipReward = false;
                }
            }
        }

        if (bindMoney != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (null != item)
            {
                item.InitMbindcoin(bindMoney);
                if (rewardType > 0)
                {
                    item.IsVipReward = true;
                }
                else
                {
                    item.IsVipReward = false;
                }
            }
        }

        if (null != numItems)
        {
            foreach(KeyValuePair<ItemNumerical_Type, int> kvp in numItems)
            {
                GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                item.InitGlobItem(kvp.Key, kvp.Value, CommonUI.AtlasCommonUIPic);
                if (rewardType > 0)
                {
                    item.IsVipReward = true;
                }
                else
                {
                    item.IsVipReward = false;
                }
            }
        }

        // A medal whose info is not yet in MedalData is skipped here; the window requests missing
        // medal info before it builds any rows.
        if (nMedalID > 0)
        {
            MedalInfo medal = MedalData.GetMedalInfo(nMedalID);
            if (null != medal)
            {
                CreateMedalItem(medal, rewardType > 0);
            }
        }
    }


    /// <summary>
    /// Occupies a medal icon and sets its VIP flag; a null medalInfo only logs an error and creates
    /// nothing.
    /// </summary>
    void CreateMedalItem(MedalInfo medalInfo, bool isVip)
    {
        if (null != medalInfo)
        {
            MedalUI_MedalEquipItem item = m_MedalCache.OccupyItem();

            if (null != item)
            {
                item.InitEquipItem(medalInfo);
                item.IsVipReward = isVip;
            }
        }
        else
        {
            Debug.LogError("RewardWithVipItem CreateMedalItem, medalInfo can not be null.");
        }
    }
}
