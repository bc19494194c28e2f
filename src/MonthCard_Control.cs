/*
 * Runs the month card window: on show it fills the daily reward list and sets the expiry label and
 * the open/renew and claim buttons from the static MonthCardData state. The open, renew and claim
 * actions send a request and wait for the paired success or fail message. Start registers the
 * reply handlers, and these redraw from MonthCardData rather than from the message, so the data
 * must already be updated when they run. Every fail message goes to ShowError, which picks the
 * text from a stored error code.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MonthCard;
using UnityEngine;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Setting;

/// <summary>
/// 月卡系统
/// </summary>
public class MonthCard_Control : UIWnd {
    [SerializeField]
    private UILabel m_lblExpriyDate = null;  //到期时间
    [SerializeField]
    private UILabel m_lblButtonText = null; //开通状态

    [SerializeField]
    private UIImageButton m_btnDredge = null; //开通续费按钮
    [SerializeField]
    private UILabel m_lblGetButtonText = null; //领取状态

    [SerializeField]
    private UIImageButton m_btnGetBindintgMCoin = null; //获得绑定M币按钮

    [SerializeField]
    private Glob_HelpCtrl m_HelpCtrl = null;

    [SerializeField]
    private MonthCard_RewardList m_RewardList = null;

    /// <summary>
    /// Identifier under which UIMgr opens and closes this window.
    /// </summary>
    public override UIFlag UIID { get { return UIFlag.ui_monthcard; } }

    public override void OnShowWnd(WndData wndData)
    {
        // The labels and reward list are rebuilt every time the window is shown.
        OnOpenMonthCardUI();
    }

    void Start()
    {
        // The open fail, renew fail and claim fail messages all share ShowError, which reads
        // MonthCardData.m_errorTypes instead of the message.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DredgeMonthCardSuc, new NetMsgProcessor(DredgeMonthCardSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DredgeMonthCardFail, new NetMsgProcessor(ShowError));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RenewMonthCardSuc, new NetMsgProcessor(RenewMonthCardSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RenewMonthCardFail, new NetMsgProcessor(ShowError));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMonthCardRewardsFail, new NetMsgProcessor(ShowError));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, new NetMsgProcessor(GetGifts));

    }

    private void OnOpenMonthCardUI()
    {
        InitItemList();

        // State 0 shows the unopened text, enables the open button and disables claiming; any
        // other state goes through onUpateMonthCardUI, which shows the end date.
        if (MonthCardData.m_MonthCardState == 0)
        {
            m_lblExpriyDate.text = SystemTips.GetTipsContent("MonthCard_Unopen");
            m_btnDredge.isEnabled = true;
            m_btnGetBindintgMCoin.isEnabled = false;
            m_lblButtonText.text = SystemTips.GetTipsContent("MonthCard_Open");
            m_lblGetButtonText.text = SystemTips.GetTipsContent("MonthCard_GetReward");
        }

        else onUpateMonthCardUI();

        // Set only after the labels and list are filled.
        ReadyShow = true;
    }

    private void InitItemList()
    {
        m_RewardList.InitItemList(MonthCardData.m_DailyReward, MonthCardData.m_DailyMoney, MonthCardData.m_DailyBindMBill);
    }

    private void onUpateMonthCardUI()
    {
        // m_EndTime goes through the CommonFunc helper to become a DateTime, and only the date
        // part is formatted.
        DateTime dateS = CommonFunc.GetDateTimeByInt32From1970(MonthCardData.m_EndTime);
        string dateString = dateS.ToString("yyyy-MM-dd");
        // The date is passed as the second array element, after an empty first one.
        m_lblExpriyDate.text = SystemTips.GetTipsContent("MonthCard_DueTime", new string[] { string.Empty, dateString });
        // State 1 disables the open button and state 2 enables it with renew text; any other value
        // leaves the button as it was.
        if (MonthCardData.m_MonthCardState == 1)
        {
            m_btnDredge.isEnabled = false;
            m_lblButtonText.text = SystemTips.GetTipsContent("MonthCard_Opened");
        }

        else if (MonthCardData.m_MonthCardState == 2)
        {
            m_btnDredge.isEnabled = true;
            m_lblButtonText.text = SystemTips.GetTipsContent("MonthCard_Renew");
        }

        // The claim button is refreshed in both states.
        UpdataGetButton();
    }

    //更新是否领取按钮状态
    private void UpdataGetButton()
    {
        // m_GetGift 0 enables claiming and 1 disables it; any other value leaves the button and
        // its text unchanged.
        if (MonthCardData.m_GetGift == 0)
        {
            m_btnGetBindintgMCoin.isEnabled = true;
            m_lblGetButtonText.text = SystemTips.GetTipsContent("MonthCard_GetReward");
        }

        else if (MonthCardData.m_GetGift == 1)
        {
            m_btnGetBindintgMCoin.isEnabled = false;
            m_lblGetButtonText.text = SystemTips.GetTipsContent("MonthCard_isGet");
        }
    }

    private void OnOpenClick()
    {
        string useMB = MonthCardData.m_OpenUseMB.ToString();
        string afterOpenGain = MonthCardData.m_AfterOpenGain.ToString();
        // The confirm box shows the price and gain read from MonthCardData; state 1 or any other
        // value shows nothing.
        if (MonthCardData.m_MonthCardState == 0)
        {
            string openNotice = SystemTips.GetTipsContent("MonthCard_SureOpen", new string[] { string.Empty, useMB, afterOpenGain });
            // DredgeMonthCard is passed as the box's callback, so the request goes out only
            // through that box.
            TipsBoxMgr.ShowYesNoTipsBox(openNotice, DredgeMonthCard);
        }

        else if (MonthCardData.m_MonthCardState == 2)
        {
            string renewNotice = SystemTips.GetTipsContent("MonthCard_SureRenew", new string[] { string.Empty, useMB, afterOpenGain });
            TipsBoxMgr.ShowYesNoTipsBox(renewNotice, RenewMonthCard);
        }

    }

    private void DredgeMonthCard()
    {
        GameMsg_C2S_DredgeMonthCard msg = new GameMsg_C2S_DredgeMonthCard();
        NetworkMgr.SendMsg(msg);

        // Waits for either reply, and the matching handler registered in Start then runs.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DredgeMonthCardSuc, GameMsgType.MSG_S2C_DredgeMonthCardFail);
    }

    /// <summary>
    /// Refreshes the labels first, then opens the reward window with the opening item rewards plus
    /// bound and gold money.
    /// </summary>
    private void DredgeMonthCardSuc(GameMsgBase msg)
    {
        onUpateMonthCardUI();

        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.DredgeMonthCardReward;
        param.SetReward(MonthCardData.m_DredgeReward);
        // AddMoney takes uint, so the stored int amounts are cast.
        param.AddMoney(Money_Type.MBbind, (uint)MonthCardData.m_DredgeBindMBill);
        param.AddMoney(Money_Type.GoldCoin, (uint)MonthCardData.m_DredgeMoney);

        UIMgr.ShowUISync(UIFlag.ui_reward, param);
    }

    private void ShowError(GameMsgBase msg)
    {
        // An error code that no branch covers leaves this empty, so the OK box shows an empty
        // string.
        string error = string.Empty;
        if (MonthCardData.m_errorTypes == 0)
        {
            error = SystemTips.GetTipsContent("MonthCard_OpenErrorOne");
        }

        else if (MonthCardData.m_errorTypes == 3)
        {
            error = SystemTips.GetTipsContent("MonthCard_OpenErrorTwo");
        }

        else if (MonthCardData.m_errorTypes == 4)
        {
            // Code 4 offers a recharge box instead of an OK box and returns early.
            string askRecharge = SystemTips.GetTipsContent("Goods_AskForCharge");
            string btnName = SystemTips.GetTipsContent("All_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(askRecharge, btnName, AskForCharge);
            return;
        }

        else if (MonthCardData.m_errorTypes == 2)
        {
            error = SystemTips.GetTipsContent("MonthCard_OpenErrorFour");
        }

        else if (MonthCardData.m_errorTypes == 5)
        {
            error = SystemTips.GetTipsContent("MonthCard_OpenErrorFive");
        }

        else if (MonthCardData.m_errorTypes == 1)
        {
            error = SystemTips.GetTipsContent("MonthCard_OpenErrorSix");
        }

        TipsBoxMgr.ShowOKTipsBox(error);
    }


    private void AskForCharge()
    {
        // Recharge is requested only when the function switch and the charge setting both allow
        // it; otherwise a not-open message is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
            && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    private void RenewMonthCard()
    {
        GameMsg_C2S_RenewMonthCard msg = new GameMsg_C2S_RenewMonthCard();
        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RenewMonthCardSuc, GameMsgType.MSG_S2C_RenewMonthCardFail);
    }

    private void RenewMonthCardSuc(GameMsgBase msg)
    {
        // Renewal success uses the same m_Dredge* reward fields as opening and differs only in the
        // reward window type.
        onUpateMonthCardUI();

        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.RenewMonthCardReward;
        param.SetReward(MonthCardData.m_DredgeReward);
        param.AddMoney(Money_Type.MBbind, (uint)MonthCardData.m_DredgeBindMBill);
        param.AddMoney(Money_Type.GoldCoin, (uint)MonthCardData.m_DredgeMoney);

        UIMgr.ShowUISync(UIFlag.ui_reward, param);
    }

    private void OnClickGetGifts()
    {
        GameMsg_C2S_GetMonthCardRewards msg = new GameMsg_C2S_GetMonthCardRewards();
        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, GameMsgType.MSG_S2C_GetMonthCardRewardsFail);
    }

    private void GetGifts(GameMsgBase msg)
    {
        // Only the claim button is refreshed, which relies on m_GetGift already being updated when
        // this message is handled.
        UpdataGetButton();
    }

    private void OnShowRule()
    {
        // The help box gets null as its first argument and the rule text from MonthCardData.
        m_HelpCtrl.SetHelp(null, MonthCardData.m_RuleText);
        m_HelpCtrl.Show();
    }

    private void OnClick_Close()
    {
        UIMgr.CloseUI(this);
    }
}
