/*
 * Fills one row of a charge-reward list. SetRewardLevItem writes the target text and sets the
 * claim button from the claimed flag and the player's accumulated charge total. It then reports
 * the row's height to the owning control and fills the row's reward grid through a goods-cell
 * cache that is created once per row. The info and control are kept so OnClickGetBtn can send this
 * row's index back later.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_ChargeRewardLevItem : DragpanelItem {
    [SerializeField] private UILabel m_RewardTarget;
    [SerializeField] private UIImageButton m_GetRewardBtn;
    [SerializeField] private UILabel m_BtnWord;
    [SerializeField] private UISimpleGrid m_RewardsGrid;
    [SerializeField] private GameObject m_ItemPrefab;


    private ActivityUI_ChargeRewardControl m_Control;
    private PrideLor.Client.Network.Activity.ChargeRewardInfo m_info;


    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;
    
    public void SetRewardLevItem(PrideLor.Client.Network.Activity.ChargeRewardInfo info,ActivityUI_ChargeRewardControl control)
    {
        if (info == null)
        {
            Debug.Log("Set Reward Lev Item Error: info is null");
            return;
        }
        m_Control = control;
        m_info = info;
        // Slot 0 stays null; slots 1 and 2 carry the row index and the target amount for the tip
        // template.
        string[] strdata = new string[3];
        strdata[1] = info.m_nIndex.ToString();
        strdata[2] = info.m_nTarget.ToString();
        m_RewardTarget.text = global::PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChargeReward_TargetLev",strdata);

        if (info.m_bAlreadyGet)
        {
            m_GetRewardBtn.isEnabled = false;
            m_BtnWord.text = global::PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChargeReward_AlreadyGet");
            m_BtnWord.color = Color.white;
        }
        else
        {
            // Claimable once the accumulated charge reaches the target, inclusive: a total of 1000
            // against a target of 1000 enables the button.
            if (PrideLor.Client.Logic.Activity.AllActivityData.m_ChargeRewardInfo.m_nChargeGrandTotal >= info.m_nTarget)
            {
                m_GetRewardBtn.isEnabled = true;
                m_BtnWord.text = global::PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChargeReward_GetReward");
                m_BtnWord.effectStyle = UILabel.Effect.Outline;
            }
            else
            {
                m_GetRewardBtn.isEnabled = false;
                m_BtnWord.text = global::PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChargeReward_GetReward");
                m_BtnWord.effectStyle = UILabel.Effect.None;
            }
        }

        // Counts reward cells, one per item plus one each for money and bound coin when positive,
        // then rounds up to whole grid lines. Example: 5 items with money and coin give 7 cells;
        // with MaxPerLine 4 that is 1 full line plus remainder 3, so 2 lines.
        int needLine = info.m_listItem.Count;
        if (info.m_nMoney > 0) needLine++;
        if (info.m_nBindMCoin > 0) needLine++;
        int fullLine = needLine / m_RewardsGrid.MaxPerLine;
        if (needLine % m_RewardsGrid.MaxPerLine != 0) fullLine++;

        // Row height is 80% of the grid lines' height plus 80: 2 lines at CellHeight 100 give 160
        // + 80 = 240.
        Vector3 offset = new Vector3(0,fullLine * m_RewardsGrid.CellHeight * 0.8f,0);
        offset.y += 80;
        m_Control.SetChargeRewardPos(offset);

        InitItemList(info.m_listItem, info.m_nMoney, info.m_nBindMCoin);

    }

    private void OnClickGetBtn()
    {
        // Relies on m_info stored by SetRewardLevItem, so that must have run first.
        m_Control.ClickGetReward(m_info.m_nIndex);
    }


    private void InitItemList(List<PrideLor.Client.Network.RewardItemElem> itemList,int money, int bindmcoin)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }
        // The cache is reset on each call before cells are occupied again. Items fill cells first,
        // then the money cell, with the bound-coin cell last; a null cell is skipped.
        m_ItemCache.ResetCache();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if(item != null)
		    {
                item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
		    }

        }
        if(money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
        if(bindmcoin != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if(item != null)
            {
                item.InitMbindcoin(bindmcoin);
            }
        }
    }
} // ActivityUI_ChargeRewardLevItem
