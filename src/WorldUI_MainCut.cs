/*
 * Keeps three swinging shortcut entries (fresher reward, fresher quest, VIP) in step with
 * activity, quest and VIP data. Each entry shows a count label and swings, or hides the label and
 * stops. InitMainCut runs a full refresh, which also decides whether the two fresher entries are
 * visible; it runs again on the zone-change event. Network messages registered in Start, and the
 * FIRST_OPEN_VIP event, only refresh the label and swing. Clicks open the matching UI under the
 * owning window.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Quest;

/// <summary>
/// 主界面震动小气泡显示控制，负责读取数据，刷新震动小气泡显示，
/// 主要显示：
/// 新手奖励和新手任务
/// VIP
/// </summary>
public class WorldUI_MainCut : NetMonoBehaviour 
{
    /// <summary>
    /// Parent grid of the entries, re-laid out after their active states change.
    /// </summary>
    [SerializeField] private UIGrid m_AniCtrlsGrid;
    [SerializeField] private SwingAnimation_Control m_FresherRewardAniCtrl;
    [SerializeField] private SwingAnimation_Control m_FresherQuestAniCtrl;
    [SerializeField] private SwingAnimation_Control m_VipAniCtrl;
    /// <summary>
    /// Its UIID is passed to UIMgr.ShowUISync as the owner of every window opened here.
    /// </summary>
    [SerializeField] private UIWnd m_BelongWnd;

    public void InitMainCut()
    {
        this.RefreshMainCutArea();
    }

    /// <summary>
    /// 刷新主显示区域
    /// </summary>
    private void RefreshMainCutArea()
    {
        // The VIP entry is never activated or deactivated here; only its label and swing are
        // updated.
        this.VIPEffect();

        if (this.m_FresherRewardAniCtrl != null)
        {
            // The entry is shown only if the data exists, the activity is open and the guide has
            // unlocked it. Otherwise it is hidden and its effect is not refreshed.
            if (AllActivityData.m_FresherRewardDataInfo != null && AllActivityData.m_FresherRewardDataInfo.m_bIsOpen
                && PrideLor.Client.Logic.Guide.NewGuideData.GetUnlockState(UnlockFuncType.FresherReward))
            {
                this.m_FresherRewardAniCtrl.gameObject.SetActive(true);

                this.FresherRewardEffect(); //刷新新手奖励
            }
            else
            {
                this.m_FresherRewardAniCtrl.gameObject.SetActive(false);
            }
        }

        if (this.m_FresherQuestAniCtrl != null)
        {
            if (FresherQuestData.m_bIsOpen && PrideLor.Client.Logic.Guide.NewGuideData.GetUnlockState(UnlockFuncType.FresherQuest))
            {
                this.m_FresherQuestAniCtrl.gameObject.SetActive(true);

                this.FresherQuestEffect(); //刷新新手任务
            }
            else
            {
                this.m_FresherQuestAniCtrl.gameObject.SetActive(false);
            }
        }

        // Unlike the animation controls, the grid is not null-checked.
        this.m_AniCtrlsGrid.Reposition();
    }

    /// <summary>
    /// 添加网络消息
    /// </summary>
    private void Start()
    {
        // Start runs once, so each processor is registered once. The handlers ignore the message
        // contents. A failed activity fetch also triggers a refresh, which logs an error if the
        // reward data is still null.
        this.NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, this.OnRefreshFresherRewardEffect);
        this.NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetAllActivitiesInfoFail, this.OnRefreshFresherRewardEffect);
        this.NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetFresherRewardSuc, this.OnRefreshFresherRewardEffect);
        this.NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, this.OnRefreshFresherQuestEffect);
        this.NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SendFresherQuest, this.OnRefreshFresherQuestEffect);
        this.NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_UnRewardFresherQuest, OnRefreshFresherQuestEffect);
        this.NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetVIPExpRewardSuc, this.OnRefreshVipEffect);
    }
    protected override void OnEnable()
    {
        base.OnEnable();

        // Both listeners are removed again in OnDisable, so a disabled object does not react to
        // these events.
        Messenger.AddListener("FIRST_OPEN_VIP", this.VIPEffect);
        Messenger.AddListener("WORLD_ZONE_CHANGE_BEFORE_ANIMATION", this.InitMainCut);
        
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Messenger.RemoveListener("FIRST_OPEN_VIP", this.VIPEffect);
        Messenger.RemoveListener("WORLD_ZONE_CHANGE_BEFORE_ANIMATION", this.InitMainCut);
    }

    /// <summary>
    /// These handlers do not change visibility. An entry hidden by RefreshMainCutArea stays hidden
    /// until InitMainCut runs again.
    /// </summary>
    private void OnRefreshFresherRewardEffect(PrideLor.Client.Network.GameMsgBase msg)
    {
        this.FresherRewardEffect();
    }

    private void OnRefreshFresherQuestEffect(PrideLor.Client.Network.GameMsgBase msg)
    {
        this.FresherQuestEffect();
    }

    private void OnRefreshVipEffect(PrideLor.Client.Network.GameMsgBase msg)
    {
        VIPEffect();
    }


    /// <summary>
    /// 刷新新手奖励
    /// </summary>
    private void FresherRewardEffect()
    {
        FresherRewardData data = AllActivityData.m_FresherRewardDataInfo;

        if (data != null)
        {
            // For example, 3 unclaimed rewards show the label "3" and swing; 0 hides the label and
            // stops the swing.
            ushort unReceivedCount = data.UnReceivedFresherRewardCount();
            if (this.m_FresherRewardAniCtrl != null)
            {
                if (unReceivedCount > 0)
                {
                    this.m_FresherRewardAniCtrl.ShowTipLabel(unReceivedCount.ToString());
                    this.m_FresherRewardAniCtrl.PlaySwingAni();
                }
                else
                {
                    this.m_FresherRewardAniCtrl.HideTipLabel();
                    this.m_FresherRewardAniCtrl.StopSwingAni();
                }
            }
        }
        else
        {
            Debug.LogError("WorldUI_MainCut.FresherRewardEffect.data can not be null");
        }
    }

    /// <summary>
    /// 刷新新手任务
    /// </summary>
    private void FresherQuestEffect()
    {
        // Claimable quest rewards take priority over a quest in progress.
        int unAwardCount = FresherQuestData.GetUnAwardCount();

        if (this.m_FresherQuestAniCtrl != null)
        {
            if (unAwardCount > 0)
            {
                this.m_FresherQuestAniCtrl.ShowTipLabel(unAwardCount.ToString());
                this.m_FresherQuestAniCtrl.PlaySwingAni();
            }
            else if (FresherQuestData.HasDoingCur())
            {
                // A quest in progress with nothing to claim gives an empty label, but the entry
                // still swings to draw attention.
                this.m_FresherQuestAniCtrl.ShowTipLabel(string.Empty);
                this.m_FresherQuestAniCtrl.PlaySwingAni();
            }
            else
            {
                this.m_FresherQuestAniCtrl.HideTipLabel();
                this.m_FresherQuestAniCtrl.StopSwingAni();
            }
        }
    }

    private void VIPEffect()
    {
        CVIPInfo vipInfo = PrideLor.Client.Logic.VIP.VIPData.Instance.VIPInfo;
        if (vipInfo != null && this.m_VipAniCtrl != null)
        {
            // A valid VIP with growth to collect shows "1" and swings. A valid VIP with nothing to
            // collect is quiet. If VIP has never been opened, the entry swings with an empty
            // label. If it has been opened but is no longer valid, the entry is quiet.
            if (vipInfo.m_bValid)
            {
                if (vipInfo.m_bCanGetGrowth)
                {
                    this.m_VipAniCtrl.ShowTipLabel(1.ToString());
                    this.m_VipAniCtrl.PlaySwingAni();
                }
                else
                {
                    this.m_VipAniCtrl.HideTipLabel();
                    this.m_VipAniCtrl.StopSwingAni();
                }
            }
            else if (!PrideLor.Client.Logic.VIP.VIPData.HasOpenVIP)
            {
                this.m_VipAniCtrl.ShowTipLabel(string.Empty);
                this.m_VipAniCtrl.PlaySwingAni();
            }
            else
            {
                this.m_VipAniCtrl.HideTipLabel();
                this.m_VipAniCtrl.StopSwingAni();
            }
        }
        else
        {
            // Also reached when vipInfo exists but m_VipAniCtrl is unassigned.
            Debug.LogError("WorldUI_MainCut.VIPEffect.vipInfo can not be null");
        }
    }

    /************************************************************************/
    /* 各种点击事件
    /************************************************************************/


    /// <summary>
    /// 点击VIP按钮
    /// </summary>
    private void OnClickVipBtn()
    {
        this.OpenUI(UIFlag.ui_vip);
    }

    /// <summary>
    /// 点击新手奖励按钮
    /// </summary>
    private void OnClickFresherRewardBtn()
    {
        this.OpenUI(UIFlag.ui_fresherreward);
    }

    /// <summary>
    /// 点击新手任务按钮
    /// </summary>
    private void OnClickFresherQuestBtn()
    {
        this.OpenUI(UIFlag.ui_fresherquest);
    }

    /// <summary>
    /// 打开UI界面
    /// </summary>
    /// <param name="flag"></param>
    private void OpenUI(UIFlag flag, object exData = null)
    {
        // None of the click handlers pass exData, so it is always null for them.
        UIMgr.ShowUISync(flag, exData, this.m_BelongWnd.UIID);
    }

}
