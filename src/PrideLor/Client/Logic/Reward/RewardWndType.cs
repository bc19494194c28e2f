namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// None is 0; each window type after it takes the next number, so inserting a member renumbers
    /// every later one.
    /// </summary>
    public enum RewardWndType : byte
    {
        None,
        /// <summary>
        /// 在线时间奖励
        /// </summary>
        OnlineTime_NotYetGet,   //领取奖励
        /// <summary>
        /// AlreadyGet is 2, right after NotYetGet at 1; both share the online-time reward window.
        /// </summary>
        OnlineTime_AlreadyGet,  // 领取奖励
        /// <summary>
        /// 计时奖励
        /// </summary>
        HourlyBasis,
        /// <summary>
        /// 升级奖励
        /// </summary>
        LevelUp,
        /// <summary>
        /// 首次充值
        /// </summary>
        FirstRecharge,
        /// <summary>
        /// 登录奖励
        /// </summary>
        SignInPackage,
        /// <summary>
        /// 开宝箱
        /// </summary>
        OpenBox,
        /// <summary>
        /// 开礼包
        /// </summary>
        OpenPackage,
        /// <summary>
        /// VIP等级奖励
        /// </summary>
        VIPLevelUp,
        /// <summary>
        /// VIP每日领取奖励
        /// </summary>
        VIPDailyReward,
        /// <summary>
        /// 房间结束奖励
        /// </summary>
        RoomEndReward,
        /// <summary>
        /// 节日免费礼品
        /// </summary>
        FestivalFreeGift,
        /// <summary>
        /// 节日摇奖
        /// </summary>
        FestivalWish,
        /// <summary>
        /// 祝福奖励
        /// </summary>
        BlessReward,
        /// <summary>
        /// 幸运转盘
        /// </summary>
        LuckDraw,
        /// <summary>
        /// 答题
        /// </summary>
        PuzzleInfo,
        /// <summary>
        /// 答题结果
        /// </summary>
        PuzzleReward,
        /// <summary>
        /// 安全答题
        /// </summary>
        SecurityQuiz,
        /// <summary>
        /// 新手固定任务奖励
        /// </summary>
        FresherReward,
        /// <summary>
        /// 开通了月卡的奖励
        /// </summary>
        DredgeMonthCardReward,
        /// <summary>
        /// 续费了月卡的奖励
        /// </summary>
        RenewMonthCardReward,
        /// <summary>
        /// 特权系统
        /// </summary>
        UCVIPReward,
        /// <summary>
        /// 新手赠送
        /// </summary>
        Recompenstate,
        /// <summary>
        /// 舞团活动奖励
        /// </summary>
        DanceGroupActivityReward,
        /// <summary>
        /// 舞团活动奖励领取之后的界面
        /// </summary>
        DanceGroupActivityRewardGain,
        /// <summary>
        /// 舞团活动集中领取的界面
        /// </summary>
        DanceGroupActivityRewardFirstLogin,
        /// <summary>
        /// 领取完消耗了所有路灯
        /// </summary>
        LanternStarReward,
        /// <summary>
        /// 领取完路灯奖励还有星星
        /// </summary>
        LanternStarRewardGained,
        /// <summary>
        /// 转换星尘奖励界面
        /// </summary>
        LanternStarDustReward,
        /// <summary>
        /// 终点到达所得星星计算奖励界面
        /// </summary>
        LanternEndStageReward,
        /// <summary>
        /// 获得结婚礼包
        /// </summary>
        WeddingGiftReward,
        /// <summary>
        /// 分享奖励
        /// </summary>
        ShareReward,
        /// <summary>
        /// 开启多连宝箱
        /// </summary>
        OpenMutipleBox,
        /// <summary>
        /// 开启多连礼包
        /// </summary>
        OpenMutiplePackage,
        /// <summary>
        /// 活跃度奖励详情
        /// </summary>
        ActivenessRewardDetail,
        /// <summary>
        /// 活跃度一键领取
        /// </summary>
        ActivenessReceiveReward,
        /// <summary>
        /// 精灵训练营结算奖励
        /// </summary>
        FairyLastReward,
        /// <summary>
        /// 猫步炫舞结算奖励
        /// </summary>
        CatWalkReward,
        /// <summary>
        /// 星光造型升级成功
        /// </summary>
        StarShowLevelUpSuc,
        /// <summary>
        /// 星光造型升级广播奖励
        /// </summary>
        StarShowAnnReward,
        /// <summary>
        /// 来宾见面礼
        /// </summary>
        VisitorReward,
    }
}
