namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// Byte-backed reason the server gives when a pose in a group amusement room is refused. The
    /// client reads the byte but names no reason.
    /// </summary>
    public enum GroupAmusePosedFail : byte
    {
    }
}
