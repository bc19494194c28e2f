namespace PrideLor.Client.Common
{
    /// <summary>
    /// Dance group positions as the ceremony room checks them; same values as PositionLev.
    /// </summary>
    public enum DanceGroupPositionType : byte
    {
        POSITION_COLEADER = PositionLev.ViceLeader,
        POSITION_LEADER = PositionLev.Leader,
    }
}
