namespace PrideLor.Client.Network.Chat
{
    /// <summary>
    /// Bit flags of a received chat line.
    /// </summary>
    [System.Flags]
    public enum ChatReceiveFlag : byte
    {
        CHAT_RECEIVE_NONE = 0,
        CHAT_RECEIVE_ISVOICE = 1,
        CHAT_RECEIVE_DANCEGROUP_ANNOUNCEMENT = 2
    }
}
