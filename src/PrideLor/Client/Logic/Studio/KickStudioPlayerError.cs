/*
 * Byte-backed outcomes of kicking a studio player, running from Success at 0 to UnKnown at 5.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum KickStudioPlayerError : byte
	{
		Success,
		NotHost,
		NotInRoom,
		BeKickedPlayerNotInRoom,
		KickSelf,
		UnKnown
	}
}
