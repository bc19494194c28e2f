/*
 * Byte-sized handbook cloth filters; Begin is 0, so Hair is 1 and All ends at 11.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Handbook
{
    public enum HandbookClothTypeFilter : byte
    {
        Begin,
        Hair,
        Coat,
        Pant,
        Shoes,
        Hand,
        Wing,
        Badge,
        Other,
        WeddingRing,
        Tattoo,
        All
    }
}
