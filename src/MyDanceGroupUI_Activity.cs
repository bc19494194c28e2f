/*
 * Shows the dance group star activity panel: contribution, position title, star packet items,
 * reward counts, and three add-power buttons whose enabled state and tips come from remaining use
 * counts. Button handlers only send requests through MyDanceGroupUI_Control; the public methods
 * ResetPower, AddPowerNotify and OpenPacket redraw parts of the panel. All displayed values are
 * read from the static MyDanceGroupData state. Star items are matched to star levels by array
 * index level minus 1.
 */
using UnityEngine;

public class MyDanceGroupUI_Activity : MonoBehaviour
{
    [SerializeField]
    MyDanceGroupUI_Control m_Control;

    [SerializeField]
    UILabel m_CareerLabel;
    [SerializeField]
    UILabel m_ContributionLabel;
    [SerializeField]
    DanceGroupHanllUI_ActivityPacketItem[] m_starList;
    [SerializeField]
    UILabel m_MoneyLabel;
    [SerializeField]
    UILabel m_MCoinLabel;

    [SerializeField]
    Glob_HelpCtrl m_Rule;//活动规则
    
    [SerializeField]
    UIImageButton m_BtnAddNormal;
    [SerializeField]
    UIImageButton m_BtnAddMoney;
    [SerializeField]
    UIImageButton m_BtnAddMCoin;
    [SerializeField]
    UILabel m_LabelNormalTip;
    [SerializeField]
    UILabel m_LabelMoneyTip;
    [SerializeField]
    UILabel m_LabelMCoinTip;



    /// <summary>
    /// Every star item starts hidden; InitActivity shows only the levels present in the activity
    /// data.
    /// </summary>
    void Start()
    {
        int maxStar = m_starList.Length;
        for(int i = 0; i < maxStar; ++i)
        {
            m_starList[i].gameObject.SetActive(false);
        }
    }

    #region 按钮
    void OnMCoinBtn()
    {
        // Each add-power button sends its DanceGroupAddPowerType as an int. Only the request is
        // sent here, and nothing on the panel changes.
        m_Control.RequestDanceGroupActivityStarAddPower((int)PrideLor.Client.Common.DanceGroupAddPowerType.MCoin);
    }

    void OnMoneyBtn()
    {
        m_Control.RequestDanceGroupActivityStarAddPower((int)PrideLor.Client.Common.DanceGroupAddPowerType.Money);
    }

    void OnNormalBtn()
    {
        m_Control.RequestDanceGroupActivityStarAddPower((int)PrideLor.Client.Common.DanceGroupAddPowerType.Normal);
    }

    void OnRuleBtn()
    {
        // The rule window is optional; its title comes from the tip table and its body from the
        // activity info.
        if (m_Rule != null)
        {
            m_Rule.gameObject.SetActive(true);
            m_Rule.SetHelp(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Rule"),
                           PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_strRuleContent);
            m_Rule.Show();
        }
    }

    public void OnOpenPacket(ushort nStarLevel)
    {
        // Only sends the open request for this star level; the packet animation and reward window
        // are handled in OpenPacket.
        m_Control.RequestDanceGroupActivityStarOpenPacket(nStarLevel);
    }
    #endregion


    public void InitActivity(bool bForce)
    {
        // With no activity, or when forced, only contribution and title are refreshed and every
        // star object is hidden; the money and coin labels and the buttons are left as they were.
        if(!PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_HasActivity || bForce)
        {
            m_ContributionLabel.text = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyContribution.ToString();
            m_CareerLabel.text = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.GetPositionTitle(PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyPosition);

            int starCount = m_starList.Length;
            for (int i = 0; i < starCount; i++)
            {
                m_starList[i].ShowStarObject(false);
            }
        }
        else
        {
            m_CareerLabel.text = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.GetPositionTitle(PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyPosition);
            m_ContributionLabel.text = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyContribution.ToString();
            // The money and coin reward counts are filled into their tip templates, and the button
            // states are set before the star items are shown.
            m_MoneyLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Activity_Money", 
                new string[]{string.Empty,PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nMoneyNum.ToString()});
            m_MCoinLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_Activity_MCoin", 
                new string[]{ string.Empty,PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nMCoinNum.ToString()});

             //按钮的状态
            SetBtnState();

            // Each key is a one-based star level mapped to array index key-1. Levels with no
            // matching slot in m_starList are skipped, e.g. level 6 when there are 5 items.
            foreach (ushort key in PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_starBaseInfoList.Keys)
            {
                PrideLor.Client.Network.DanceGroup.DanceGroupActivityStarBaseInfo value = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_starBaseInfoList[key];
                if (value != null)
                {
                    if (m_starList.Length > key - 1)
                    {
                        int index = key - 1;
                        DanceGroupHanllUI_ActivityPacketItem item = m_starList[index];
                        if (item != null)
                        {
                            item.gameObject.SetActive(true);
                            item.InitStarInfo(value, this);
                        }
                        else
                        {
                            Debug.LogError("MyDanceGroup init activity failed.DanceGroupHanllUI_ActivityPacketItem can not be null.");
                        }
                    }
                }
            }
        }
    }

    public void ResetPower()
    {
        m_ContributionLabel.text = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_MyContribution.ToString();

        //当前活跃度作用在当前等级
        int nCurIndex = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nStarLevel - 1;
        // Only the item for the current star level takes the new power value: level 3 uses index 2
        // and needs at least 3 items, while other items keep their display.
        if (m_starList.Length >= PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nStarLevel)
        {
            if (m_starList[nCurIndex] != null)
            {
                DanceGroupHanllUI_ActivityPacketItem item = m_starList[nCurIndex].GetComponent<DanceGroupHanllUI_ActivityPacketItem>();
                if (item != null)
                {
                    item.ResetPower(PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue);
                }
            }
        }
        //按钮的状态
        SetBtnState();
    }

    public void AddPowerNotify(PrideLor.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityStarAddPowerNotify msg)
    {
        int nOldLevel = msg.m_nOldStarLevel;
        // The item at the old level shows its packet icon; ResetPower then updates the item at the
        // current level from the activity info, which may be a different item.
        DanceGroupHanllUI_ActivityPacketItem cellItem = m_starList[nOldLevel - 1];
        if (cellItem != null)
        {
            cellItem.ShowPacketIcon();
        }
        ResetPower();
    }

    public void OpenPacket(ushort nStarLevel)
    {
        // Levels above the item count are ignored. The reward list below is looked up by the star
        // level itself, not by the zero-based index.
        if (m_starList.Length >= nStarLevel)
        {
            int nIndex = nStarLevel - 1;
            DanceGroupHanllUI_ActivityPacketItem cellItem = m_starList[nIndex];
            if (cellItem != null)
            {
                // Opens the item's packet, then shows that level's packet rewards in the shared
                // reward window.
                cellItem.OpenPacket();

                //弹出奖励showui reward
                PrideLor.Client.Logic.Reward.RewardWndParam param = new PrideLor.Client.Logic.Reward.RewardWndParam();
                param.m_type = PrideLor.Client.Logic.Reward.RewardWndType.DanceGroupActivityRewardGain;
                param.m_str = string.Empty;
                param.SetReward(PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_packetRewardList[nStarLevel]);
                UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_reward, param);
            }
        }
    }

    public void ShowStarResTips(ushort nStarLevel)
    {
        // The star base info is looked up directly by level; the tip shows the star's name and its
        // three con values in the order low, mid, high.
        PrideLor.Client.Network.DanceGroup.DanceGroupActivityStarBaseInfo startInfo = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_starBaseInfoList[nStarLevel];
        if (startInfo != null)
        {
            string strMsg = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_AcitivtyResDes",new string[]{string.Empty,startInfo.m_strName,
                           startInfo.m_conLow.ToString(),startInfo.m_conMid.ToString(),startInfo.m_conHigh.ToString()});
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(strMsg, null);
        }
    }

    public void ShowFirstLoginReward()
    {
        // Shows the first-login rewards from the activity info in the shared reward window, with
        // no extra text.
        PrideLor.Client.Logic.Reward.RewardWndParam param = new PrideLor.Client.Logic.Reward.RewardWndParam();
        param.m_type = PrideLor.Client.Logic.Reward.RewardWndType.DanceGroupActivityRewardFirstLogin;
        param.m_str = string.Empty;
        param.SetReward(PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_rewardList);
        UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_reward, param);
    }

    /// <summary>
    /// Hides the panel by deactivating its own GameObject.
    /// </summary>
    void OnClickClostBtn()
    {
        gameObject.SetActive(false);
    }

    void SetBtnState()
    {
        // With no activity info, the buttons and tips keep their previous state.
        if (PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo != null)
        {
            // Remaining uses are the total minus the used count for each type: a total of 5 and 2
            // used leaves 3, which enables the button and shows 3 in its tip. A result of 0 or
            // less disables the button and shows the used-up text.
            int nRemainNormalCount = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nTotalNormalCount - PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nNormalCount;
            int nRemainMoneyCount = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nTotalMoneyCount - PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nMoneyCount;
            int nRemainMCoinCount = PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nTotalMCoinCount - PrideLor.Client.Logic.DanceGroup.MyDanceGroupData.m_activityInfo.m_nMCoinCount;

            if (nRemainNormalCount > 0)
            {
                m_BtnAddNormal.isEnabled = true;
                m_LabelNormalTip.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ActNormalFireTip",new string[]{ string.Empty,nRemainNormalCount.ToString()});
            }
            else
            {
                 m_BtnAddNormal.isEnabled = false;
                 m_LabelNormalTip.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ActNormalFire");
            }

            if (nRemainMoneyCount > 0)
            {
                m_BtnAddMoney.isEnabled = true;
                m_LabelMoneyTip.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ActMoneyFireTip", 
                    new string[]{ string.Empty, nRemainMoneyCount.ToString() });
            }
            else
            {
                m_BtnAddMoney.isEnabled = false;
                m_LabelMoneyTip.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ActMoneyFire");
            }

            if (nRemainMCoinCount > 0)
            {
                m_BtnAddMCoin.isEnabled = true;
                m_LabelMCoinTip.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ActMCoinFireTip",
                    new string[]{string.Empty,nRemainMCoinCount.ToString()});
            }
            else
            {
                m_BtnAddMCoin.isEnabled = false;
                m_LabelMCoinTip.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ActMCoinFire");
            }
        }
    }
}
