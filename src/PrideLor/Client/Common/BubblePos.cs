namespace PrideLor.Client.Common
{
    /// <summary>
    /// The corner of its anchor that a tip bubble grows toward.
    /// </summary>
    public enum BubblePos : byte
    {
        UNKNOWN,
        TL,
        TR,
        BL
    }
}
