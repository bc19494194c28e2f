using System;
using PrideLor.Client.Data;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;

namespace PrideLor.Client.Data.Chat
{
	/// <summary>
	/// 表情类型：小表情，大表情，聊天互动表情
	/// </summary>
	public enum ChatEmoticonType : byte
	{
		/// <summary>
		/// Zero means no emoticon type; the three kinds are fixed at 1, 2 and 3.
		/// </summary>
		None = 0,
		Small = 1,		// 聊天窗用
		Larger = 2,		// 道聊工具面板可是使用的表情
		Action = 3,
	}

	/// <summary>
	/// 聊天皮肤解锁方法
	/// </summary>
	public enum ChatUnlockType : byte
	{
		/// <summary>
		/// Values are explicit; a new unlock method takes a fresh number instead of being inserted.
		/// </summary>
		None = 0,
		Vip = 1,		// Vip等级
		Intimacy = 2,	// 亲密度
		Transform = 3,	// 变身
		UseItem = 4,	// 使用物品
		OwnCloth = 5,	// 拥有物品
		Dance = 6,		// 舞会
		Lantern = 7,	// 蚂蚁
		PhotoShare = 8,	// 分享称赞
		StarShowAnn = 9,// 星秀通告等级
		Rank = 10,		// 排行
	}

	/// <summary>
	/// 用于聊天皮肤获得方法描述
	/// </summary>
	public interface ISkinUnlock : IXQFileLoadable
	{
		/// <summary>
		/// Key has a setter while Tips does not; callers can assign the unlock type but only read
		/// the tip lines.
		/// </summary>
		ChatUnlockType Key { get; set; }

		string[] Tips { get; }
	}
}
