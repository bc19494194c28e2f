/*
 * Byte-backed result codes for inviting someone into a studio, numbered from Success at 0 through
 * AlreadyInPhotoRoom at 10.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum InviteStudioError : byte
	{
		Success,
		NotInRoom,
		RoomNotSupport,
		NotHost,
		NotCouple,
		TooMany,
		TooFrequent,
		InOtherPlace,
		InviteSelf,
		InvalidData,
		AlreadyInPhotoRoom
	}
}
