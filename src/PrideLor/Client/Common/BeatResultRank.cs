namespace PrideLor.Client.Common
{
    /// <summary>
    /// Judgement of one beat. None (0) is "not judged"; the real ranks start at Miss (1), so
    /// (int)rank - 1 indexes per-rank tables. Not, Normal and Null are the names some modes use
    /// for Miss, Good and None.
    /// </summary>
    public enum BeatResultRank : byte
    {
        None = 0,
        Null = None,
        Miss = 1,
        Not = Miss,
        Bad = 2,
        Good = 3,
        Normal = Good,
        Cool = 4,
        Perfect = 5,
        Max = 6,
    }
}
