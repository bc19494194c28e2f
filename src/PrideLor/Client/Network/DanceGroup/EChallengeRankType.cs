namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The two challenge boards: by score and by inspire count.
    /// </summary>
    public enum EChallengeRankType : byte
    {
        Score = 0,
        Inspire = 1
    }
}
