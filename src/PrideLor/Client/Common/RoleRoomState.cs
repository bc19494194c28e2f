namespace PrideLor.Client.Common
{
	public enum RoleLocation : int
	{  
		/// <summary>
		/// None is -1, which the int base allows. max (3) counts the real locations 0 to 2.
		/// </summary>
		None = -1,
		World = 0,
		Lobby = 1,
		Room = 2,
		max = 3
	}

	public enum RoleRoomType : byte
	{  
		None = 0,
		Dancer = 1,	// 演奏者/游戏玩家/舞者
		Audience = 2,	// 观众
		Max = 3,
		Operator = Max,	// live room operator
		RJT_PLAYER = Dancer,
	}

	public enum RoleRoomState : byte
	{  
		/// <summary>
		/// Values 1 to 7 follow the listed order from waiting to end.
		/// </summary>
		None = 0,
		Wait = 1,
		Equip = 2,
		Ready = 3,
		ToStart = 4,
		Start = 5,
		ToEnd = 6,
		End = 7,
		Empty = None,
		Offline = 8,	// no player at the position
		RunningBack = Equip,	// dressing in the mall or bag from the room
		Watch = 9,	// in a fairy room but away in the bag, only looking on
	}
}
