namespace PrideLor.Client.Common
{
    /// <summary>
    /// The catwalk reward tabs: this period's rewards and the season's.
    /// </summary>
    public enum CatWalkRewardTabType : byte
    {
        Current = 0,
        Season = 1
    }
}
