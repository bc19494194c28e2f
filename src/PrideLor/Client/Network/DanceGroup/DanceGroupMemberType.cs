namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 入团仪式中玩家的身份，与 CeremonyPlayerBaseInfo.m_nPlayerType 对应
    /// </summary>
    public enum DanceGroupMemberType : byte
    {
        GuestType = 0,
        MasterType = 1,
        RookieType = 2,
    }
}
