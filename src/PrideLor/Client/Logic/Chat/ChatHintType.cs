namespace PrideLor.Client.Logic.Chat
{
    /// <summary>
    /// The extra type of a local chat hint (ChatInfo.ExtraType).
    /// </summary>
    public enum ChatHintType : byte
    {
        None = 0,
        Fairy = 1
    }
}
