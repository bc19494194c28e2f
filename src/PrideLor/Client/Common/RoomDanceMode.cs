/*
 * SINGLE and NORMAL are both 0, so they compare equal; TEAM is 1.
 */
namespace PrideLor.Client.Common
{
	public enum RoomDanceMode : byte
	{
		SINGLE = 0,
		TEAM,
		NORMAL = SINGLE
	}
}
