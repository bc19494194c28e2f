namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// Hair is pinned to 0, so Coat through Seal follow as 1 to 5.
    /// </summary>
    public enum ClothEffectFilter : byte
    {
        Hair = 0,
        Coat,
        Pant,
        Shoes,
        Suit,
        Seal,

        // Names by garment for the same filters: short top, skirt, socks and dress.
        Duanshang = Coat,
        Skirt = Pant,
        Socks = Shoes,
        Dress = Suit,
    }
}
