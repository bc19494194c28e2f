namespace PrideLor.Client.Common
{
	/// <summary>
	/// 退出房间类型
	/// </summary>
	public enum RoomQuitType : byte
	{
		/// <summary>
		/// Values are implicit, with FriendFollow at 13; adding new reasons at the end keeps the
		/// earlier numbers.
		/// </summary>
		None = 0,
		Active,             // 主动退出
		NoRoom,             // 房间不存在
		HostKick,			// 被房主踢
		StartKick,			// 开始倒计时中，被房主踢
		EndKick,			// 结束倒计时中，被房主踢
		ProcKick,			// 超时未进行操作被踢
		Logout,				// 退出程序
		KickedByVIP,		// 被VIP踢
		KickedByGM,			// 被GM踢
		NoMusic,			// 音乐丢失被踢
		OutDanceGroup,		// 被公会长踢
		DestoryByHost,		// 被整个房间踢出来
        FriendFollow, //跟随所在的好友离开房间
	}
}
