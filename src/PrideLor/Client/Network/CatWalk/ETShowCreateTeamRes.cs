/*
 * Byte-backed results of creating a show team. Each member carries the type name as a prefix, with
 * Success at 0 and CreateTeamFailed at 7.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowCreateTeamRes : byte
	{
		ETShowCreateTeamRes_Success,
		ETShowCreateTeamRes_NoGroup,
		ETShowCreateTeamRes_NotEnoughLevel,
		ETShowCreateTeamRes_NotSignedUp,
		ETShowCreateTeamRes_NotPreparingStage,
		ETShowCreateTeamRes_NewMember,
		ETShowCreateTeamRes_InTeam,
		ETShowCreateTeamRes_CreateTeamFailed
	}
}
