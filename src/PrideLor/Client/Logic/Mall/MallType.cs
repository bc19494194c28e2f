namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The shop an exchange detail belongs to; it picks the exchange request to send.
    /// </summary>
    public enum MallType : byte
    {
        DanceGroupMall,
        LanternMall,
        StarShow,
    }
}
