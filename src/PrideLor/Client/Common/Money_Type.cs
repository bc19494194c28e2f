namespace PrideLor.Client.Common
{
    /// <summary>
    /// The in-game currencies: M coins, bound M coins and gold coins.
    /// </summary>
    public enum Money_Type : byte
    {
        None = 0,
        MB = 1,
        MBbind = 2,
        GoldCoin = 3
    }
}
