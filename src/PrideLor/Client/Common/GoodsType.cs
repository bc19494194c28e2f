/*
 * Mall shelf categories stored as one byte, numbered in declaration order from NONE 0 to OTHER 15.
 */
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Mall shelf categories.
    /// </summary>
    public enum GoodsType : byte
    {
        NONE = 0,
        /// <summary>
        /// Values are implicit, so inserting a member shifts every later number.
        /// </summary>
        HOT,
        NEW,
        RECOMMEND,
        REBATE,
        HAIRSTYLE,
        JACKET,
        TROUSERS,
        SHOES,
        HANDWING,
        TATTOO,
        BADGE,
        WEDDINGRING,
        VEHICLE,
        PROPS,
        OTHER
    }
}
