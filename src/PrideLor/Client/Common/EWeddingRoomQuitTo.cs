namespace PrideLor.Client.Common
{
    /// <summary>
    /// Where the player goes on leaving a wedding room (a byte on the wire).
    /// </summary>
    public enum EWeddingRoomQuitTo : byte
    {
        QuitTo_Street = 0,
        QuitTo_WeddingHall = 1,
        QuitTo_FriendFollow = 2,
        QuitTo_LanternWorld = 3
    }
}
