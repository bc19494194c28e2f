/// <summary>
/// The four dancer positions of a room, A to D (0 to 3).
/// </summary>
public enum DancerPos : byte
{
    DancerPos_A = 0,
    DancerPos_B = 1,
    DancerPos_C = 2,
    DancerPos_D = 3,
}
