namespace PrideLor.Client.Common
{
    /// <summary>
    /// Whether the dance group ceremony is open; byte values, compared with the state byte as is.
    /// </summary>
    public static class CeremonyState
    {
        public const byte CeremonyState_NoOpen = 0;
        public const byte CeremonyState_Open = 1;
        public const byte CeremonyState_Finish = 2;
    }
}
