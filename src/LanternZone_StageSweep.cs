/*
 * Shows and handles the sweep control for the chosen lantern stage. InitStageSweep refreshes the
 * labels for ticket count, crystal cost and remaining sweeps, then decides whether the sweep
 * button is enabled. When the control is opened from the multiplayer choose UI, it also takes the
 * player's room state into account. A click checks the stage pass and VIP conditions again and
 * explains a failed one in a tips box. When the player has enough crystals, it sends a
 * GameMsg_C2S_QuickFinishParclose request and waits for the success or failure reply; otherwise it
 * offers the crystal trade UI. All stage data is read from LanternData's current stage and its
 * brief info.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Room;

public class LanternZone_StageSweep : MonoBehaviour {
    [SerializeField]
    private UILabel             m_LblVitNeed;
    [SerializeField]
    private UILabel             m_LblSweepTicket;
    [SerializeField]
    private UILabel             m_LblSweepCount;
    [SerializeField]
    private UIImageButton       m_BtnSweep;
    [SerializeField]
    private UISprite            m_SprSweepVip;
    [SerializeField]
    private UISprite            m_SprSweepAll;
    

	public void InitStageSweep(UIFlag fromUI)
    {
        RefreshSweepLabels();
        RefreshSweepButton(fromUI);
	}

    /// <summary>
    /// 刷新文字内容
    /// </summary>
    private void RefreshSweepLabels()
    {
        // The ticket count is shown even when the stage info is missing.
        uint ticketCount = GetTicketCount(LanternData.m_SweepTicketId);
        m_LblSweepTicket.text = SystemTips.GetTipsContent("LanternZone_SweepTicketCount", string.Empty, ticketCount.ToString());

        LanternZoneStageCompleteInfo stageCompleteInfo = LanternData.m_CurStageInfo;
        if (stageCompleteInfo != null)
        {
            LanternZoneStageBriefInfo stageBriefInfo = LanternData.GetStageBriefInfoByIndex(stageCompleteInfo.m_StageIndex);
            if (stageBriefInfo != null)
            {
                string crystalNum = stageCompleteInfo.m_CrystalNeed.ToString();
                string totalSweepNum = stageBriefInfo.m_MaxSweepCount.ToString();
                // The remaining count is computed only while the current count is below the
                // maximum, because the difference is unsigned. For example, a maximum of 5 with 2
                // used gives 3, and 7 used gives 0.
                uint uRemainSweep = 0;
                if (stageBriefInfo.m_CurSweepCount < stageBriefInfo.m_MaxSweepCount)
                {
                    uRemainSweep = stageBriefInfo.m_MaxSweepCount - stageBriefInfo.m_CurSweepCount;
                }
                string remainSweepNum = uRemainSweep.ToString();

                m_LblVitNeed.text = SystemTips.GetTipsContent("LanternZone_SweepVitCount", string.Empty, crystalNum);
                m_LblSweepCount.text = SystemTips.GetTipsContent("LanternZone_SweepRemain", string.Empty, remainSweepNum, totalSweepNum);
            }
            else
            {
                Debug.LogError("LanternZone_StageInfo.RefreshSweepLabels.curStageInfo can't be null");
            }
        }
        else
        {
            Debug.LogError("LanternZone_StageInfo.RefreshSweepLabels.curStageInfo can't be null");
        }
    }

    /// <summary>
    /// 刷新扫荡按钮状态
    /// </summary>
    private void RefreshSweepButton(UIFlag fromUI)
    {
        bool canSweep = true;
        // From the multiplayer choose UI, a player whose room state is Ready or Start cannot
        // sweep. If RoomData.Me is null, an error is logged and sweeping stays allowed.
        if (fromUI == UIFlag.ui_lantern_multi_choose)
        {
            if (RoomData.Me != null)
            {
                RoleRoomState rrs = RoomData.Me.RoleState;
                canSweep = rrs != RoleRoomState.Ready && rrs != RoleRoomState.Start;
            }
            else
            {
                Debug.LogError("LanternZone_StageSweep.RefreshSweepButton RoomData.Me can not be null");
            }
        }

        // A stage not passed or a missing VIP keeps the button on, so a click tells why; a ready
        // or started player cannot sweep.
        bool isCanSweep = canSweep;
        // do/while(false) lets each failed check break out early, leaving isCanSweep equal to
        // canSweep. Only after both checks pass do the remaining sweeps and a non-zero ticket
        // count decide the result.
        do 
        {
            if (!canSweep || !IsStagePass())
            {
                break;
            }
            if (!LanternData.m_SweepSwitch && !IsVip())
            {
                break;
            }
            isCanSweep = HasRemainSweep() && GetTicketCount(LanternData.m_SweepTicketId) != 0;
        } while (false);
        
        m_BtnSweep.isEnabled = isCanSweep;
        // Exactly one of the two sprites is active, chosen by m_SweepSwitch.
        m_SprSweepVip.gameObject.SetActive(!LanternData.m_SweepSwitch);
        m_SprSweepAll.gameObject.SetActive(LanternData.m_SweepSwitch);
    }

    /// <summary>
    /// 点击扫荡
    /// </summary>
    private void OnClickSweep()
    {
        // The stage pass and VIP checks run in the same order as in RefreshSweepButton, so the
        // tips box names the first one that fails. Remaining sweeps and ticket count are not
        // checked in this method.
        if (!IsStagePass())
        {
            string tips;
            if (LanternData.m_IsChooseMainPlot)
            {
                tips = SystemTips.GetTipsContent("LanternZone_UnableSweepMainStage");
            }
            else
            {
                tips = SystemTips.GetTipsContent("LanternZone_UnableSweepThemedStage");
            }
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
        else
        {
            if (!LanternData.m_SweepSwitch && !IsVip())
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LanternZone_SweepNotVip"));
            }
            else
            {
                // A missing current stage also falls into the not-enough branch, where the cost in
                // the message is then empty.
                if (LanternData.m_CurStageInfo != null && LanternData.m_CurCrystalCount >= LanternData.m_CurStageInfo.m_CrystalNeed)
                {
                    GameMsg_C2S_QuickFinishParclose msg = new GameMsg_C2S_QuickFinishParclose();
                    msg.m_bIsMainline = LanternData.m_IsChooseMainPlot;
                    // Without zone info, m_ZoneIndex keeps the message's default value.
                    if (LanternData.m_CurZoneInfo != null)
                    {
                        msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
                    }
                    msg.m_StageIndex = LanternData.m_CurStageInfo.m_StageIndex;
                    NetworkMgr.SendMsg(msg);
                    // Waits for either the success or the failure reply type after the request is
                    // sent.
                    MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_QuickFinishParcloseSuc,
                                            GameMsgType.MSG_S2C_QuickFinishParcloseFail);
                }
                else
                {
                    string crystalNum = string.Empty;
                    if (LanternData.m_CurStageInfo != null)
                    {
                        crystalNum = LanternData.m_CurStageInfo.m_CrystalNeed.ToString();
                    }

                    string norEnough = SystemTips.GetTipsContent("LanternCrystal_NotEnough", string.Empty, crystalNum);
                    // BuyCrystal is passed as the box's callback and opens the crystal trade UI.
                    TipsBoxMgr.ShowYesNoTipsBox(norEnough, SystemTips.GetTipsContent("All_Buy"),
                                                BuyCrystal);
                }
            }
        }
    }

    /// <summary>
    /// 是否通关
    /// </summary>
    private bool IsStagePass()
    {
        // A main plot stage counts as passed only with exactly 3 stars, and a themed stage counts
        // as passed once it is activated. Missing stage info or brief info counts as not passed.
        if (LanternData.m_CurStageInfo != null)
        {
            LanternZoneStageBriefInfo briefInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_CurStageInfo.m_StageIndex);
            if (briefInfo != null)
            {
                if (LanternData.m_IsChooseMainPlot)
                {
                    return briefInfo.m_StarGained == 3;
                }
                else
                {
                    return briefInfo.m_IsActived;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 是否VIP
    /// </summary>
    private bool IsVip()
    {
        // Missing VIP info counts as not VIP.
        CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
        if (vipInfo != null)
        {
            return vipInfo.m_bValid;
        }

        return false;
    }

    /// <summary>
    /// 是否剩余扫荡次数
    /// </summary>
    private bool HasRemainSweep()
    {
        if (LanternData.m_CurStageInfo != null)
        {
            LanternZoneStageBriefInfo briefInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_CurStageInfo.m_StageIndex);
            if (briefInfo != null)
            {
                // For example, 5 sweeps used out of a maximum of 5 gives false.
                return briefInfo.m_CurSweepCount < briefInfo.m_MaxSweepCount;
            }
        }
        return false;
    }

    private uint GetTicketCount(uint id)
    {
        // Returns the player's total count of the sweep ticket item. If the player or its item
        // data is missing, it logs an error and returns 0.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null)
        {
            return player.RoleItem.GetAllItemTotalCount(LanternData.m_SweepTicketId);
        }
        else
        {
            Debug.LogError("LanternZone_StageSweep.GetTicketCount.MainPlayer or RoleItem can't be null");
        }
        return 0;
    }

    /// <summary>
    /// Callback for the not-enough-crystals box, which opens the crystal trade UI.
    /// </summary>
    private void BuyCrystal(object ob)
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade);
    }
}
