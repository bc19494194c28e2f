namespace PrideLor.Client.Logic.Amusement
{
    /// <summary>
    /// Scene event bytes as the room window reads them (same values as GAME_EVENT).
    /// </summary>
    public enum AmusementEventID : byte
    {
        None = 0,
        MerryGoRound = 1,
        ExtraExp = 2,
        PushSwing = 3,
        UnderseaBoat = 4,
        Changing = 5,
    }
}
