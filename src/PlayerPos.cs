/// <summary>
/// The four player positions of a match; Max is their count.
/// </summary>
public enum PlayerPos : byte
{
    Pos_A = 0,
    Pos_B = 1,
    Pos_C = 2,
    Pos_D = 3,
    Max = 4,
}
