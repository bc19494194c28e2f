namespace PrideLor.Client.Common
{
    /// <summary>
    /// The fairy rankings: this round's scores and the last round's.
    /// </summary>
    public enum DanceGroupFairyRankType : byte
    {
        CurScore = 0,
        LastScore = 1
    }
}
