/*
 * Byte-backed results of trying to enter one's own studio, running from Success at 0 through
 * Unkonwn at 7.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum TryEnterMyStudioError : byte
	{
		Success,
		NotCreateSuchRoom,
		InPhotoRoom,
		InDanceRoom,
		InWeddingRoom,
		InLobby,
		HasAnotherRoom,
		Unkonwn
	}
}
