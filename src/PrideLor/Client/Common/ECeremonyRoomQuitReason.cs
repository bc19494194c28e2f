namespace PrideLor.Client.Common
{
    /// <summary>
    /// The reason sent with a ceremony room quit request.
    /// </summary>
    public enum ECeremonyRoomQuitReason : byte
    {
        NORMAL_LEAVE = 0
    }
}
