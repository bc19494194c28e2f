namespace PrideLor.Client.Common
{
    /// <summary>
    /// Whether the player has joined the own group's ceremony.
    /// </summary>
    public enum EPlayerGroupCeremonyState : byte
    {
        None = 0,
        JoinedCeremony = 1
    }
}
