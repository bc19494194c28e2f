/*
 * Movement kinds in a byte; Peaceful is only another name for Walk, value 1.
 */
namespace PrideLor.Client.Common
{
	public enum PlayerMoveType : byte
	{
		None = 0,
		Walk = 1,
		Fly = 2,
		Peaceful = Walk
	}
}
