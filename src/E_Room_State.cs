/// <summary>
/// A room's state as the player card sends it: waiting for the match to start, or in the match.
/// </summary>
public enum E_Room_State : byte
{
    waiting = 0,
    gaming = 1
}
