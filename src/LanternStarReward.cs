/*
 * Hosts the star reward window: it forwards the selected index to LanternStarRewardList and shows
 * whether the selected box was gained or how many stars it needs. Clicking a box scrolls the list
 * to it and refreshes that text, and the detail button opens the shared reward window with the
 * box's gold and items. Detail text always follows the list's CurRewardIndex.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternStarReward : MonoBehaviour
{
    [SerializeField]
    private LanternStarRewardList m_RewardList;

    [SerializeField]
    private UIImageButton m_BtnRewardDetial;
    [SerializeField]
    private UILabel m_LabelRewardTips;
    
    public void InitRewardList(byte index)
    {
        this.m_RewardList.InitRewardList(index);
    }

    /// <summary>
    /// Refreshes the detail text for the currently selected index, but rebuilds only the item
    /// matching the given index, which may differ.
    /// </summary>
    public void ResetRewardInfo(byte index)
    {
        this.SetRewardDetial();
        LanternStarRewardInfo tempInfo = LanternData.GetStarRewardInfoByIndex(index);
        if (tempInfo != null)
        {
            this.m_RewardList.RefreshRewardList(index, tempInfo);
        }
    }

    private void SetRewardDetial()
    {
        LanternStarRewardInfo tempInfo = LanternData.GetStarRewardInfoByIndex(this.m_RewardList.CurRewardIndex);
        if (tempInfo != null)
        {
            if (tempInfo.m_HasGained)
            {
                this.m_BtnRewardDetial.gameObject.SetActive(false);
                this.m_LabelRewardTips.text = SystemTips.GetTipsContent("LanternStar_RewardGained");
            }
            else
            {
                this.m_BtnRewardDetial.gameObject.SetActive(true);
                this.m_LabelRewardTips.text = SystemTips.GetTipsContent("LanternStar_RewardNeed", string.Empty, tempInfo.m_StarDemanded.ToString());
            }
        }
    }

    /// <summary>
    /// Selection must move first because SetRewardDetial reads the list's new CurRewardIndex.
    /// </summary>
    private void OnClickRewardBox(GameObject go)
    {
        if (go != null)
        {
            LanternStarRewardItem tempItem = go.GetComponent<LanternStarRewardItem>();
            if (tempItem != null)
            {
                this.m_RewardList.MoveToScene(tempItem.RewardIndex);
                this.SetRewardDetial();
            }
        }
    }

    private void OnClickDetialBtn()
    {
        LanternStarRewardInfo tempInfo = LanternData.GetStarRewardInfoByIndex(this.m_RewardList.CurRewardIndex);
        if (tempInfo != null)
        {
            RewardWndParam tempParam = new RewardWndParam();
            tempParam.m_type = RewardWndType.LanternStarReward;
            tempParam.AddMoney(Money_Type.GoldCoin, (uint)tempInfo.m_Money);
            tempParam.SetReward<RewardItemElem>(tempInfo.m_Reward);
            UIMgr.ShowUISync(UIFlag.ui_reward, tempParam);
        }
    }
    private void OnClickCloseBtn()
    {
        // Resetting the dock index makes the next MoveToScene scroll again for any nonzero index,
        // since MoveToScene does nothing when the index equals the dock.
        this.m_RewardList.DockRewardIndex = 0;
        this.gameObject.SetActive(false);
    }
}
