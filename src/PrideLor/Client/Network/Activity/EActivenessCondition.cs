namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The ways to earn activeness, one byte on the wire; the items are listed in this order.
    /// </summary>
    public enum EActivenessCondition : byte
    {
        None = 0,
        CheckIn,                    // 签到
        DiffModeMusic,              // 不同模式跳舞
        MatchMusic,                 // 完成跳舞
        Quest,                      // 完成任务
        RewardVip,                  // 领取VIP奖励
        Stage,                      // 魔法神灯
        Share,                      // 分享
        Magic,                      // 魔法阵
        StarShowSendGift,           // 通告送礼
        StarShowGetAnnouncement,    // 通告
        DanceGroupActive,           // 舞团活跃
        Max,
    }
}
