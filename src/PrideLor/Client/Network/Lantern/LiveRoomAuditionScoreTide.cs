/*
 * Byte-backed direction of an audition score change: NoChange is 0, Up is 1 and Down is 2.
 */
namespace PrideLor.Client.Network.Lantern
{
	public enum LiveRoomAuditionScoreTide : byte
	{
		NoChange,
		Up,
		Down
	}
}
