/*
 * Window that shows one level's rewards after a level-up. OnShowWnd takes a LevUpRewardParam from
 * the window data and fills the title, the content line with the level number, the reminder and
 * the reward list with items, money and bound coin. On confirm, if a next level is pending, it
 * opens a further reward window for that level, passing its item list and both money amounts and
 * this window's UIID. Otherwise it hides itself.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network;

public class RewardUI_ControlForLevUp : UIWnd
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private UILabel m_Remind;
    [SerializeField]
    private RewardUI_RewardList m_RewardList;
    private LevUpRewardParam m_RewardParam;
	 
	public override void OnShowWnd(WndData wndData)
	{
	    if( wndData != null && wndData.ExData != null )
		{
		    // ExData must be a LevUpRewardParam, or this cast throws. If ExData is absent,
		    // m_RewardParam stays unset, and the confirm handler later reads it.
		    m_RewardParam = (LevUpRewardParam)wndData.ExData;
			InitInfo();
		}
		base.OnShowWnd(wndData);
	}

    private void InitInfo()
    {
        // Only the second argument slot is filled, with the level number. The first slot stays
        // null.
        string[] args = new string[2];
        args[1] = m_RewardParam.m_ThisLev.ToString();
        m_Title.text = SystemTips.GetTipsContent( "Reward_LevelUp" );
        m_Content.text = SystemTips.GetTipsContent( "Reward_ThisLevelReward", args );
        m_Remind.text = SystemTips.GetTipsContent( "Reward_Remind" );
        InitRewardItemList( m_RewardParam.m_ThisLevReward, m_RewardParam.m_ThisLevMoney, m_RewardParam.m_ThisLevBindMCoin );
    }

    private void InitRewardItemList( List<RewardItemElem> rewardList, int money, int bindMCoin )
    {
        m_RewardList.InitItemList( rewardList, money, bindMCoin );
    }

    private void OnClickConfirmBtn()
    {
        // A positive next level means another reward is pending, so a LevelUp reward window is
        // opened for it rather than simply closing.
        if( m_RewardParam.m_NextLev > 0 )
        {
            RewardWndParam rewardParam = new RewardWndParam();
            rewardParam.m_type = RewardWndType.LevelUp;
            rewardParam.m_str = m_RewardParam.m_NextLev.ToString();
            rewardParam.m_rewards = m_RewardParam.m_NextLevReward;
            // The int amounts are cast to uint when added as gold coin and bound coin.
            rewardParam.AddMoney( Money_Type.GoldCoin, (uint)m_RewardParam.m_NextLevMoney );
            rewardParam.AddMoney( Money_Type.MBbind, (uint)m_RewardParam.m_NextLevBindMCoin );
            UIMgr.ShowUISync( UIFlag.ui_reward, rewardParam, UIID );
        }
        else
        {
            UIMgr.HideUI( UIID );
        }
    }

}
