namespace PrideLor.Client.Common
{
    /// <summary>
    /// The cat treasure pools, by the coin they are drawn with: the draw result's type 1 is the
    /// gold pool, 2 the bound-coin pool (CatTreasure_Control.ShowRockResult, CatTreasure_EndRewardItem).
    /// </summary>
    public enum CatTreasureType : byte
    {
        MoneyTreasure = 1,
        BindMBTreasure = 2
    }
}
