/*
 * Byte-backed result codes for creating a studio. Success is 0, and Unkonwn and NotOpen are pinned
 * explicitly to 10 and 11.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum CreateStudioError : byte
	{
		Success,
		RoomTypeError,
		LevelNotEnough,
		NotHasRequireItem,
		AlreadyHasOwnRoomCurLine,
		InPhotoRoom,
		InDanceRoom,
		InWeddingRoom,
		InLobby,
		RoomsLimited,
		Unkonwn = 10,
		NotOpen = 11
	}
}
