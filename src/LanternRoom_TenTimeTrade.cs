/*
 * Runs a confirmation panel for a ten-time lantern purchase. SetTradeInfo fills the labels from
 * the static LanternData values, and the confirm button checks the current cost against the main
 * player's attributes through PayUtility.CheckMoney. That check is given DoConfirm and
 * RequestRecharge as its callbacks. DoConfirm asks the window control to buy and hides the panel.
 * RequestRecharge shows either a recharge prompt or a plain notice.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;

public class LanternRoom_TenTimeTrade : MonoBehaviour
{
	[SerializeField]
	private LanternRoom_WndControl m_Control;
	[SerializeField]
	private UILabel m_LabelCurTips;
	[SerializeField]
	private UILabel m_LabelNextTips;
	[SerializeField]
	private UILabel m_LabelInfoTips;
	[SerializeField]
	private UILabel m_LabelTimeTips;

	public void SetTradeInfo()
	{
		m_LabelInfoTips.text = SystemTips.GetTipsContent("LanternTenTimeTips");
		// Integer division truncates, so 7200 gives "2" and 5400 gives "1".
		string strTime = (LanternData.m_nFreeTenTimeReset / 3600).ToString();
		m_LabelTimeTips.text = SystemTips.GetTipsContent("LanternTenTimeReset", new string[2]{string.Empty,strTime}); 

		string moneyName = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)LanternData.m_nCurMoneyType));
		m_LabelCurTips.text = SystemTips.GetTipsContent("LanternTenTimeCurCost", new string[3] { string.Empty, LanternData.m_nCurMoneyCount.ToString(), moneyName });
		
		moneyName = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)LanternData.m_nNextMoneyType));
		m_LabelNextTips.text = SystemTips.GetTipsContent("LanternTenTimeNextCost", new string[3] { string.Empty, LanternData.m_nNextMoneyCount.ToString(), moneyName });
	}

	void OnClickCancelBtn() {
		this.gameObject.SetActive(false);
	}
	void OnClickConfirmBtn() {
		CheckMoney();
	}



	void CheckMoney()
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		// Without a main player or its RoleAttr, confirming does nothing and the panel stays open.
		if (player != null && player.RoleAttr != null)
		{
			PayUtility.CheckMoney(LanternData.m_nCurMoneyType, player.RoleAttr, LanternData.m_nCurMoneyCount,
				new Callback(RequestRecharge), new CallBKNoData(DoConfirm), "LanternNotEnoughMBbind", "LanternNotEnoughGlodCoin");
		}
	}


	void RequestRecharge()
	{
		string content = string.Empty;
		// The recharge button is offered only when both the function switch and the system setting
		// allow recharge.
		if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
		{
			content = SystemTips.GetTipsContent("LanternNotEnoughMB");
			string btnContent = SystemTips.GetTipsContent("Goods_Recharge");
			TipsBoxMgr.ShowYesNoTipsBox(content, btnContent, new CallBKNoData(DoRecharge), null);
		}
		else
		{
			content = SystemTips.GetTipsContent("LanternNotEnoughMoney");
			TipsBoxMgr.ShowOKTipsBox(content, null);
		}
	}
	void DoRecharge()
	{
		MainLogic.RequestRecharge();
	}

	void DoConfirm()
	{
		if (m_Control != null)
		{
			m_Control.RequestBuyTenTime();
		}
		// The panel hides even when m_Control is null and no buy request was sent.
		OnClickCancelBtn();
	}
}
