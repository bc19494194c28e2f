/*
 * Helpers for audition ball types: a range check on the raw byte value, a mapping from the indices
 * 2, 4, 6 and 8 to Down, Left, Right and Up, and the ball diameter setting.
 */
using PrideLor.Client.Network.Room;

public class CAuditionBallType
{
	public static bool IsValid(AuditionBallType nBallType)
	{
		// Accepts raw values 1 through 4; 0 and anything from 5 up are rejected.
		if ((byte)nBallType > 0 && (byte)nBallType < 5) return true;
        return false;
	}

    public static AuditionBallType GetBallType(int index)
    {
        switch (index)
        {
            case 2:
            {
                return AuditionBallType.Down;
            }
            case 4:
            {
                return AuditionBallType.Left;
            }
            case 6:
            {
                return AuditionBallType.Right;
            }
            case 8:
            {
                return AuditionBallType.Up;
            }
            // Any other index, for example 0, 5 or 3, yields None.
            default:
            {
                return AuditionBallType.None;
            }
        }
    }
}

public class CAuditionMode
{
	public static float BallDiameter = 47;
}
