namespace PrideLor.Client.Common
{
    /// <summary>
    /// What a recharge/spend reward activity counts.
    /// </summary>
    public enum AwardType : byte
    {
        None = 0,
        Recharge = 1,
        Spend = 2,
        RechargeSpend = 3
    }
}
