/// <summary>
/// Scene event ids set on SceneEventItem and switched on by AmusementScene; the same values as
/// the GAME_EVENT bytes of GameMsg_S2C_AmusementEventNotic.
/// </summary>
public enum AmusementEvent : byte
{
    EventID_None = 0,
    EventID_MerryGoRound = 1,
    EventID_ExtraExp = 2,
    EventID_PushSwing = 3,
    EventID_UnderseaBoat = 4,
    EventID_Changing = 5,
}
