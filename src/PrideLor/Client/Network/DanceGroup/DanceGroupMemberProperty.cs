namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// DanceGroupMember.m_nMemProperty: a real player or a robot member, which can never lead.
    /// </summary>
    public enum DanceGroupMemberProperty : byte
    {
        Normal = 0,
        Robot = 1
    }
}
