namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Result of creating a dance group; the cooldown code comes with the remaining time.
    /// </summary>
    public enum ECreateDanceGroupResult : byte
    {
        SUCCESS = 0,
        ERR_CREATE_WITHOUT_COD = 1   // creation still in cooldown
    }
}
