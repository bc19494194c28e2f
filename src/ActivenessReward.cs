/*
 * Drives one reward chest on the daily activeness bar. The controller assigns RewardInfo and
 * ActivenessViewCtrl and then calls UpdateView. UpdateView reloads RewardInfo from ActivenessData
 * by index and redraws the threshold label, the chest sprite, the progress background and the
 * finish icon. The chest's status is recomputed on each read by comparing its MinActiveness with
 * ActivenessData.DayActiveness and checking the Recived flag. A click shows the contents of a
 * locked chest, sends a claim for an unlocked unclaimed one, and does nothing once claimed. While
 * enabled, the chest also refreshes itself when the ranking reward view closes.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using Common = PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;

public class ActivenessReward : MonoBehaviour
{
    #region Variable Definition

    /// <summary>
    /// Stored as a byte; ResetRewardBoxSprite, ResetProgressBG, OnClickBtn and OnShowRewardView all
    /// branch on these three states.
    /// </summary>
    private enum ERewardStatus : byte
    {
        Locked = 0,
        UnlockedReceived = 1,
        UnlockedNotReceived = 2,
    }

    [SerializeField]
    private UILabel m_Label;
    [SerializeField]
    private UIImageButton m_RewardBoxButton;
    [SerializeField]
    private GameObject m_CanReceiveAnimObj;
    [SerializeField]
    private GameObject m_ProgressBG;
    [SerializeField]
    private GameObject m_FinishIconBg;


    #endregion
	
	

    #region Property

    /// <summary>
    /// Set by the controller when it spawns the chest; OnClickBtn does nothing while it is null.
    /// </summary>
    public ActivenessUI_Controller ActivenessViewCtrl
    {
        get;
        set;
    }

    /// <summary>
    /// Replaced by a fresh copy from ActivenessData on every UpdateView, so the Recived flag
    /// follows the latest data.
    /// </summary>
    public ActivenessRewardInfo RewardInfo
    {
        get;
        set;
    }

    /// <summary>
    /// For example, with MinActiveness 60: a day score of 45 gives Locked; a score of 60 or more
    /// gives UnlockedNotReceived while Recived is false and UnlockedReceived once it is true.
    /// </summary>
    private ERewardStatus RewardStatus
    {
        get
        {
            if (RewardInfo.MinActiveness > ActivenessData.DayActiveness)
            {
                // 未解锁
                return ERewardStatus.Locked;
            }
            else if (RewardInfo.MinActiveness <= ActivenessData.DayActiveness && !RewardInfo.Recived)
            {
                // 已解锁 未领取
                return ERewardStatus.UnlockedNotReceived;
            }
            else if (RewardInfo.MinActiveness <= ActivenessData.DayActiveness && RewardInfo.Recived)
            {
                // 已解锁 已领取
                return ERewardStatus.UnlockedReceived;
            }

            return ERewardStatus.Locked;
        }
    }

    #endregion


	#region Method

    /// <summary>
    /// 更新活跃度宝箱显示
    /// </summary>
    public void UpdateView()
    {
        // Requires RewardInfo to be assigned and ActivenessData to still hold a reward with that
        // index; otherwise only an error is logged and the view stays as it was.
        if (RewardInfo != null && ActivenessData.HasRewardItem(RewardInfo.Index))
        {
            RewardInfo = ActivenessData.GetRewardByIndex(RewardInfo.Index);
            // The label and the button must both be wired before any of the three redraw steps
            // runs.
            if (m_Label != null && m_RewardBoxButton != null)
            {
                ResetRewardLabel();
                ResetRewardBoxSprite();
                ResetProgressBG();
            }
            else
            {
                Debug.LogError("ActivenessReward update view error !");
            }
        }
        else
        {
            Debug.LogError("ActivenessReward don't has reward!");
        }
    }

    public void OnClickBtn()
    {
        if (RewardInfo != null && ActivenessViewCtrl != null)
        {
            // 标记当前选中的活跃度宝箱
            ActivenessViewCtrl.CurrentSelectedRewardIndex = RewardInfo.Index;

            switch (RewardStatus)
            {
                case ERewardStatus.Locked:
                    {
                        // 打开宝箱内配置道具的浮动面板
                        var param = new PrideLor.Client.Logic.Reward.RewardWndParam();
                        // A locked chest opens the reward window in detail mode, listing its
                        // items, gold coins and bound coins, with the threshold passed as reserved
                        // text.
                        param.m_type = PrideLor.Client.Logic.Reward.RewardWndType.ActivenessRewardDetail;
                        param.m_str = SystemTips.GetTipsContent("Activeness_RewardDetail_Title");

                        param.SetReward(RewardInfo.RewardElemList);
                        param.AddMoney(Common.Money_Type.GoldCoin, RewardInfo.Money);
                        param.AddMoney(Common.Money_Type.MBbind, RewardInfo.BindMCoin);
                        param.m_ReservedData = RewardInfo.MinActiveness.ToString();
                        UIMgr.ShowUISync(UIFlag.ui_reward, param);
                    }
                    break;
                case ERewardStatus.UnlockedNotReceived:
                    {
                        // 打开宝箱并领取配置道具
                        var msg = new GameMsg_C2S_GetActivenessReward();
                        // The claim is sent by reward index; the controller handles the reply,
                        // which refreshes this chest and pops up the received rewards.
                        msg.Index = RewardInfo.Index;
                        NetworkMgr.SendMsg(msg);
                        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetActivenessRewardRes);
                    }
                    break;
                // A claimed chest does nothing, and ResetRewardBoxSprite has already disabled its
                // button.
                case ERewardStatus.UnlockedReceived:
                    break;
                default:
                    break;
            }
        }
    }

    public void DestroySelf()
    {
        // Called by the controller's ClearActiveness when it tears down the bar.
        Destroy(gameObject);
    }

    #endregion


	#region Subroutine

    

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps hidden or destroyed chests
        // from receiving the broadcast.
        PrideLor.Client.Common.Messengers.Messenger<bool>.AddListener("ShowRewardViewInRanking", OnShowRewardView);
    }

    void OnDisable()
    {
        PrideLor.Client.Common.Messengers.Messenger<bool>.RemoveListener("ShowRewardViewInRanking", OnShowRewardView);
    }

    /// <summary>
    /// 更新奖励宝箱所需活跃度的显示
    /// </summary>
    private void ResetRewardLabel()
    {
        m_Label.text = RewardInfo.MinActiveness.ToString();
    }

    /// <summary>
    /// 更新奖励宝箱的Sprite显示
    /// </summary>
    private void ResetRewardBoxSprite()
    {
        if (m_RewardBoxButton != null)
        {
            // 宝箱分为领取前和领取后
            string rewardBoxSprite = "hy_gift" + (RewardInfo.Index + 1);
            if (RewardStatus == ERewardStatus.UnlockedReceived)
            {
                rewardBoxSprite = rewardBoxSprite + "_0";
            }

            // Every button state uses the same sprite, so the chest image does not change on
            // hover, press or disable.
            m_RewardBoxButton.normalSprite = rewardBoxSprite;
            m_RewardBoxButton.hoverSprite = rewardBoxSprite;
            m_RewardBoxButton.pressedSprite = rewardBoxSprite;
            m_RewardBoxButton.disabledSprite = rewardBoxSprite;
            m_RewardBoxButton.target.spriteName = rewardBoxSprite;
            // Only a claimed chest is disabled; a locked chest stays clickable so its contents can
            // be shown.
            m_RewardBoxButton.isEnabled = !(RewardStatus == ERewardStatus.UnlockedReceived);
            // The claimable animation plays only for UnlockedNotReceived.
            m_CanReceiveAnimObj.SetActive(RewardStatus == ActivenessReward.ERewardStatus.UnlockedNotReceived);
        }
        else
        {
            Debug.LogError("RewardBoxButton cannot be null !");
        }
    }

    private void ResetProgressBG()
    {
        if (m_RewardBoxButton != null)
        {
            // 宝箱已解锁时显示进度条背景 否则隐藏
            if (m_ProgressBG != null)
            {
                // The progress background shows for both unlocked states, claimed or not, and
                // hides only while the chest is locked.
                if (RewardStatus == ERewardStatus.Locked)
                {
                    m_ProgressBG.SetActive(false);
                }
                else
                {
                    m_ProgressBG.SetActive(true);
                }
            }


            // 已解锁的宝箱显示勾显示图标
            if (m_FinishIconBg != null)
            {
                // The finish icon follows the same rule: it is visible for either unlocked state.
                if (RewardStatus == ERewardStatus.Locked)
                {
                    m_FinishIconBg.SetActive(false);
                }
                else
                {
                    m_FinishIconBg.SetActive(true);
                }
            }
        }
        else
        {
            Debug.LogError("RewardBoxButton cannot be null !");
        }
    }

    private void OnShowRewardView(bool showOrNot)
    {
        // Refreshes only when the view is being hidden, this chest is the one last selected, and
        // it is already claimed. For example, after claiming chest 2 and closing its reward
        // window, only chest 2 redraws.
        if (!showOrNot && ActivenessViewCtrl.CurrentSelectedRewardIndex == RewardInfo.Index &&
            RewardStatus == ERewardStatus.UnlockedReceived)
        {
            UpdateView();
        }
    }

    #endregion

}
