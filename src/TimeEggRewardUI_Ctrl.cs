/*
 * Shows the rewards from opening a time-limited egg. TimeEggRewardWndParam carries the open type,
 * a name string, money, the main and extra reward lists and a couple id, and arrives as the
 * window's extra data. InitInfo chooses the wording for opening alone or together, fills the main
 * list with the money, and fills the extra gift list only when it has items. Its relation text is
 * couple or friend. Both close buttons hide the window and send a stop-use-item amusement action.
 */
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;

using UnityEngine;

/// <summary>
/// 限时蛋礼物奖励
/// </summary>
public class TimeEggRewardWndParam
{
    public OpenEggType m_type;
    public string m_str=string.Empty;
    public int m_money;
    public List<RewardItemElem> m_rewards = new List<RewardItemElem>();
    /// <summary>
    /// Compared with the local couple partner's role id to choose couple or friend wording for the
    /// extra gifts; 0 never counts as couple.
    /// </summary>
    public uint m_CoupleId;
    /// <summary>
    /// When empty, the extra gift label and list are not filled.
    /// </summary>
    public List<RewardItemElem> m_extraRewards=new List<RewardItemElem>();
}
public class TimeEggRewardUI_Ctrl : UIWnd
{
    /// <summary>
    /// 主要奖励
    /// </summary>
    [SerializeField]
    private RewardUI_RewardList m_RewardList;
    [SerializeField]
    private RewardUI_RewardList m_ExtraRewardList;
    
    [SerializeField]
    private UILabel m_Remind;
    [SerializeField]
    private UILabel m_LabelContent;
    [SerializeField]
    private UILabel m_LabelExtraContent;
    private TimeEggRewardWndParam m_RewardParam;

    /// <summary>
    /// Only OpenAlone and Together set the content and reminder labels; any other type leaves them
    /// as they were.
    /// </summary>
    private OpenEggType m_RewardType;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_RewardParam = (TimeEggRewardWndParam)wndData.ExData;
            m_RewardType = m_RewardParam.m_type;
            InitInfo();
        }
       
        base.OnShowWnd(wndData);
    }
    private void InitInfo()
    {
        // Format arguments for the tips. Index 1 first holds the name string for the together text
        // and is later replaced by the relation text; index 0 is never set.
        string[] temp = new string[2];
        temp[1] = m_RewardParam.m_str;
        if (m_RewardType == OpenEggType.OpenAlone)
        {
            m_LabelContent.text = SystemTips.GetTipsContent("TimeEgg_RewardTipsSelf");
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        else if (m_RewardType == OpenEggType.Together)
        {
            m_LabelContent.text = SystemTips.GetTipsContent("TimeEgg_RewardTipsTogether", temp);
            m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
        }
        InitRewardItemList(m_RewardParam.m_rewards, m_RewardParam.m_money);
        if (m_RewardParam.m_extraRewards.Count > 0)
        { 
            string relation="TimeEggRelation_Friend";
            // Couple wording needs a nonzero id, local couple info, and a match with the partner's
            // role id; anything else uses friend wording.
            if (m_RewardParam.m_CoupleId != 0 && CoupleData.m_MyCoupleInfo!=null && m_RewardParam.m_CoupleId == CoupleData.m_MyCoupleInfo.m_CoupleRoleId)
            {
                relation="TimeEggRelation_Couple";
            }
            // Overwritten only after the main content label was already built, so that label keeps
            // the name string.
            temp[1] =SystemTips.GetTipsContent(relation);
            m_LabelExtraContent.text = SystemTips.GetTipsContent("TimeEgg_GiftTips", temp);

            InitExtraItemList(m_RewardParam.m_extraRewards);
        }
    }
    private void InitRewardItemList(List<RewardItemElem> rewardList,int money)
    {
        m_RewardList.InitItemList(rewardList, money);    
    }
    private void InitExtraItemList(List<RewardItemElem> rewardList)
    {
        // The extra gift list passes 0 money, so money appears only in the main list.
        m_ExtraRewardList.InitItemList(rewardList,0);
    
    }
    private void OnClickConfirmBtn()
    {
        CloseEnd();
    }
    private void OnClickCloseBtn()
    {
        CloseEnd();
    }
    private void CloseEnd()
    {
        UIMgr.HideUI(UIID);
        AmusementActionParam_StopUseItem actionParam = new AmusementActionParam_StopUseItem();
        GameMsg_C2S_DoAmusementAction msg=new GameMsg_C2S_DoAmusementAction()
        {
            m_ActionType = actionParam.ActionType,
            m_Param = actionParam
        };
        NetworkMgr.SendMsg(msg);

    }
}
