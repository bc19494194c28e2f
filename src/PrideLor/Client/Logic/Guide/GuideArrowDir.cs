namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// None is last, at 4, not 0, so a default value means left-to-right rather than no arrow.
    /// </summary>
    public enum GuideArrowDir : byte
    {
        L2R,
        R2L,
        T2B,
        B2T,
        None
    }
}
