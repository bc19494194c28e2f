/// <summary>
/// A drum ball of the taigu rounds: Red wants the left drum, Blue the right, RBMix (Boom in the
/// heart-beat stage reader) both. Null (also Nothing, TaiguBall_None) is an empty slot; End
/// (TaiguBall_Count) is one past the last real ball.
/// </summary>
public enum TaiguBallType : byte
{
    Null = 0,
    Nothing = Null,
    TaiguBall_None = Null,
    Red = 1,
    Blue = 2,
    RBMix = 3,
    Boom = RBMix,
    End = 4,
    TaiguBall_Count = End,
}
