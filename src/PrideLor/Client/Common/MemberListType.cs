namespace PrideLor.Client.Common
{
    /// <summary>
    /// The sort orders of the dance group member list.
    /// </summary>
    public enum MemberListType : byte
    {
        Normal = 0,
        Score = 1,
        OffLine = 2,
        Max
    }
}
