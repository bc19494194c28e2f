namespace PrideLor.Client.Common
{
    /// <summary>
    /// The dance group activities (a byte on the wire).
    /// </summary>
    public enum DanceGroupActivityType : byte
    {
        None = 0,
        Fire = 1,
        BigMama = 2,
        Fairy = 3,
        CatWalk = 4
    }
}
