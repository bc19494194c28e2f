namespace PrideLor.Client.Common
{
    /// <summary>
    /// The state of the own group's ceremony.
    /// </summary>
    public enum ECeremonyState : byte
    {
        Prepare = 1,
        Ceremony = 2,
        Finish = 3
    }
}
