/*
 * Byte-backed results of kicking a team member. KickSelf sits at 1, ahead of the group and stage
 * checks, so NoGroup is 2 here and NoMember is 6.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowKickTeamMemberRes : byte
	{
		ETShowKickTeamMemberRes_Success,
		ETShowKickTeamMemberRes_KickSelf,
		ETShowKickTeamMemberRes_NoGroup,
		ETShowKickTeamMemberRes_NotSignedUp,
		ETShowKickTeamMemberRes_NotPreparingStage,
		ETShowKickTeamMemberRes_NoRight,
		ETShowKickTeamMemberRes_NoMember
	}
}
