namespace PrideLor.Client.Logic.MagicArray
{
    /// <summary>
    /// What a magic array call costs: M coins, bound M coins or gold.
    /// </summary>
    public enum MagicArrayMoneyType : byte
    {
        MAMT_None = 0,
        MAMT_MCoin = 1,
        MAMT_MBindCoin = 2,
        MAMT_Money = 3,
    }
}
