namespace PrideLor.Client.Network.Chat
{
    /// <summary>
    /// Bit flags of a sent chat line.
    /// </summary>
    [System.Flags]
    public enum ChatRequestFlag : byte
    {
        CHAT_REQUEST_NONE = 0,
        CHAT_REQUEST_ISVOICE = 1,
        CHAT_REQUEST_ISAUTOSPEECH = 2,
        CHAT_REQUEST_LARGEEMOTION = 4
    }
}
