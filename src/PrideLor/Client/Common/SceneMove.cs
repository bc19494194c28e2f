namespace PrideLor.Client.Common
{
	public enum SceneMove : int
	{
		/// <summary>
		/// The int base allows None to be -1. WeddingOut is 0 and CatWalkBackStage 6.
		/// </summary>
		None = -1,
		WeddingOut = 0,   // 婚礼外场景
        Amusement,			// 舞会小游戏_小游戏大厅
        WaitingRoom,		// 舞会小游戏_舞会小游戏房间
        CeremonyOut,		//庆典场景（外）
        BigMama,		//BigMama场景
        GroupAmuseRoom,		//团队舞会房间
        CatWalkBackStage,		//猫步后台
        WeddingHall = WeddingOut,	// the wedding room players walk in
        Wedding = WeddingOut,	// the wedding scene
	}
}
