/*
 * Byte-backed outcomes of renewing a studio, running from Success at 0 through Unknown at 5.
 */
namespace PrideLor.Client.Logic.Studio
{
	public enum RenewStudioError : byte
	{
		Success,
		NoRoom,
		NotInRoom,
		RoomNotSupport,
		NotEnoughItem,
		Unknown
	}
}
