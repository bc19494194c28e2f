namespace PrideLor.Client.Common
{
	public enum PlayerStyleType : byte
	{
		/// <summary>
		/// Values are explicit and run without gaps to 18; the next free value is 19.
		/// </summary>
		None = 0,
		World = 1,
		Room = 2,	// 房间内个人
		Stage = 3,
		Guide = 4,
		WeddingOut = 5,
		WeddingIn = 6,
		Amusement = 7,
		Encounter = 8,
		Divorce = 9,	// 离婚
		Create = 10,	// 创建角色
		CeremonyOut = 11,	// 庆典场景（外）
		CeremonyIn = 12,	// 庆典场景（内）
		Handbook = 13,	// 图鉴
		BigMamaPlayer = 14,
		BigMamaNpc = 15,
		Transform = 16,	// 变身者
		StarShowHeadline = 17,	// 星秀男头模型
		StarShowAgent = 18,		// 星秀经纪人
		Studio = 19,
	};
}
