/// <summary>
/// The kind of a heart-beat round, as the stage's round type byte holds it (same values as
/// BeatModeType): perfect (traditional keys) or taigu drums.
/// </summary>
public enum PHSRoundType : byte
{
    HSRound_None = 0,
    HSRound_Perfect = 1,
    HSRound_Taigu = 2,
}
