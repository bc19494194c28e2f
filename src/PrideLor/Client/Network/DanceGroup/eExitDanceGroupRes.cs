namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Result of leaving a dance group; every screen treats 0 as success.
    /// </summary>
    public enum eExitDanceGroupRes : byte
    {
        Succ = 0
    }
}
