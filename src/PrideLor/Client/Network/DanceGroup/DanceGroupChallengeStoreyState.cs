namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The state of a dance group challenge storey.
    /// </summary>
    public enum DanceGroupChallengeStoreyState : ushort
    {
        NOT_START = 0,
        ON_GOING = 1,
        COMPLETED = 2
    }
}
