namespace PrideLor.Client.Common
{
	/// <summary>
	/// 征集是否能领取奖励的枚举
	/// </summary>
	public enum RecruitRewardFlag : byte
	{
		/// <summary>
		/// UnReward is 0, so an unset flag means nothing can be claimed.
		/// </summary>
		UnReward,       // 无奖励可领
		HaveReward,     // 有奖励可领
		UnRecivied,		// 未领取
		Recivable = HaveReward,
	}

	/// <summary>
	/// 奖励类型
	/// </summary>
	public enum RewardType : byte
	{
		NoneVip,
		Vip
	}
}
