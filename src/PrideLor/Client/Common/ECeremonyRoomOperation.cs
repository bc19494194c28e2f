namespace PrideLor.Client.Common
{
    /// <summary>
    /// The player's own ceremony room operations; leaving is quit type 0.
    /// </summary>
    public enum ECeremonyRoomOperation : byte
    {
        Left = 0
    }
}
