namespace PrideLor.Client.Common
{
    /// <summary>
    /// Which room list the lobby shows.
    /// </summary>
    public enum LobbyRoomType : byte
    {
        None = 0,
        NormalRoom = 1,
        LanternRoom = 2,
    }
}
