namespace PrideLor.Client.Common
{
    /// <summary>
    /// State of one fresher reward day, one byte on the wire.
    /// </summary>
    public enum FresherRewardState : byte
    {
        InValid = 0,        // 无效
        CannotReceive,      // 未到领取时间
        UnReceived,         // 可领取
        Received,           // 已领取
        ReceiveAgain,       // 可再次领取
    }
}
