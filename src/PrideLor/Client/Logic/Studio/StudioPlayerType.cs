/*
 * Byte-backed kind of studio occupant. Player is 0 and therefore the default, and NPC is 1.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum StudioPlayerType : byte
	{
		Player,
		NPC
	}
}
