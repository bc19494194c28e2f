/*
 * Explicit byte values 0 to 5; Unknown is 0, so an unset value reads as Unknown.
 */
namespace PrideLor.Client.Common
{
	public enum RoomQuitToOther : byte
	{
		Unknown = 0,
		World = 1,
		AmusementHall = 2,  // 舞会小游戏_小游戏大厅
		Lantern = 3,  // 精灵
        FriendFollow = 4, // 好友跟随
        CatWalkBackStage = 5,		// 猫步一对一后台
	}
}
