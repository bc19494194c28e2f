/*
 * Int-backed results of requesting a role's cloth groups, running from Success at 0 through
 * NotInTeam at 5.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowRequestRoleClothGroupsRes
	{
		ETShowRequestRoleClothGroupsRes_Success,
		ETShowRequestRoleClothGroupsRes_NoGroup,
		ETShowRequestRoleClothGroupsRes_NotSignedUp,
		ETShowRequestRoleClothGroupsRes_NotPreparingStage,
		ETShowRequestRoleClothGroupsRes_NewMember,
		ETShowRequestRoleClothGroupsRes_NotInTeam,
		/// <summary>
		/// ESUCCESS is a second name for value 0, so it compares equal to the Success member.
		/// </summary>
		ESUCCESS = ETShowRequestRoleClothGroupsRes_Success
	}
}
