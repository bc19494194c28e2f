/*
 * Byte-backed outcomes when a studio player changes state, running from Success at 0 through
 * InvalidData at 3.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum StudioPlayerChangeStateError : byte
	{
		Success,
		NotInPhotoRoom,
		RoomStart,
		InvalidData
	}
}
