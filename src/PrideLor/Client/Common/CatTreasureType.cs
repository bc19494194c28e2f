namespace PrideLor.Client.Common
{
    /// <summary>
    /// The cat treasure pools, by the coin they are drawn with.
    /// </summary>
    public enum CatTreasureType : byte
    {
        BindMBTreasure = 1,
        MoneyTreasure = 2
    }
}
