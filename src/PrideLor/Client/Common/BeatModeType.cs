namespace PrideLor.Client.Common
{
    /// <summary>
    /// The play style of a heart-beat round: traditional keys or taigu drums.
    /// </summary>
    public enum BeatModeType : byte
    {
        None = 0,
        Tranditional = 1,
        Taigu = 2,
    }
}
