/*
 * Int-backed results of adding a cloth group, numbered from Success at 0 to ScoreNotEqual at 11.
 * Codes 7 to 11 cover the count limit, an ID already in use, clothing and score checks.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowInsertClothGroupRes
	{
		ETShowInsertClothGroupRes_Success,
		ETShowInsertClothGroupRes_NoGroup,
		ETShowInsertClothGroupRes_NotEnouthLevel,
		ETShowInsertClothGroupRes_NotSignedUp,
		ETShowInsertClothGroupRes_NotPreparingStage,
		ETShowInsertClothGroupRes_NewMember,
		ETShowInsertClothGroupRes_NotInTeam,
		ETShowInsertClothGroupRes_CountLimit,
		ETShowInsertClothGroupRes_IDInUsed,
		ETShowInsertClothGroupRes_IncorrectCloth,
		ETShowInsertClothGroupRes_InvalidScore,
		ETShowInsertClothGroupRes_ScoreNotEqual
	}
}
