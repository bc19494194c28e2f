/*
 * Shows an exclusive activity's title, content and reward list, and handles its reward button. The
 * info's m_bIsCharge flag decides both the button label and the click action. When set, the click
 * requests the reward through m_control; when unset, it opens the charge page URL.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;

public class ActivityUI_ProprietaryControl : MonoBehaviour
{
    [SerializeField]
    ActivityCenterUI_Control m_control;
    [SerializeField]
    UILabel m_activeTitle;
    [SerializeField]
    UILabel m_activeTitleContent;
    [SerializeField]
    UILabel m_getRewardBtn;
    [SerializeField]
    RewardUI_RewardList m_rewardList;
    [SerializeField]
    UIImageButton m_ImageBtn;

    public Vector3 m_OriginPos = Vector3.zero;

    public void InitActivityInfo()
    {
        if (AllActivityData.m_proprietaryDataInfo == null)
        {
            Debug.Log("Init Activity Info Error: info is null");
            return;
        }

        //活动页面赋值

        m_activeTitle.text = AllActivityData.m_proprietaryDataInfo.m_Title;
        m_activeTitleContent.text = AllActivityData.m_proprietaryDataInfo.m_Content;
        // Only in the charge case is the button's enabled state updated, turning it off once
        // m_bHasReward is true.
        if (AllActivityData.m_proprietaryDataInfo.m_bIsCharge)
        {
            m_getRewardBtn.text = SystemTips.GetTipsContent( "Activity_Charge" );
            ResetImageBtnState();
        }
        else
        {
            m_getRewardBtn.text = SystemTips.GetTipsContent( "Activity_Free" );
        }
       
        //赋值
        InitRewardItemList(AllActivityData.m_proprietaryDataInfo.m_Rewards, (int)AllActivityData.m_proprietaryDataInfo.m_nMoney);		
    }

    // 请求领取奖励
    public void ClickGetReward()
    {
        if (AllActivityData.m_proprietaryDataInfo.m_bIsCharge)
        {
            m_control.RequestGetProprietaryReward();
        }
        else
        {
            // 打开充值页面
            Application.OpenURL(PrideLor.Client.Common.CommonDef.s_DownloadChargeURL);
        }
    }

    private void InitRewardItemList(List<RewardItemElem> rewardList, int nMoney)
    {
        // 赋值 物品 礼包展示
        m_rewardList.InitItemList( rewardList, nMoney );
    }

    /// <summary>
    /// 按钮是否可用
    /// </summary>
    public void ResetImageBtnState()
    {
        m_ImageBtn.isEnabled = !AllActivityData.m_proprietaryDataInfo.m_bHasReward;
    }

}
