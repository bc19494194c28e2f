namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Scene event bytes of GameMsg_S2C_AmusementEventNotic; the scene's AmusementEvent ids have
    /// the same values.
    /// </summary>
    public enum GAME_EVENT : byte
    {
        NONE = 0,
        EXCAIBUR = 1,
        DANCE_EVENT = 2,
        SWING = 3,
        UNDERSEA_BOAT = 4,
        CHANGING = 5,
    }
}
