namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 舞团成员身份；CREW_JOINER 为新入团成员，与 CeremonyPlayerDanceGroup.InDanceGroup 同值
    /// </summary>
    public enum EClanTitleType : byte
    {
        CREW_NONE = 0,
        CREW_JOINER = 1,
    }
}
