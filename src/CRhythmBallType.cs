/*
 * Gives the ball-type count as ENUM_COUNT minus one and tests that a type lies strictly between
 * INVALID and ENUM_COUNT.
 */
using UnityEngine;


public class CRhythmBallType
{
    public static uint Count
    {
        get { return (uint)RhythmBallType.ENUM_COUNT - 1; }
    }

    public static bool IsValid( RhythmBallType nBallType )
    {
        return nBallType > RhythmBallType.INVALID && nBallType < RhythmBallType.ENUM_COUNT;
    }


}
