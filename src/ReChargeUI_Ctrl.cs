/*
 * Shows the recharge reward rules window. The rule list arrives as window extra data and fills the
 * rule list. The recharge button is shown only when both the Recharge function switch and
 * SystemSetting.IsOpenCharge are on.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class ReChargeUI_Ctrl : UIWnd {

    [SerializeField]
    private ReChargeRewardUI_RuleItemList m_RewardRuleList;

    [SerializeField]
    private GameObject m_RechargeBtn;

    public override PrideLor.Client.Common.UIFlag UIID {
        get { return PrideLor.Client.Common.UIFlag.ui_recharge; }
    }

    public override void OnShowWnd(WndData wndData) {
        // If ExData is not a List<ChargeRuleInfo>, the cast yields null and the list gets no
        // rules.
        var rewardRuleList = wndData.ExData as List<ChargeRuleInfo>;
        m_RewardRuleList.InitRewardRuleList(rewardRuleList);
        if (m_RechargeBtn != null) {
            m_RechargeBtn.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
                && SystemSetting.IsOpenCharge());
        }
        base.OnShowWnd(wndData);
    }

    private void OnCloseRewardRuleClickEvent() {
        UIMgr.CloseUI(this);
    }

    private void OnRechargeClickEvent() {
        // No switch check here, since the button is hidden unless recharge is open.
        MainLogic.RequestRecharge();
        UIMgr.HideUI(UIID);
    }
}
