/*
 * Grades rise from D (1) to SS (6), so a larger value is a better grade.
 */
namespace PrideLor.Client.Common
{
	public enum RoomDanceGrade : byte
	{
		None = 0,
		D = 1,
		C = 2,
		B = 3,
		A = 4,
		S = 5,
		SS = 6,
		Max = 7,
	}
}
