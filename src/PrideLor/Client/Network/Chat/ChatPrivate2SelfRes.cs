namespace PrideLor.Client.Network.Chat
{
    /// <summary>
    /// Result of a whisper the player sent, echoed back by the server; any non-zero code is a
    /// failure.
    /// </summary>
    public enum ChatPrivate2SelfRes : byte
    {
        Success = 0,
    }
}
