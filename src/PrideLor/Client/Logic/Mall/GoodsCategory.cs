/*
 * Defines four fixed tab groupings of goods type buckets and two static rules that file goods into
 * buckets. GetTypesByItemInfo picks exactly one bucket from the item's kind, or none when there is
 * no item. GetGoodsTypeList starts from that bucket and adds the flag-driven buckets, so one good
 * can sit in several buckets at once. For example, a discounted new jacket with m_nDiscount 80 and
 * m_nIsNew 1 gives JACKET, NEW and REBATE.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// A group of goods type buckets shown under one tab, and the rule that files a good or an
    /// item into its buckets.
    /// </summary>
    public class GoodsCategory
    {
        /// <summary>
        /// These four instances are built once and shared. Their bucket arrays are fixed when the
        /// class is first used.
        /// </summary>
        public static readonly GoodsCategory Cloths = new GoodsCategory(GoodsType.HAIRSTYLE, GoodsType.JACKET, GoodsType.TROUSERS, GoodsType.SHOES);
        public static readonly GoodsCategory Decs = new GoodsCategory(GoodsType.HANDWING, GoodsType.TATTOO, GoodsType.OTHER);
        public static readonly GoodsCategory Props = new GoodsCategory(GoodsType.PROPS, GoodsType.VEHICLE);
        public static readonly GoodsCategory Precious = new GoodsCategory(GoodsType.RECOMMEND);

        private GoodsType[] m_GoodsTypes;

        public GoodsCategory(params GoodsType[] types)
        {
            m_GoodsTypes = types;
        }

        /// <summary>
        /// Hands out the stored array itself, not a copy.
        /// </summary>
        public GoodsType[] GoodsTypes
        {
            get { return m_GoodsTypes; }
        }

        /// <summary>
        /// The buckets of a mall good: those of its item, plus hot, new, rebate (discounted) and
        /// recommend (precious or coupon goods) by its flags.
        /// </summary>
        public static List<GoodsType> GetGoodsTypeList(MallGood goods)
        {
            // A null good gives an empty list, because the item lookup returns an empty list and
            // the flag checks are skipped.
            List<GoodsType> list = GetTypesByItemInfo(goods != null ? goods.m_ItemInfo : null);
            if (goods != null)
            {
                if (goods.m_nHot != 0)
                {
                    list.Add(GoodsType.HOT);
                }
                if (goods.m_nIsNew != 0)
                {
                    list.Add(GoodsType.NEW);
                }
                // Any discount value below 100 counts as rebate.
                if (goods.m_nDiscount < 100)
                {
                    list.Add(GoodsType.REBATE);
                }
                // Either flag is enough, and RECOMMEND is added only once even when both are set.
                if (goods.m_nIsPrecious != 0 || goods.m_bUseCoupon)
                {
                    list.Add(GoodsType.RECOMMEND);
                }
            }
            return list;
        }

        /// <summary>
        /// The bucket of an item by its kind and cloth slot.
        /// </summary>
        public static List<GoodsType> GetTypesByItemInfo(CItemInfo itemInfo)
        {
            List<GoodsType> list = new List<GoodsType>();
            if (itemInfo == null)
            {
                return list;
            }
            // The checks run in this order: cloth, badge, wedding ring, vehicle, then props. An
            // item is filed under the first kind that matches.
            if (itemInfo.IsCloth())
            {
                switch ((ItemCloth_Type)itemInfo.GetClothPos())
                {
                    case ItemCloth_Type.ItemCloth_Type_Hair:
                        list.Add(GoodsType.HAIRSTYLE);
                        break;
                    case ItemCloth_Type.ItemCloth_Type_Body:
                    case ItemCloth_Type.ItemCloth_Type_Suit:
                        list.Add(GoodsType.JACKET);
                        break;
                    case ItemCloth_Type.ItemCloth_Type_Leg:
                    case ItemCloth_Type.ItemCloth_Type_Hip:
                        list.Add(GoodsType.TROUSERS);
                        break;
                    case ItemCloth_Type.ItemCloth_Type_Feet:
                    case ItemCloth_Type.ItemCloth_Type_Socks:
                        list.Add(GoodsType.SHOES);
                        break;
                    case ItemCloth_Type.ItemCloth_Type_Wing:
                        list.Add(GoodsType.HANDWING);
                        break;
                    case ItemCloth_Type.ItemCloth_Type_TattooArm:
                    case ItemCloth_Type.ItemCloth_Type_TattooBody:
                    case ItemCloth_Type.ItemCloth_Type_TattooLeg:
                        list.Add(GoodsType.TATTOO);
                        break;
                    // A cloth slot not listed above, such as one of the hair or face accessory
                    // slots if there are any, falls into OTHER, which Decs shows.
                    default:
                        list.Add(GoodsType.OTHER);
                        break;
                }
            }
            else if (itemInfo.IsBadge())
            {
                list.Add(GoodsType.BADGE);
            }
            else if (itemInfo.IsWeddingRing())
            {
                list.Add(GoodsType.WEDDINGRING);
            }
            else if (itemInfo.IsVehicle())
            {
                list.Add(GoodsType.VEHICLE);
            }
            else
            {
                // Any item that is not a cloth, badge, wedding ring or vehicle is filed as a prop.
                list.Add(GoodsType.PROPS);
            }
            return list;
        }
    }
}
