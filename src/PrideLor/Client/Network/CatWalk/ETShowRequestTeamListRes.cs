/*
 * Byte-backed results of requesting the team list, running from Success at 0 through NewMember at
 * 4.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowRequestTeamListRes : byte
	{
		ETShowRequestTeamListRes_Success,
		ETShowRequestTeamListRes_NoGroup,
		ETShowRequestTeamListRes_NotSignedUp,
		ETShowRequestTeamListRes_NotPreparingStage,
		ETShowRequestTeamListRes_NewMember,
		/// <summary>
		/// Second name for value 0, so a Success result matches either name.
		/// </summary>
		RequestTeamListRes_Success = ETShowRequestTeamListRes_Success,
	}
}
