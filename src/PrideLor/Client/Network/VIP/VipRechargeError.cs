namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Result of taking a VIP extra reward; any other value is shown as "VipReward_Error_&lt;n&gt;".
    /// </summary>
    public enum VipRechargeError : byte
    {
        Vip_Reward_Ok = 0,
    }
}
