namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// 用户中心领取奖励的状态
    /// </summary>
    public enum UCVIPRewardStatus : byte
    {
        CantReward = 0, //不能领取
        CanReward = 1, //可以领取
        HaveReward = 2, //已领取
    }
}
