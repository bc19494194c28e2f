namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Result of buying fairy challenge times. The member name is the suffix of the
    /// "Fairy_AddCount_" tip the screen shows.
    /// </summary>
    public enum FairyBugChallengeRes : byte
    {
        Success = 0,
        Full = 1,           // no purchases left today
        HaveRemained = 2    // challenge times are still left
    }
}
