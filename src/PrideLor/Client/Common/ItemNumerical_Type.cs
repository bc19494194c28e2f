namespace PrideLor.Client.Common
{
    /// <summary>
    /// Values that rewards and prices carry besides items. Alternative spellings share a value; the
    /// currencies are numbered as the messages number them (Money_Type): 1 M coin, 2 gold, 3 bound M coin.
    /// </summary>
    public enum ItemNumerical_Type : byte
    {
        None = 0,
        Money = 2,
        Mcoin = 1,
        MBCoin = 3,
        Mbcoin = 3,
        Pt = 1,
        PtBind = 3,
        EXP = 5,
        Exp = 5,
        Contribution = 6,
        CONTRIBUTE = 6,
        DanceContribute = 6,
        Honor = 7,
        VipValue = 8,
        Intimacy = 9,
    }
}
