/// <summary>
/// Ids of the lantern stage targets (LanternZoneStageCompleteInfo.m_TargetIdList) the client tests
/// for; a stage with the couple target is played with the partner.
/// </summary>
public enum LanternTargetType : ushort
{
    None = 0,
    LanternTargetType_Couple,
}
