namespace PrideLor.Client.Common
{
    /// <summary>
    /// How the dance group hall searches.
    /// </summary>
    public enum DanceGroupFindType : byte
    {
        FindByID = 0,
        FindByName = 1
    }
}
