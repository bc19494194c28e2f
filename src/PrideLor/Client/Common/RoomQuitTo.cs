namespace PrideLor.Client.Common
{
	public enum RoomQuitTo : byte
	{
		/// <summary>
		/// These values differ from RoomQuitToOther: Lantern is 2 here and 3 there. Only World (1)
		/// and CatWalkBackStage (5) agree.
		/// </summary>
		Lobby = 0,
		World = 1,
		Lantern = 2,        // 精灵
		Fairy = 3,          // 心情之旅
		GroupAmuseLobby = 4,      // 舞会小游戏_小游戏大厅
		CatWalkBackStage = 5,		// 猫步一对一后台
		FriendRoom = 6,		// 好友房
		CatWalkPhoto = 7,	// 猫步摄影
		CatWalkPK = 8,	// 猫步PK
	}
}
