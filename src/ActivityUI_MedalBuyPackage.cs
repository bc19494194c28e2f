/*
 * Hosts the medal buy-package activity page. It fills the title, content and date labels from
 * AllActivityData.m_MedalBuyItemActivitiInfo and then sets up ActivityUI_MedalBuyPackageList. The
 * list reads reward pages back through GetRewardData and MaxPage, with one page per entry of
 * m_listReward. Start registers two server messages, medal info arriving and a reward claim
 * succeeding. Both make the list rebuild its current page, and the claim also shows a success tip
 * first.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Medal;
using System;
using UnityEngine;

public class ActivityUI_MedalBuyPackage : NetMonoBehaviour
{
    [SerializeField]
    UILabel m_ActiveTitle;

    [SerializeField]
    UILabel m_ActiveContent;

    [SerializeField]
    UILabel m_ActiveTime;

    [SerializeField]
    ActivityUI_MedalBuyPackageList m_medalList;

    /// <summary>
    /// Zero when no activity data is loaded.
    /// </summary>
    public int MaxPage
    {
        get
        {
            if (AllActivityData.m_MedalBuyItemActivitiInfo == null)
                return 0;
            return AllActivityData.m_MedalBuyItemActivitiInfo.m_listReward.Count;
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, OnMsg_BuyItemGotMedalRewardSuc);
    }

    void OnMsg_BuyItemGotMedalRewardSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Activity_GetMedalSuc"), null);
        m_medalList.RefreshActivityMedalUseMoneyList();
    }

    public void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        m_medalList.RefreshActivityMedalUseMoneyList();
    }

    public void InitMedalBuyPackage()
    {
        if (AllActivityData.m_MedalBuyItemActivitiInfo == null)
        {
            Debug.Log("Init Medal Buy Package Error: info is null");
            return;
        }

        m_ActiveTitle.text = AllActivityData.m_MedalBuyItemActivitiInfo.m_strTitle;
        m_ActiveContent.text = AllActivityData.m_MedalBuyItemActivitiInfo.m_strContent;
        // Slot 0 stays null; the open and close dates go in slots 1 and 2 as yyyy-MM-dd.
        string[] args = new string[3];
        args[1] = CommonFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_MedalBuyItemActivitiInfo.m_nOpenTime).ToString("yyyy-MM-dd");
        args[2] = CommonFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_MedalBuyItemActivitiInfo.m_nCloseTime).ToString("yyyy-MM-dd");

        m_ActiveTime.text = SystemTips.GetTipsContent("SpendReward_AcitveTime", args);

        // The list is set up after the labels, and it finds this component again by walking up its
        // parents.
        m_medalList.InitBuyPackageList();
    }

    /// <summary>
    /// Returns null for missing data or a page at or past the reward count. For example, with 3
    /// entries, page 3 gives null.
    /// </summary>
    public BuyItemGotMedalRewardData GetRewardData(int nPage)
    {
        if (AllActivityData.m_MedalBuyItemActivitiInfo != null && nPage < AllActivityData.m_MedalBuyItemActivitiInfo.m_listReward.Count)
        {
            return AllActivityData.m_MedalBuyItemActivitiInfo.m_listReward[nPage];
        }

        return null;
    }
}
