namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Where the request for the own dance group came from; the reply carries it back so only the
    /// asking screen reacts.
    /// </summary>
    public enum EnumDanceGroupIconClickPlace : ushort
    {
        None = 0,
        PersonalBoard = 1,
        WorldScene = 2,
        Amusement = 3,
    }
}
