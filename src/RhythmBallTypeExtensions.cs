/// <summary>
/// ballType.IsValid(): whether a stage slot holds a real rhythm ball.
/// </summary>
public static class RhythmBallTypeExtensions
{
    public static bool IsValid(this RhythmBallType ballType)
    {
        return CRhythmBallType.IsValid(ballType);
    }
}
