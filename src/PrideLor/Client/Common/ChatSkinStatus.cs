namespace PrideLor.Client.Common
{
    /// <summary>
    /// The state of a chat skin (a byte on the wire): owned, locked or in use.
    /// </summary>
    public enum ChatSkinStatus : byte
    {
        None = 0,
        Locked = 1,
        Using = 2
    }
}
