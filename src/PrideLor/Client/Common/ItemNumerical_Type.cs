namespace PrideLor.Client.Common
{
    /// <summary>
    /// Values that rewards and prices carry besides items. Alternative spellings share a value.
    /// </summary>
    public enum ItemNumerical_Type : byte
    {
        None = 0,
        Money = 1,
        Mcoin = 1,
        MBCoin = 2,
        Mbcoin = 2,
        Pt = 3,
        PtBind = 4,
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
