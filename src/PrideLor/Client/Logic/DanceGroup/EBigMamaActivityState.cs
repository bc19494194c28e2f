namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// The big mama activity state, as the server's BigMamaState byte.
    /// </summary>
    public enum EBigMamaActivityState : byte
    {
        NOT_OPEN = 0,
        IN_PROGRESS = 1,
        SUCCEED = 2
    }
}
