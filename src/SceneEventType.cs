/// <summary>
/// Scene event ids the ride scripts look their SceneEventItem up by; the same values as
/// AmusementEvent.
/// </summary>
public enum SceneEventType : byte
{
    None = AmusementEvent.EventID_None,
    MerryGoRound = AmusementEvent.EventID_MerryGoRound,
    ExtraExp = AmusementEvent.EventID_ExtraExp,
    PushSwing = AmusementEvent.EventID_PushSwing,
    UnderseaBoat = AmusementEvent.EventID_UnderseaBoat,
}
