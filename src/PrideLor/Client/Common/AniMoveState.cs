namespace PrideLor.Client.Common
{
    /// <summary>
    /// The move clips of a player; the names are the clip keys on the body.
    /// </summary>
    public enum AniMoveState
    {
        Stand = 0,
        Move = 1,
    }
}
