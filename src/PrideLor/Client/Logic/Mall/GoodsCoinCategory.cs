namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The coin filter of the mall list.
    /// </summary>
    public enum GoodsCoinCategory : byte
    {
        None = 0,
        ALL,
        MB,
        GlodCoin
    }
}
