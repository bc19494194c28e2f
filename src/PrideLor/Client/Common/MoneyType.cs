namespace PrideLor.Client.Common
{
    /// <summary>
    /// Currency of a price or exchange, as a byte on the wire.
    /// </summary>
    public enum MoneyType : byte
    {
        MONEY_NONE = 0,
        MONEY_TICKET = 1,
        MONEY_TICKET_BIND = 2,
        MONEY_GOLD = 3,
        MONEY_COUPON = 4,
    }
}
