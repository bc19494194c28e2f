namespace PrideLor.Client.Common
{
    /// <summary>
    /// The count-down cue a match puts on its time line before the first beat.
    /// </summary>
    public enum MatchCountDown : byte
    {
        Ready = 0,
        READY = Ready,
        Go = 1,
    }
}
