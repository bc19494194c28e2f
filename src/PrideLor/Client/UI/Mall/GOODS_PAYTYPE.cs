namespace PrideLor.Client.UI.Mall
{
    /// <summary>
    /// How a mall good is paid (MallGood.m_nPayType): 1 M coin only, 2 M coin with part paid by
    /// voucher (not discounted), 3 all gold coin, 4 all bound M coin.
    /// </summary>
    public enum GOODS_PAYTYPE : byte
    {
        GPT_DIAMOND = 1,
        GPT_COUPON = 2,
        GPT_ALL_GOLD = 3,
        GPT_ALL_MB_BIND = 4,
    }
}
