/// <summary>
/// The state a lantern stage room reports with a failed enter or change; Climax means the match
/// there is already at its climax.
/// </summary>
public enum LanternStageState : byte
{
    None = 0,
    Climax,
}
