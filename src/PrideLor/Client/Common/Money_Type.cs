namespace PrideLor.Client.Common
{
    /// <summary>
    /// The in-game currencies as the messages and tables number them: 1 M coins, 2 gold coins,
    /// 3 bound M coins.
    /// </summary>
    public enum Money_Type : byte
    {
        None = 0,
        MB = 1,
        GoldCoin = 2,
        MBbind = 3
    }
}
