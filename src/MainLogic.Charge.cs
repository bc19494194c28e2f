using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Network;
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
}
