namespace PrideLor.Client.Common
{
    /// <summary>
    /// The ceremony room limits.
    /// </summary>
    public enum ECeremonyRoomLimit
    {
        RookieNumMax = 4
    }
}
