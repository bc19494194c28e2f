namespace PrideLor.Client.Common
{
    /// <summary>
    /// Whether the dance group ceremony is open.
    /// </summary>
    public enum CeremonyState : byte
    {
        CeremonyState_NoOpen = 0,
        CeremonyState_Open = 1,
        CeremonyState_Finish = 2
    }
}
