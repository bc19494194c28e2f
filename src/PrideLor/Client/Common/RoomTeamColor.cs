/*
 * NONE, NULL and NULLTEAM are all 0; RED is 1, BLUE 2 and MAX 3.
 */
namespace PrideLor.Client.Common
{
	public enum RoomTeamColor : byte
	{
		NONE = 0,
		RED,
		BLUE,
		MAX,
		NULL = NONE,
		NULLTEAM = NONE
	}
}
