namespace PrideLor.Client.Common
{
    /// <summary>
    /// The tabs of the mall and of the exchange shops.
    /// </summary>
    public enum MallUICategory : byte
    {
        All = 0,
        Hot,
        New,
        Rebate,
        Gold,
        Precious,
        Cloth,
        Hair,
        Coat,
        Pant,
        Shoes,
        Decs,
        Wing,
        Tattoo,
        Badge,
        WeddingRing,
        Prop,
        Other
    }
}
