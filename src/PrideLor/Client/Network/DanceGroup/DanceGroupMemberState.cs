namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// DanceGroupMember.m_nState; the member lists treat 1 as online.
    /// </summary>
    public enum DanceGroupMemberState : byte
    {
        OffLine = 0,
        OnLine = 1
    }
}
