namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Result of a request to join a dance group; 0 is success. The two cooldown codes come with
    /// the remaining cooldown time.
    /// </summary>
    public enum EApplyDanceGroupResult : byte
    {
        SUCCESS = 0,
        ERR_ENTER_CD_ORG = 1,   // cooldown after leaving a group
        ERR_ENTER_CD_NEW = 2    // cooldown of a newly founded group
    }
}
