namespace PrideLor.Client.Common
{
    /// <summary>
    /// The cat treasure draws: the free one, one draw, five draws.
    /// </summary>
    public enum DrawTimeType : byte
    {
        CallFree = 0,
        CallOnce = 1,
        CallFiveTimes = 2
    }
}
