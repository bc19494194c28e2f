/*
 * Int-backed results of asking for a cloth count. Code 3 here is NotEnteringStage rather than the
 * NotPreparingStage used by the other show enums.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public enum ETShowRequestClothCountRes
	{
		ETShowRequestClothCountRes_Success,
		ETShowRequestClothCountRes_NoGroup,
		ETShowRequestClothCountRes_NotSignedUp,
		ETShowRequestClothCountRes_NotEnteringStage,
		ETShowRequestClothCountRes_NewMember
	}
}
