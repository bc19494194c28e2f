namespace PrideLor.Client.Logic.Friend
{
    /// <summary>
    /// The second-level search conditions of the find-friend screen; the value indexes
    /// FriendData.m_searchCurrentItems.
    /// </summary>
    public enum FindFriendNameType : byte
    {
        Level,
        Sex,
        Age,
        Constellation,
        Max
    }
}
