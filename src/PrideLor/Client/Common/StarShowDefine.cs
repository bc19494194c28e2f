using PrideLor.Client.Common.Json;

namespace PrideLor.Client.Common
{
	/// <summary>
	/// star show 条件类型
	/// </summary>
	public enum StarShowConditionType : byte
	{
		/// <summary>
		/// Values are implicit: Fashion is 1 and Announce1 to Announce3 are 2 to 4.
		/// </summary>
		None = 0,
		Fashion,			// 时尚度
		Announce1,			// 一次通告
		Announce2,			// 二次通告
		Announce3,			// 三次通告
		/// <summary>
		/// AnnounceMax shares the value 4 with Announce3, so a loop up to AnnounceMax has to
		/// include it. Max then takes 5.
		/// </summary>
		AnnounceMax = Announce3,		// 通告最大值
		Max,
	}

	/// <summary>
	/// Star show Tab类型
	/// </summary>
	public enum StarShowTabType : byte
	{
		/// <summary>
		/// Tabs are 1 to 4; zero means no tab.
		/// </summary>
		None = 0,
		Headline,			// 头条
		Agent,				// 经理
		Announce,			// 通告
		Moment,				// 化妆室
	}

	public enum StarShowState : byte
	{
		None = 0,
		SigningUp,		// 报名
		Voting,			// 投票
	}

	// 通告返回类型
	public enum StarShowExecuteRes : byte
	{
		/// <summary>
		/// Success is 0 here, as in the other ...Res enums in this file, so a zero result means
		/// success.
		/// </summary>
		Success = 0,		// 发布成功
		NotFound,			// 未找到某条件
		Executing,			// 已有通告在执行中
		Full,				// 这一级的通告数已满
		NotEnoughRes,		// 没有足够的条件卡片发布
		NoFriend,			// 自选通告时邀请者不是好友
		NotAllFriend,		// 邀请的不是所有人都是好友
		FriendCannotUse,	// 没有满足发起要求
		NotSameRate,		// 选择的未鉴定服装与快速通告上选择的鉴定等级不一致
	}

	public enum StarShowInviteAcceptedRes : byte
	{
		Success = 0,		// 接受邀请成功
		NotFriend,			// 非好友
		NotEnoughPrivity,	// 亲密度不够
		NotBeInvited,		// 并没有被邀请过
		BeAccepted,			// 已接受其他好友邀请
		Full,				// 配角已被邀请满
		FriendFull,			// 邀请好友自己的档已满
	}

	public enum StarShowInviteRes : byte
	{
		Success = 0,		// 邀请发送成功
		AlreadyInvited,		// 已经发送过邀请
		NotFriend,			// 并不是好友
		NotEnoughPrivity,	// 亲密度不够
		BeAccepted,			// 已接受某位玩家的邀请
		Full,				// 邀请满了
	}

	public enum StarShowGuestRes : byte
	{
		Success = 0,		// 客串申请发送成功
		AlreadyGuested,		// 已经发送过客串
		NotFriend,			// 并不是好友
	}

	public enum StarShowReceiveRes : byte
	{
		Success = 0,		// 接受成功
		NotFriend,			// 并不是好友
		NotBeGuested,		// 并没有被邀请过
		Expired,			// 已过期
	}

	// 终止/删除返回
	public enum StarShowTerminateRes : byte
	{
		Success = 0,		// 成功终止
		NotAccepted,		// 并没有该发布/记录的被接受（开始）
	}

	public enum StarShowGetAnnRewardsRes : byte
	{
		Success = 0,
		NotFound,			// 未找到发布
		NotFinished,		// 还没有拍摄完成
	}

	public enum StarShowQuickFinishRes : byte
	{
		Success = 0,		// 成功
		NotFound,			// 没有找到
		NotEnoughMoney,		// 钱不够
	}

	public enum StarShowLevelUpRes : byte
	{
		Success = 0,		// 成功
		MaxLevel,			// 已经最大级
		NotMeetCondition,	// 不满足条件
	}

	public enum StarShowSaveClothRes : byte
	{
		Success = 0,		// 保存成功
		NotSignUp,			// 未签约
		ClothNotFound,		// 没找到装备
		MaxChangeCount,		// 次数已满
	}

	public enum StarShowGiftRes : byte
	{
		Success = 0,
		GiftNotExist,		// 礼物不存在
		NoItem,				// 没有足够的道具
	};

	public enum StarShowRefreshFailed : byte
	{
		/// <summary>
		/// There is no success member: zero already means no free refresh is left.
		/// </summary>
		NoFreeCount = 0,	// 没有免费次数
		NotEnoughMoney,		// 没有足够的现金刷新
	}

	public enum StarShowRewardType : byte
	{
		/// <summary>
		/// None is 0 and the real reward types are 1 to 3; Max is 4.
		/// </summary>
		None,				// 没有
		Base,				// 基础奖励类型
		Random,				// 随机价值奖励
		Rare,				// 稀有奖励
		Max,				// 奖励类型最大
	}

	// 引导枚举
	public enum StarShowGuideStep : byte
	{
		/// <summary>
		/// Steps are numbered in declared order, 1 to 28, with Max at 29. Inserting a step
		/// renumbers every later one.
		/// </summary>
		None,				// 没有
		DialogAgent1,		// 自动开启经济人对话框（第一次）
		EnterStarShow,		// 进入星秀界面
		TabAgent,			// 开启经纪人界面（第一次）
		GiftOpen,			// 打开礼物引导
		GiftSelect,			// 选中点赞礼物
		GiftSend,			// 点赞送出
		GiftClose,			// 关闭点赞
		DialogAgent2,		// 经纪人引导
		TabAnn,				// 通告界面引导
		DialogAnn1,			// 弹出通告说明
		AnnChoose,			// 选择通告
		AnnInviteFriend,	// 邀请好友
		AnnChooseFriend,	// 选择好友
		AnnChooseConfirm,	// 确认通告发布
		AnnExcute,			// 执行发布
		MyAnn,				// 进入我的通告栏
		DialogAnn2,			// 通告栏说明
		AnnQuick,			// 加速拍摄（通告点击）
		AnnAward,			// 领取通告奖励
		DialogMall1,		// 商店引导
		MallOpen,			// 打开商店
		MallFristItem,		// 点击第一个商品
		ExchangeOpen,		// 打开兑换商店
		ExchangeInfo,		// 确认礼物
		ExchangeItem,		// 兑换礼物
		ExchangeClose,		// 关闭兑换
		DialogFinish,		// 引导结束提示
		GotoMallTab,		// 前往化妆室

		Max,

		// Steps of the tutorial order kept by StarShowData.SortedGuideStep; they come after Max
		// so the values above (also set on guide docks in the scenes) stay as they are.
		HideRedPoint1,
		Guider, Star, DialogStar1, FriendCardReward1, RareRate, DialogStar2, DialogStar3, Present, DialogGift,
		SwitchClub, OfficeAnnTime, OfficeAnnCost, OfficeAnnReward, OfficeAnnGo, DialogAnn3, DialogAnn4, DialogAnn5,
		MyAnnStatus, OfficeAnnAccept, MyAnnFriend, MyAnnQuick, MyAnnReward,
		DialogGuide1, DialogGuide2, DialogGuide3, DialogGuide4, DialogItemMall,
	}

	public enum StarShowOptionType : byte
	{
		/// <summary>
		/// Zero means no option; the actions are 1 to 8 in declared order.
		/// </summary>
		None = 0,			// 没有
		Receive,			// 接收邀请/客串
		Guest,				// 申请客串
		Invite,				// 发出邀请
		Agree,				// 同意的按钮
		Refuse,				// 拒绝的按钮
		CheckInfo,			// 查看客串情况
		Terminate,			// 终止
		Delete,				// 删除记录
	}
}
