/*
 * Byte-backed replies to a studio invitation, running from Success at 0 through Started at 9.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum StudioInviteeResponseError : byte
	{
		Success,
		InDancingRoom,
		InWeddingRoom,
		NoPhotoRoom,
		NotSupportInvite,
		RoomFull,
		NoInvitation,
		InOhterPlace,
		InvalidData,
		Started
	}
}
