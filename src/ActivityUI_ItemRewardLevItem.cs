/*
 * Fills one reward-level row of the item reward activity. It shows a target label, a claim button
 * that is enabled once the shared coin count in AllActivityData reaches the row's target, a coin
 * icon, and a grid of reward goods with an optional money cell. SetRewardLevItem must run first,
 * because it stores the info and control that the click handlers read later. Clicking the button
 * shows a yes/no exchange tip, and Yes passes the row's index to the control's ClickGetReward.
 * Reward cells come from a cache that is reset and refilled on every call.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Activity;

public class ActivityUI_ItemRewardLevItem : DragpanelItem
{
    [SerializeField]
    private UILabel           m_RewardTarget;
    [SerializeField]
    private UIImageButton     m_GetRewardBtn;   
    [SerializeField]
    private UILabel           m_BtnWord;
    [SerializeField]
    private UISimpleGrid      m_RewardsGrid;   
    [SerializeField]
    private GameObject        m_ItemPrefab;
    [SerializeField]
    private GlobUI_GoodsItem  m_CoinItem;
    
    /// <summary>
    /// Set by SetRewardLevItem. It receives both the layout offset and the claim request.
    /// </summary>
    private ActivityUI_ItemRewardControl              m_Control;
    /// <summary>
    /// Row data from the last SetRewardLevItem call. OnClickGetBtn checks it for null, and
    /// RequestExchangeitem reads its index.
    /// </summary>
    private ItemRewardInfo                            m_info;

    /// <summary>
    /// Created on the first InitItemList call and kept, so later calls recycle the same cells.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem>      m_ItemCache;

    public void SetRewardLevItem(ItemRewardInfo info, ActivityUI_ItemRewardControl control)
    {
        // A null info returns before anything is stored, so the previous info and control stay in
        // place.
        if (info == null)
        {
            Debug.Log("Set Reward Lev Item Error: info is null");
            return;
        }
        m_Control = control;
        m_info = info;

        // Slot 0 of the tip arguments is left null, and the row index goes in slot 1.
        m_RewardTarget.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemReward_TargetLev", new string[] { null, info.m_nIndex.ToString() });

        // The button is live only when the current coin count is at least the target. For example,
        // 40 coins against a target of 50 leaves it disabled and removes the outline from its
        // word.
        if (PrideLor.Client.Logic.Activity.AllActivityData.m_ItemRewardInfo.m_CoinCount >= info.m_nTarget)
        {
            m_GetRewardBtn.isEnabled = true;
            m_BtnWord.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            m_GetRewardBtn.isEnabled = false;
            m_BtnWord.effectStyle = UILabel.Effect.None;
        }

        // Money counts as one extra cell only when it is positive.
        int rewardItemNum = info.m_listItem.Count;
        if (info.m_nMoney > 0)
        {
            rewardItemNum++;
        }
         
        // Rows are the ceiling of cells over MaxPerLine: 7 cells at 4 per line gives 7 / 4 = 1,
        // plus 1 for the remainder, so 2 rows.
        int row = rewardItemNum / m_RewardsGrid.MaxPerLine;
        if (rewardItemNum % m_RewardsGrid.MaxPerLine != 0)
        {
            row++;
        }

        // The offset is 0.8 of the grid height for those rows plus 80. With 2 rows and a cell
        // height of 100, that is 160 + 80 = 240, which is handed to the control's
        // SetItemRewardPos.
        Vector3 offset = new Vector3(0f, row * m_RewardsGrid.CellHeight * 0.8f, 0f);
        offset.y += 80f;
        m_Control.SetItemRewardPos(offset);

        // The coin icon shows the row's item type, with the target cast to ushort as its count.
        m_CoinItem.InitGlobItem(info.m_nItemType, (ushort)info.m_nTarget, 0);
     
        InitItemList(info.m_listItem, info.m_nMoney);
    }

    /// <summary>
    /// Builds a one-element reward list of the row's item type and target count, so GetExchangeTips
    /// can word the confirmation. Only the Yes answer reaches RequestExchangeitem.
    /// </summary>
    void OnClickGetBtn()
    {  
        if (m_info != null)
        {
            List<PrideLor.Client.Network.RewardItemElem> rewardlist = new List<PrideLor.Client.Network.RewardItemElem>();
            PrideLor.Client.Network.RewardItemElem rw = new PrideLor.Client.Network.RewardItemElem();
            rw.m_nItemID = m_info.m_nItemType;
            rw.m_nCount = (ushort)m_info.m_nTarget;
            rewardlist.Add(rw);
            string strTips = GlobalFunc.GetExchangeTips(rewardlist, 0, 0, 0);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(strTips, RequestExchangeitem, null);            
        }
        else
        {
            Debug.LogError("ActivityUI_ItemRewardLevItem OnClickGetBtn m_info can not be null");
        }
    }

    void RequestExchangeitem()
    {
        m_Control.ClickGetReward(m_info.m_nIndex);
    }

    void InitItemList(List<PrideLor.Client.Network.RewardItemElem> itemList,int money)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }
        // The cache is reset before cells are occupied, so cells from earlier content are reused
        // from the start.
        m_ItemCache.ResetCache();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
            // A null cell from the cache is skipped, and that reward goes unshown.
            if (goodsItem != null)
            {
                goodsItem.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }                                            
        }

        // Money, when non-zero, takes the cell after all the goods.
        if (money != 0)
        {
            GlobUI_GoodsItem goodsItem = m_ItemCache.OccupyItem();
            if (goodsItem != null)
            {                
                goodsItem.InitMoney(money);
            }  
        }           
    }
}
