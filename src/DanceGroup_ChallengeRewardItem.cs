/*
 * A pooled reward entry that shows one reward item through m_Item and hides that item whenever the
 * cache hides the entry.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class DanceGroup_ChallengeRewardItem : DragpanelItem
{
    public DanceGroup_ChallengeRewardItem()
    {
    }

    #region
    public override void OnHideItem()
    {
        base.OnHideItem();

        ClearRewardItem();
    }

    public void InitRewardItem(RewardItemElem rewardItem)
    {
        // A null reward or an item id of zero leaves m_Item hidden, as OnHideItem left it.
        if (rewardItem != null && rewardItem.m_nItemID > 0)
        {
            m_Item.gameObject.SetActive(true);
            m_Item.InitGlobItem(rewardItem.m_nItemID, rewardItem.m_nCount, rewardItem.m_nMatune);
        }
    }
    #endregion

    #region
    void ClearRewardItem()
    {
        m_Item.gameObject.SetActive(false);
    }
    #endregion

    [SerializeField]
    GlobUI_GoodsItem m_Item;
}
