namespace Stage.Enum
{
    /// <summary>
    /// The kind of scene a PlayMaker network machine runs in; sent as a byte with each sync.
    /// </summary>
    public enum SenceLocationType : byte
    {
        eSenceLocationType_None = 0,
        eSenceLocationType_AmuseRoom = 1,
    }
}
