namespace PrideLor.Client.Common
{
    /// <summary>
    /// Chat channels. Count closes the list of real channels; the chat screen sends 1 to 7.
    /// </summary>
    public enum ChatChannel : byte
    {
        None = 0,
        Current = 1,
        Normal = 2,
        World = 3,
        Global = 4,
        Private = 5,
        Team = 6,
        DanceGroup = 7,
        Guild = 8,
        Group = 9,
        Studio = 10,
        System = 11,
        Admin = 12,
        Count = 13,
        Default = 14,
        ChatChannelSystem = 15,
        SCR_CHAT_SYSTEM = 16,
        SCR_CHAT_DANCE_GROUP = 17
    }
}
