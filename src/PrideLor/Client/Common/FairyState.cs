namespace PrideLor.Client.Common
{
    /// <summary>
    /// The dance group fairy activity state.
    /// </summary>
    public enum FairyState : byte
    {
        None = 0,
        Start = 1,
        End = 2
    }
}
