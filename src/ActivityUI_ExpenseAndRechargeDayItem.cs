/*
 * Fills one row of the daily recharge-and-spend activity for ActivityUI_ExpenseAndRechargeControl.
 * Init stores the info and control, resets the claim button to disabled, and sets its text and
 * state from the claimed flag and the day's totals. It then writes the target text by award type,
 * reports the row's height so the control's cursor moves down, and fills the reward grid.
 * OnClickGetBtn later sends the stored index back through the control.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_ExpenseAndRechargeDayItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_RewardTarget;
    [SerializeField]
    private UIImageButton m_GetRewardBtn;
    [SerializeField]
    private UILabel m_BtnWord;
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;


    private ActivityUI_ExpenseAndRechargeControl m_Control;
    private global::PrideLor.Client.Network.Activity.ExpenseAndRechargeInfo m_info;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);	
    }

    /// <summary>
    /// Enables the button and adds an outline only when the condition holds. The false path changes
    /// only the text and depends on Init having already disabled the button and cleared the effect.
    /// </summary>
    private void SetButtonHelp(bool canHave)
    {
        if (canHave)
        {
            m_GetRewardBtn.isEnabled = true;
            m_BtnWord.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("SpendReward_GetReward");
            m_BtnWord.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            m_BtnWord.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("SpendReward_GetReward");
        }
    }
    private void SetBtnState()
    {
        // A claimed row keeps the disabled state set by Init and only switches its text.
        if (m_info.m_bAlreadyGet == true)
        {
            m_BtnWord.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("SpendReward_AlreadyGet");
        }
        else
        {
            PrideLor.Client.Common.AwardType type = m_info.GetAwardType();
            if(type == global::PrideLor.Client.Common.AwardType.Recharge)
            {
                SetButtonHelp(PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Recharge >= m_info.m_nRechargeValue);
            }
            else if (type == global::PrideLor.Client.Common.AwardType.Spend)
            {
                SetButtonHelp(PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Expense >= m_info.m_nSpendValue);
            }
            else if (type == global::PrideLor.Client.Common.AwardType.RechargeSpend)
            {
                // Recharge-plus-spend rows need both thresholds met: recharge 500 and spend 300
                // against targets of 400 and 400 stay disabled.
                SetButtonHelp(PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Recharge >= m_info.m_nRechargeValue && PrideLor.Client.Logic.Activity.AllActivityData.m_ExpenseAndRechargeDay.m_Expense >= m_info.m_nSpendValue);
            }
            
        }
    }

    public void Init(int index,global::PrideLor.Client.Network.Activity.ExpenseAndRechargeInfo info, ActivityUI_ExpenseAndRechargeControl control)
    {
        if (info == null)
        {
            Debug.Log("Set Reward Lev Item Error: info is null");
            return;
        }
        m_Control = control;
        m_info = info;
        // Reset first, so SetBtnState only has to turn claimable rows on.
        m_GetRewardBtn.isEnabled = false;
        m_BtnWord.effectStyle = UILabel.Effect.None;

        SetBtnState();

        global::PrideLor.Client.Common.AwardType type = info.GetAwardType();
        if(type == global::PrideLor.Client.Common.AwardType.Recharge)
        {
            m_RewardTarget.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DailyRehcarge_Txt", new string[3] { string.Empty,index.ToString(),info.m_nRechargeValue.ToString()});
        }
        else if (type == global::PrideLor.Client.Common.AwardType.Spend)
        {
            m_RewardTarget.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DailySpend_Txt", new string[3] { string.Empty,index.ToString(),info.m_nSpendValue.ToString()});
        }
        else if (type == global::PrideLor.Client.Common.AwardType.RechargeSpend)
        {
            // Shows the larger of the two thresholds: spend 200 and recharge 500 show 500.
            uint gapValue = info.m_nSpendValue <= info.m_nRechargeValue ? info.m_nRechargeValue : info.m_nSpendValue;
            m_RewardTarget.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DailyRechargeSpend_Txt", new string[3] { string.Empty, index.ToString(), gapValue.ToString() });
        }
        
        int needLine = info.m_ListItem.Count;
        if (info.m_nMoney > 0) needLine++;
        if (info.m_nBindMCoin > 0) needLine++;
        int fullLine = 0;
        // With MaxPerLine 0 the row counts 0 lines and skips the division. Otherwise 4 cells with
        // MaxPerLine 3 give 2 lines.
        if (m_RewardsGrid.MaxPerLine > 0)
        {
            fullLine = needLine / m_RewardsGrid.MaxPerLine;
            if (needLine % m_RewardsGrid.MaxPerLine != 0) fullLine++;
        }
        

        // Height is 80% of the grid lines plus 60. SetSpendRewardPos subtracts it from the
        // control's cursor, so 2 lines at CellHeight 100 move the cursor down by 220.
        Vector3 offset = new Vector3(0, fullLine * m_RewardsGrid.CellHeight * 0.8f, 0);
        offset.y += 60;
        m_Control.SetSpendRewardPos(offset);

        InitItemList(info.m_ListItem, m_info.m_nMoney, m_info.m_nBindMCoin);
    }


    /// <summary>
    /// Money and bound coin arrive as uint and are cast to int for the goods cells; a zero amount
    /// adds no cell.
    /// </summary>
    private void InitItemList(List<PrideLor.Client.Network.RewardItemElem> itemList, uint money, uint bindmcoin)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }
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
                item.InitMoney((int)money);
            }
        }
        if (bindmcoin != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMbindcoin((int)bindmcoin);
            }
        }
    }

    void OnClickGetBtn()
    {
        m_Control.RequestReward(m_info.m_nIndex);
    }
}
