namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Pay type byte of a special-mall price: 1 M coin, 3 gold coupon, 4 bound M coin.
    /// </summary>
    public enum ItemPriceType : byte
    {
        Money = 1,
        Vip = 3,
        MoneyBind = 4,
    }
}
