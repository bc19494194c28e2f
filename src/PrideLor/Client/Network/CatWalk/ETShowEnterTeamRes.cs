/*
 * Byte-backed results of entering a show team, running from Success at 0 through TeamFull at 8.
 * The first seven codes repeat the create-team names in the same order and with the same values.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowEnterTeamRes : byte
	{
		ETShowEnterTeamRes_Success,
		ETShowEnterTeamRes_NoGroup,
		ETShowEnterTeamRes_NotEnoughLevel,
		ETShowEnterTeamRes_NotSignedUp,
		ETShowEnterTeamRes_NotPreparingStage,
		ETShowEnterTeamRes_NewMember,
		ETShowEnterTeamRes_InTeam,
		ETShowEnterTeamRes_TeamDismissed,
		ETShowEnterTeamRes_TeamFull
	}
}
