/*
 * Byte-backed results of requesting a team's cloth group, running from Success at 0 through
 * NewMember at 4.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowRequestTeamClothGroupRes : byte
	{
		ETShowRequestTeamClothGroupRes_Success,
		ETShowRequestTeamClothGroupRes_NoGroup,
		ETShowRequestTeamClothGroupRes_NotSignedUp,
		ETShowRequestTeamClothGroupRes_NotPreparingStage,
		ETShowRequestTeamClothGroupRes_NewMember,
		/// <summary>
		/// Second name for value 0, so a Success result matches either name.
		/// </summary>
		RequestTeamClothGroupRes_Success = ETShowRequestTeamClothGroupRes_Success,
	}
}
