namespace PrideLor.Client.Common
{
    /// <summary>
    /// Which live room popularity ranking to show: the whole server's or the current room's. It is
    /// sent as a byte and passed boxed as a byte to the ranking window, so it stays byte-sized.
    /// </summary>
    public enum HotType : byte
    {
        AllServer = 0,
        Room = 1,
    }
}
