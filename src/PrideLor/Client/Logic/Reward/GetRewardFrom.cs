/*
 * Byte-sized reward sources; None is 0, StudioReward 1, and the rest count on to BigMamaReward at
 * 8.
 */
namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// 领取的奖励来自哪种系统
    /// </summary>
    public enum GetRewardFrom : byte
    {
        None,
        /// <summary>
        /// 工作室奖励（因为需要优先领取，如果辅导系统先领取，直接走服务器层的唯一接口上报状态）
        /// </summary>
        StudioReward,
        FresherReward,
        FresherQuest,
        VipReplacement,
        LevelUpReward,
        MissionReward,
        ChallengeReward,
        BigMamaReward
    }
}
