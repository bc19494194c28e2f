namespace PrideLor.Client.Common
{
	/// <summary>
	/// 婚礼玩家类型
	/// </summary>
	public enum WeddingPlayerType : byte
	{
		/// <summary>
		/// Zero means no role; the roles run from Groom at 1 to Guest at 6.
		/// </summary>
		None = 0,
		Groom = 1,
		Bride = 2,
		BestMan = 3,
		BridesMaid = 4,
		Minister = 5,
		Guest = 6,

		// Other names the scene and the room data use for the same roles.
		Bridegroom = Groom,
		Best_Man = BestMan,
		Matron = BridesMaid,
		NPC_Minister = Minister,
		WEDDING_POSITION_GROOM = Groom,
		WEDDING_POSITION_BRIDE = Bride,
		WEDDING_POSITION_MINISTER = Minister,
		WEDDING_POSITION_GUEST = Guest,
	}
}
