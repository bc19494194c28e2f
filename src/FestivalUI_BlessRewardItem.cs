/*
 * One reward tier: it shows the tier's label, sets the claim button from the claimed flag and the
 * blessing count, fills an inner grid with the gift items plus an optional money cell, and reports
 * the tier's height to its FestivalUI_BlessReward. The height is reported before the inner grid is
 * filled, so the owner can place the next tier.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

public class FestivalUI_BlessRewardItem : DragpanelItem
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

    private FestivalUI_BlessReward m_Control;
    private FestivalBlessGiftItem m_info;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache;

    public void SetRewardItem(FestivalBlessGiftItem info, FestivalUI_BlessReward control)
    {
        if (info == null)
        {
            Debug.Log("Set Bless Reward Item Error: info is null");
            return;
        }

        m_Control = control;
        m_info = info;
        
        m_RewardTarget.text = SystemTips.GetTipsContent("Festival_BlessReward", new string[] { null, info.m_Index.ToString(), info.m_BeBlessed.ToString() });

        if (info.m_AlreadyGet)
        {
            m_GetRewardBtn.isEnabled = false;
            m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_AlreadyGet");
        }
        else
        {
            // The button is enabled only when the tier is unclaimed and the player's total blessed
            // count reaches the tier's threshold; both unclaimed cases show the same label and
            // differ only in whether the button is enabled.
            if (AllActivityData.m_BlessInfo != null && AllActivityData.m_BlessInfo.m_BeBlessed >= info.m_BeBlessed)
            {
                m_GetRewardBtn.isEnabled = true;
                m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
            }
            else
            {
                m_GetRewardBtn.isEnabled = false;
                m_BtnWord.text = SystemTips.GetTipsContent("ChargeReward_GetReward");
            }
        }

        int num = info.m_GiftList.Count;

        if (info.m_Money > 0)
        {
            num++;
        }

        // Works out the number of grid rows as a ceiling division; for example, 4 gifts plus money
        // gives 5 cells, and with 4 per line that is 1 row plus 1 for the remainder, 2 rows.
        int lineNum = num / m_RewardsGrid.MaxPerLine;
        if (num % m_RewardsGrid.MaxPerLine != 0)
        {
            lineNum++;
        }

        // The height is 0.8 of a cell height per row plus a fixed 80; with 2 rows and a cell
        // height of 100 that is 160 + 80 = 240, which the owner subtracts from the next tier's y.
        Vector3 posOffset = new Vector3(0f, lineNum * m_RewardsGrid.CellHeight * 0.8f, 0f);
        posOffset.y += 80;
        m_Control.SetChargeRewardPos(posOffset);

        InitItemList(info.m_GiftList, info.m_Money);
    }

    private void InitItemList(System.Collections.Generic.List<RewardItemElem> itemList, int money)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_ItemPrefab, m_RewardsGrid);
        }

        // Resetting the cache lets the cells from an earlier call be reused for this tier's
        // contents.
        m_ItemCache.ResetCache();

        for (int i = 0; i < itemList.Count; i++)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitGlobItem(itemList[i].m_nItemID, itemList[i].m_nCount, itemList[i].m_nMatune);
            }
        }

        // The money cell is added after the gifts, so it is always the last cell in the grid.
        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }
    }

    private void OnClickGetBtn()
    {
        if (m_info != null && m_Control != null)
        {
            // Sends the tier's index, which FestivalUI_Control receives as the tier to claim.
            m_Control.ClickGetReward(m_info.m_Index);
        }
    }
}
