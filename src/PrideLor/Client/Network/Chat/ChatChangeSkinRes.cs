namespace PrideLor.Client.Network.Chat
{
    /// <summary>
    /// Result of a chat skin change. Only success is named: failure codes are shown through the
    /// tip "Chat_Skin_Error_" followed by their number.
    /// </summary>
    public enum ChatChangeSkinRes : byte
    {
        Success = 0,
    }
}
