/*
 * Byte-backed results of leaving a show team, running from Success at 0 through NotInTeam at 4.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowExitTeamRes : byte
	{
		ETShowExitTeamRes_Success,
		ETShowExitTeamRes_NoGroup,
		ETShowExitTeamRes_NotSignedUp,
		ETShowExitTeamRes_NotPreparingStage,
		ETShowExitTeamRes_NotInTeam
	}
}
