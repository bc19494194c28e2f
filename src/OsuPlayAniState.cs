/// <summary>
/// The step of the time egg device clip: waiting together, creating the egg, opening it.
/// </summary>
public enum OsuPlayAniState : byte
{
    Ready = 0,
    Exe = 1,
    Open = 2,
}
