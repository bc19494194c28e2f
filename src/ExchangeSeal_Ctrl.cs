/*
 * Activity window that fills its title, content, reminder and reward list from the shared exchange
 * seal data each time it opens, then clears that data. Closing it broadcasts a guide-arrow message
 * and hides the window.
 */
using UnityEngine;

using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;

public class ExchangeSeal_Ctrl : UIWnd {

	[SerializeField]
	private UILabel m_Title = null;
	[SerializeField]
	private UILabel m_Content = null;
	[SerializeField]
	private UILabel m_Remind = null;
	[SerializeField]
	private RewardUI_RewardList m_RewardList = null;

	public override UIFlag UIID
	{
		get { return UIFlag.ui_exchangeseal; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		InitInfo();
		base.OnShowWnd(wndData);
	}
	
	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}

	private void InitInfo()
	{
		ExchangeSealInfo info = AllActivityData.m_ExchangeSealInfo;
		// With no reward elements, the labels and list keep whatever they last showed.
		if(info.mListRewardElem.Count > 0)
		{
			m_Title.text = info.mTitle;
			m_Content.text = info.mContent;
			m_Remind.text = SystemTips.GetTipsContent ("ExchangeSeal_Rewind");
			// Passes a new list built from the current elements, separate from the info's own
			// list, before ClearData runs.
			InitRewardItemList (new System.Collections.Generic.List<RewardItemElem> (info.mListRewardElem));
			info.ClearData();
		}
	}
	
	private void InitRewardItemList(System.Collections.Generic.List<RewardItemElem> itemList)
	{
		m_RewardList.InitItemList (itemList, 0, 0);
	}

	private void OnClickCloseBtn()
	{
		// The broadcast does not require a listener, so closing works even when no guide is
		// listening.
		Messenger.Broadcast("NewGuide_ShowGuideArrow", MessengerMode.DONT_REQUIRE_LISTENER);
		UIMgr.HideUI(UIID);
	}
}
