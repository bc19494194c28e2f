using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// The lantern crystal shop window: asks the server for the crystal trades on show (LanternLogic
/// keeps them in LanternData) and lists them when the reply comes.
/// </summary>
public class LanternCrystalUI_Control : UIWnd
{
    [SerializeField]
    private LanternCrystal_TradeList m_TradeList;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_lanterncrystaltrade; }
    }

    protected override void Awake()
    {
        base.Awake();
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, OnGetCrystalTradeInfo);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_TradeList.gameObject.SetActive(true);
        m_TradeList.InitTypeList();
        NetworkMgr.SendMsg(new GameMsg_C2S_GetVipBuyCrystalInfo());
        ReadyShow = true;
    }

    private void OnGetCrystalTradeInfo(GameMsgBase msg)
    {
        m_TradeList.InitTypeList();
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
