// =====================================================================================
// 这里只用来放置纯粹的定义，比如枚举的定义，常量等,不要放类的实现
// =====================================================================================
using System;

namespace PrideLor.Client.Common
{
	
	/// <summary>
	/// m_Data is an untyped System.Object, so a reader must cast it to whatever type goes with
	/// m_GuideType.
	/// </summary>
	public struct ViewGuideInfo
	{
		public ViewGuideType m_GuideType;
		public System.Object m_Data;
	}

	/// <summary>
	/// None is 0, so a default ViewGuideInfo carries None; Max is 4, one past StarShow.
	/// </summary>
	public enum ViewGuideType : byte
	{
		None = 0,
		Mode,
		Lantern,
		StarShow,
		Max,
	}

	/// <summary>
	/// Both delegates take no arguments and return nothing, so any such void method fits either
	/// one.
	/// </summary>
	public delegate void OnFinishToast();
	public delegate void OnFinishTips();

	public enum NetworkType : byte
	{
		None = 0,
		_Wifi,
		_2G,
		_3G,
		_4G,
		MAX,
	}

	/// <summary>
	/// Eight directions in clockwise order from up at 0, so each step is 45 degrees and LEFTUP is
	/// 7.
	/// </summary>
	public enum OUS_DIRECTION : byte
	{
		eOUS_DIRECTION_UP = 0,
		eOUS_DIRECTION_RIGHTUP,
		eOUS_DIRECTION_RIGHT,
		eOUS_DIRECTION_RIGHTDOWN,
		eOUS_DIRECTION_DOWN,
		eOUS_DIRECTION_DOWNLEFT,
		eOUS_DIRECTION_LEFT,
		eOUS_DIRECTION_LEFTUP,
	}

	/// <summary>
	/// Same order and values as OUS_DIRECTION, so a cast between the two keeps the direction.
	/// </summary>
	public enum SUPEROSU_DIRECTION : byte
	{
		UP = 0,
		RIGHTUP,
		RIGHT,
		RIGHTDOWN,
		DOWN,
		DOWNLEFT,
		LEFT,
		LEFTUP,
	}

	/// <summary>
	/// The names after NPCBigMama are not aliases; each takes the next value, so DEFAULT is 6.
	/// </summary>
	public enum PhysicsType : byte
	{
		Player = 0,
		NPCMinister,
		NPCGuide,
		NPCDancePartner,
		NPCLantern,
		NPCBigMama,
		// The kinds the callers also name (collider shapes and uses of the body).
		DEFAULT, None, Normal, Body, Box, Capsule, Sphear, Quad, SmallTrigger, FAKE, Eyes,
		NoConvert, FromRef, PLAYER, BIGMAMANPC, Lanternstroy, Type_Hallway, isFullBody, HighPhysics,
	}

	public enum VehicleType : byte
	{
		None = 0,
		Land,
		Air,
	}

	/// <summary>
	/// Max is 6, one past MagicArray.
	/// </summary>
	public enum UnlockFuncType : byte
	{
		None = 0,
		FresherReward,		// 新手奖励
		FresherQuest,		// 新手任务
		Activeness,			// 活跃度
		Puzzle,				// 拼图
		MagicArray,
		Max,
	}

	/// <summary>
	/// Pose解锁方式
	/// </summary>
	public enum PoseUnlockType : byte
	{
		/// <summary>
		/// None is 0, so an unset unlock type reads as no method.
		/// </summary>
		None = 0,
		StarShowLevel,		// 通告等级
		Item,				// 道具解锁
		Max,
	}

	/// <summary>
	/// 解锁pose返回内容
	/// </summary>
	public enum UnlockPoseRes : byte
	{
		Success = 0,	
		ConfigError,		// 配置错误
		HasUnlocked,		// 已解锁过
		ItemNotEnough,		// 道具不够
	}

	/// <summary>
	/// 通告兑换物品的返回内容
	/// </summary>
	public enum StarShowExchangeItemRes : byte
	{
		Success = 0,
		NotFound,
		SexNotRight,		// 性别不符合
		Locked,				// 兑换已锁
		NotEnoughRes,		// 所需兑换物品不够	
	}

	/// <summary>
	/// 提示解锁类型
	/// </summary>
	public enum ShowNewFunction : byte
	{
		None = 0,		// 没有提示
		StarShow,		// 星秀
		CatTreasure,	// 猫语奇迹
	}

	/// <summary>
	/// Explicit values keep Badge at 1 and Effect at 2.
	/// </summary>
	public enum eTuanhuiItemType : byte
	{
        ETuanhuiItem_None		= 0,
		ETuanhuiItem_Badge		= 1,	// 勋章类
		ETuanhuiItem_Effect		= 2,	// 特效类
	}
}
