namespace PrideLor.Client.Common
{
	public enum PositionLev : byte
	{
		/// <summary>
		/// Values rise with rank, from member at 0 to leader at 4.
		/// </summary>
		JuniorMem = 0,	// 成员
		SeniorMem = 1,	// 舞管
		Operater = 2,	// 营运者
            ViceLeader = 3,	// 副团长
            Leader = 4		// 团长
	}
}
