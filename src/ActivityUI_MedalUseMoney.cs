/*
 * Hosts the medal spend activity page. It fills the title, content, dates and the player's
 * cumulative amount from AllActivityData.m_MedalSpendActivitiInfo, then starts
 * ActivityUI_MedalUseMoneyList. Reward pages are read from m_listReward through GetRewardData and
 * MaxPage. Start registers two server messages, medal info arriving and a spend reward claim
 * succeeding. Both refresh the list's current page, and a successful claim also shows a tip first.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Medal;
using System;
using UnityEngine;

public class ActivityUI_MedalUseMoney : NetMonoBehaviour
{
    [SerializeField]
    UILabel m_ActiveTitle;

    [SerializeField]
    UILabel m_ActiveContent;

    [SerializeField]
    UILabel m_ActiveTime;

	[SerializeField]
	UILabel m_ActiveCurValue;

    [SerializeField]
    ActivityUI_MedalUseMoneyList m_medalList;

    public int MaxPage
    {
        get
        {
            // One page per reward entry of the spend activity.
            return AllActivityData.m_MedalSpendActivitiInfo.m_listReward.Count;
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, OnMsg_SpendForMedalRewardSuc);
    }

    void OnMsg_SpendForMedalRewardSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Activity_GetMedalSuc"), null);
        m_medalList.RefreshActivityMedalUseMoneyList();
    }

    public void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        m_medalList.RefreshActivityMedalUseMoneyList();
    }

    public void InitMedalUseMoney()
    {
        if (AllActivityData.m_MedalSpendActivitiInfo == null)
        {
            Debug.Log("Init Medal Use Money Error: info is null");
            return;
        }

        m_ActiveTitle.text = AllActivityData.m_MedalSpendActivitiInfo.m_strTitle;
        m_ActiveContent.text = AllActivityData.m_MedalSpendActivitiInfo.m_strContent;
        string[] args = new string[3];
        // Slot 0 stays null; the open and close dates go in slots 1 and 2 as yyyy-MM-dd.
        args[1] = CommonFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_MedalSpendActivitiInfo.m_nOpenTime).ToString("yyyy-MM-dd");
        args[2] = CommonFunc.GetDateTimeByInt32From1970((int)AllActivityData.m_MedalSpendActivitiInfo.m_nCloseTime).ToString("yyyy-MM-dd");

        m_ActiveTime.text = SystemTips.GetTipsContent("SpendReward_AcitveTime", args);

        // Slot 0 stays null, and the cumulative amount goes in slot 1.
        string[] unitArgs = new string[2];
        unitArgs[1] = AllActivityData.m_MedalSpendActivitiInfo.m_nCumulativeAmount.ToString();

        // Types 1 and 2 pick different tip keys. Any other type leaves the label with its previous
        // text.
        if (AllActivityData.m_MedalSpendActivitiInfo.m_nCumulativeType == 1)
        {
            m_ActiveCurValue.text = SystemTips.GetTipsContent("SpendReward_MySpendOnlyM", unitArgs);
        }
        else if (AllActivityData.m_MedalSpendActivitiInfo.m_nCumulativeType == 2)
        {
            m_ActiveCurValue.text = SystemTips.GetTipsContent("SpendReward_MySpendTotal", unitArgs);
        }
           
        // The list is started only after all labels are filled.
        m_medalList.InitUseMoney();
    }

    /// <summary>
    /// Returns null for missing data or a page at or past the reward count. For example, with 4
    /// entries, page 4 gives null.
    /// </summary>
    public CumulativeSpendForMedalRewardData GetRewardData(int nPage)
    {
        if (AllActivityData.m_MedalSpendActivitiInfo != null && nPage < AllActivityData.m_MedalSpendActivitiInfo.m_listReward.Count)
        {
            return AllActivityData.m_MedalSpendActivitiInfo.m_listReward[nPage];
        }

        return null;
    }
}
