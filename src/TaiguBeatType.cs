/// <summary>
/// A hit on the taigu drums: left, right, or both together (LRMix). Ignore is a second hand
/// already counted in a both-hands hit.
/// </summary>
public enum TaiguBeatType : byte
{
    Nothing = 0,
    Left = 1,
    Right = 2,
    LRMix = 3,
    Ignore = 4,
}
