namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 入团仪式中玩家是否属于本舞团，与 CeremonyPlayerBaseInfo.m_nDanceGroupProperty 对应
    /// </summary>
    public enum CeremonyPlayerDanceGroup : byte
    {
        NotInDanceGroup = 0,
        InDanceGroup = 1,
    }
}
