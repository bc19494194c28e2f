/*
 * Results of deleting a cloth group. Unlike the byte-backed enums around it, this one keeps the
 * default int underlying type.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowDeleteClothGroupRes
	{
		ETShowDeleteClothGroupRes_Success,
		ETShowDeleteClothGroupRes_NoGroup,
		ETShowDeleteClothGroupRes_NotSignedUp,
		ETShowDeleteClothGroupRes_NotPreparingStage,
		ETShowDeleteClothGroupRes_NotInTeam
	}
}
