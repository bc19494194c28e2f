namespace PrideLor.Client.Common
{
    /// <summary>
    /// The state of a ceremony room.
    /// </summary>
    public enum EDanceGroupCeremonyState : byte
    {
        None = 0,
        Prepare = 1,
        Summon = 2,
        Finish = 3
    }
}
