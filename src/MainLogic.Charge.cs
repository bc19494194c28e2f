using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.Currency;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// The server tells whether this device is barred from recharging.
    /// </summary>
    private void OnValidChargeDevice(GameMsgBase msg)
    {
        GameMsg_S2C_ValidChargeDevice m = msg as GameMsg_S2C_ValidChargeDevice;
        if (m != null)
        {
            ChargeData.RechargeBlacklist = m.m_RechargeBlacklist;
        }
    }

    /// <summary>
    /// The day's recharge quota: when a recharge earned its extra bind coins, the player is told
    /// how many.
    /// </summary>
    private void OnRefreshQuota(GameMsgBase msg)
    {
        GameMSG_S2C_QuotaRecharge m = msg as GameMSG_S2C_QuotaRecharge;
        if (m != null && m.m_bQuotaOpenFlag && m.m_bIsSucceedReturn && m.m_nGiftToPtBind > 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("QuotaRecharge_GiftPtBind", string.Empty, m.m_nGiftToPtBind.ToString()));
        }
    }
}
