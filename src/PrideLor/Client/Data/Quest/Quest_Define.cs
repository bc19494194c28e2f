namespace PrideLor.Client.Data.Quest
{
	/// <summary>
	/// Values are explicit from 0 to 38; a new function takes 39.
	/// </summary>
	public enum CompleteUseFunction : byte
	{
		UF_None					= 0,
		UF_Null					= UF_None,
		UF_ChangeName			= 1,
		UF_ChangeDescribe		= 2,
		UF_ChangeTitle			= 3,
		UF_ChangeSpecialTitle	= 4,
		UF_BuyItem				= 5,
		UF_UseLucky				= 6,
		UF_ChargeTurntable		= 7,
		UF_TenLucky				= 8,
		UF_SaveImage			= 9,
		UF_ReceiveVIP			= 10,
		UF_CreateRoom			= 11,
		UF_PhotographSingle		= 12,
		UF_PhotographLover		= 13,
		UF_PhotographMuti		= 14,
		UF_SharePhoto			= 15,
		UF_PhotographSuccess	= 16,
		UF_UploadPhotograph		= 17,
		UF_SendDanceRequire		= 18,	
		UF_RewardSevenDay		= 19,	
		UF_RewardCheckIn		= 20,
		UF_RewardReCheckIn		= 21,
		UF_OpenMall				= 22,
		UF_AddFriend			= 23,
		UF_WatchGuideTradition	= 24,	// 观看教学——传统
		UF_WatchGuideOsu		= 25,	// 观看教学——OSU
		UF_WatchGuideRhythm		= 26,	// 观看教学——Rhythm
		UF_WatchGuideADB		= 27,	// 观看教学——ADB
		UF_WatchGuideRainBow	= 28,	// 观看教学——RainBow
		UF_WatchGuideSuperOsu	= 29,	// 观看教学——SuperOsu
		UF_OpenClothEffect		= 30,	// 打开技能
		UF_ClothEffectReplace	= 31,	// 技能替换
		UF_ClothEffectLevelUp	= 32,	// 技能升级
		UF_MagicLampRoomGuide	= 33,	// 神灯教学房
		UF_MagicLampMultiGuide	= 34,	// 鱼灯教学房
		UF_MagicLampSingleGuide	= 35,	// 蚂蚁教学房
		UF_MagicLampShopGuide	= 36,	// 神灯商店教学
		UF_MagicArrayGuide		= 37,	// 魔法矩阵教学
		UF_NewFunctionGuide		= 38,	// 新功能解锁教学
	}

	/// <summary>
	/// Values are implicit up to Quest_Complete_CommonMax. Inserting a member shifts every later
	/// one.
	/// </summary>
	public enum Quest_Complete_Type : byte
	{
		Quest_Complete_None = 0,
		Quest_Complete_Level,							// 达到等级
		Quest_Complete_FriendCount,						// 好友数量
		Quest_Complete_VipLevel,						// VIP等级
		Quest_Complete_HasLover,						// 恋人状态
		Quest_Complete_HasMarried,						// 是否已结婚
		Quest_Complete_Intimacy,						// 亲密度
		Quest_Complete_HasDanceGroup,					// 公会状态
		Quest_Complete_DanceGroupContribution,			// 个人公会贡献
		Quest_Complete_DanceGroupTotalContribution,		// 公会总贡献（认为是公会等级）
		Quest_Complete_DanceGroupTotalHonor,			// 公会总荣誉
		Quest_Complete_UseCloth,						// 穿着装备(身上不一定有)
		Quest_Complete_UseItem,							// 使用道具
		Quest_Complete_ObtainItem,						// 获得道具
		Quest_Complete_OpenWeb,							// 浏览网页
		Quest_Complete_UseFunction,						// 使用功能
		Quest_Complete_UseMusic,						// 弹奏歌曲
		Quest_Complete_Item,							// 玩家拥有道具及数量
		Quest_Complete_OpenComponent,					// 打开某ui界面
		Quest_Complete_MatchMusicEnd,					// 跳转UI认知
		Quest_Complete_Magiclamp,						// 扭动神灯
		Quest_Complete_BuyItem,							// 购买物品
		Quest_Complete_ClothEffectReplace,				// 装备技能替换
		Quest_Complete_ClothEffectLevelUp,				// 装备技能升级
		Quest_Complete_MagicArrayGold,					// 魔法矩阵使用金币量
		Quest_Complete_MagicArrayMCoin,					// 魔法矩阵使用钻石量
		Quest_Complete_HasItems,						// 拥有道具类型数量
		Quest_Complete_FairyLand,						// 探险心情达到X阶段
		Quest_Complete_FairyBuyCount,					// 探险购买治疗药水
		Quest_Complete_FairyPassStage,					// 探险通关X次
		Quest_Complete_DanceGroupMoneyFire,				// 热舞烈焰---完成公会任务
		Quest_Complete_DanceGroupMBFire,			    // 热舞烈焰---公会加入成功
		/// <summary>
		/// CommonMax is 32 here. The common types may grow only to 49, because the second block
		/// restarts at 50.
		/// </summary>
		Quest_Complete_CommonMax,					// 最大常规条件数量（不包含这个值）
		///////////////////////// 歌曲成就开始 /////////////////////////
		///////////////////////// 歌曲成就开始 /////////////////////////
		Music_Complete_None = 50,
		/// <summary>
		/// Numbering continues from 50: Music_Complete_Scene is 51 and Music_Complete_Model is 66.
		/// </summary>
		Music_Complete_Scene,		// 场景类型
		Music_Complete_Diff,		// 游戏难度
		Music_Complete_SceneHuman,	// 人间烟火
		Music_Complete_SceneFriend,	// 好友场
		Music_Complete_HasLover,	// 情侣互动
		Music_Complete_DanceGroup,	// 公会场
		Music_Complete_Rank,		// 排行榜
		Music_Complete_EvalLevel,	// 评价等级
		Music_Complete_Free,		// 自由伴奏
		Music_Complete_Team,		// 团队模式
		Music_Complete_Score,		// 评分达到X-
		Music_Complete_Perfect,		// Perfect达到X
		Music_Complete_ConPerfect,	// COMBO Perfect达到X
		Music_Complete_Combo,		// COMBO达到X
		Music_Complete_MissMax,		// MISS大于等于X
		Music_Complete_Model,		// 模式
		/// <summary>
		/// The same numbering carries on (FashionValue 67, LanternCostVit 80), so a member inserted
		/// above shifts these too.
		/// </summary>
		FashionValue,
		LanternChallenge,			//精灵挑战
		LanternBuyVit,				//精力购买
		LanternUnlockShop,			//开启商店
		PassMainlineParlose,		// 通关生居-X次
		PlayMainlineParlose,		// 挑战生居-X次
		PassThemeParlose,			// 通关挑战-X次
		PlayThemeParlose,			// 挑战主题-X次
		RubMagicLamp,				// 星光烈焰---擦拭神灯-X次
		LanternGetDust,				// 星光烈焰---获得星尘-X
		LanternCostDust,			// 星光烈焰---消耗星尘-X
		LanternTenChallenge,
		LanternBuyTenChallenge,
		LanternCostVit,
		///////////////////////// 歌曲成就结束 /////////////////////////
		///////////////////////// 歌曲成就结束 /////////////////////////
	}

	/// <summary>
	/// Values are implicit: Quest_Condition_LevelMin is 1 and Quest_Condition_Max is 30.
	/// </summary>
	public enum Quest_Condition_Type : byte
	{
		Quest_Condition_None = 0,
		Quest_Condition_LevelMin,        // 等级达到
		Quest_Condition_VipLevel,		// V
		Quest_Condition_Sex,			// 性别
		Quest_Condition_XingZuo,		// 星座
		Quest_Condition_HasLover,		// 恋人状态
		Quest_Condition_HasMarried,		// 是否已结婚
		Quest_Condition_Intimacy,		// 亲密度
		Quest_Condition_PreQuest,		// 前续任务已完成
		Quest_Condition_ObtainItem,		// 是否拥有道具
		Quest_Condition_UseItem,		// 使用道具
		Quest_Condition_HasDanceGroup,	// 拥有舞团/公会状态
		Quest_Condition_DanceGroupContribution,	// 公会贡献
		Quest_Condition_DanceGroupLevel,	// 公会等级
		Quest_Condition_Item,				// 道具数量
		Quest_Condition_ChargeVersion,		// 收费包
		/// <summary>
		/// FashionValue is 16 here, while the member of the same name in Quest_Complete_Type is 67;
		/// equal names do not mean equal values across the two enums.
		/// </summary>
		FashionValue,		// 时尚度
		MagicLampDance,		// 使用神灯道具

		/// <summary>
		/// LanternBuyVit is 18 here but 69 in Quest_Complete_Type.
		/// </summary>
		LanternBuyVit,  //精力购买
		LanternCostVit, //精力消耗
		LanternGetVit,  //精力拥有
		ActivedMainlineParclose,	// 激活生居-X
		ActivedMagicLampShop,		// 激活蚂蚁瓦力的铺子-X
		PassMianlineParclose,		// 通过生居-X
		PassThemeParclose,			// 通过挑战-X
		LanternTenChallenge,
		LanternBuyTenChallenge,
		LanternGetDust,				// 星光烈焰---获取星尘-X
		LanternCostDust,			// 星光烈焰---消耗星尘-X
		LanternHasStar,				// 星光烈焰---拥有星数

		Quest_Condition_Max,
	};

	public enum Quest_Destroy_Type : byte
	{
		Quest_Destroy_None = 0,
		Quest_Destroy_Level,			// 等级失效
		Quest_Destroy_Divorce,			// 离婚
		Quest_Destroy_LeaveDanceGroup,	// 退出家族
	}

	/// <summary>
	/// Values are implicit: Quest_Reward_Exp is 1 and Quest_Reward_MAX is 19.
	/// </summary>
	public enum Quest_Reward_Type : byte
	{
		Quest_Reward_None = 0,
		Quest_Reward_Exp,            // 经验
		Quest_Reward_Money,          // 音符币
		Quest_Reward_Honor,          // 拉拉点
		Quest_Reward_Contribution,   // 贡献点
		Quest_Reward_VipValue,       // VIP经验
		Quest_Reward_Intimacy,       // 亲密度
		Quest_Reward_Item,           // 道具
		Quest_Reward_BindMCoin,      // 钻石
		/// <summary>
		/// The VIP rewards from Exp to BindMCoin sit 8 above their plain counterparts (Exp 1, VIP
		/// Exp 9). The medal pair, at 17 and 18, does not follow that offset.
		/// </summary>
		Quest_VipReward_Exp,            // 经验
		Quest_VipReward_Money,          // 音符币
		Quest_VipReward_Honor,          // 拉拉点
		Quest_VipReward_Contribution,   // 贡献点
		Quest_VipReward_VipValue,       // VIP经验
		Quest_VipReward_Intimacy,       // 亲密度
		Quest_VipReward_Item,           // 道具
		Quest_VipReward_BindMCoin,      // 钻石
		Quest_Reward_Medal,    // 勋章
		Quest_VipReward_Medal, //VIP的勋章奖励

		Quest_Reward_MAX,
	}

	public enum QUESTSTARTTYPE : byte
	{
		/// <summary>
		/// Values are 0, 1 and 2 in declared order.
		/// </summary>
		QST_BYNONE,
		QST_BYSYS_SEND,
		QST_BYSELF_ACEPT
	}

	/// <summary>
	/// 任务状态
	/// </summary>
	public enum QuestState : byte
	{
		/// <summary>
		/// Values 1 to 5 follow the listed sequence from not accepted to reward claimed; inserting
		/// a state renumbers the later ones.
		/// </summary>
		None = 0,
		UnRead,				// 未接受

		HaveRead,			// 已经接受
		Doing,				// 做任务中

		UnAward,			// 未领取
		HaveAward,			// 已领取

		// Other names of the same states.
		UnAccept = UnRead,
		QuestState_Active = Doing,
		QuestState_Claimable = UnAward,
		QuestState_Claimed = HaveAward,
		FINISHED = HaveAward,	// the reward is taken, the quest is over
	}

	/// <summary>
	/// 任务组类型
	/// </summary>
	public enum eQuestGroupType : byte
	{
		/// <summary>
		/// Values are explicit and sparse: 3, 4 and 7 are unused. There is no zero member, so
		/// default(eQuestGroupType) names no group.
		/// </summary>
		GROW = 1,	// 成长任务(已弃用)
		DALIY = 2,	// 每日日常
		ACTIVITY = 5,	// 活动任务
		GUIDE = 6,	// 新手教学
		NORMAL = 8,	// 基础任务
		DANCE_GROUP = 9,	// 公会任务
		MARRIAGE = 10,	// 婚姻任务
	}

	/// <summary>
	/// 任务分类
	/// </summary>
	public enum eQuestTypeNew : byte
	{
		/// <summary>
		/// This numbering does not match eQuestGroupType: Activity is 3 here and 5 there, and Guide
		/// is 4 here and 6 there.
		/// </summary>
		eQuestTypeNew_Invalid = 0,	// 未指定
		eQuestTypeNew_Grow,			// 成长任务
		eQuestTypeNew_Daily,		// 每日任务
		eQuestTypeNew_Activity,		// 活动任务
		eQuestTypeNew_Guide,		// 新手任务
		eQuestTypeNew_Custom,		// 基础任务
	}

	public enum eQuestRoundType : byte
	{
		NONE = 0,
		NO_WAIT_TIME,
		HAS_WAIT_TIME,
	}
}
