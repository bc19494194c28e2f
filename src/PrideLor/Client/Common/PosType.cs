namespace PrideLor.Client.Common
{
    /// <summary>
    /// Dance group positions that carry authority; same values as PositionLev.
    /// </summary>
    public enum PosType : byte
    {
        Operator = PositionLev.Operater,
        ViceLeader = PositionLev.ViceLeader,
        Leader = PositionLev.Leader,
    }
}
