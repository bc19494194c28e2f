namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The target of a challenge storey, as the score window reads it (0 total score, 1 perfects).
    /// </summary>
    public enum DanceGroupChallengeTargetType : byte
    {
        TOTAL_SCORE = 0,
        PERFECT_COUNT = 1
    }
}
