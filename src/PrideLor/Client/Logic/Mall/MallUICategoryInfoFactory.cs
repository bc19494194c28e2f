/*
 * Builds one info object per mall tab in the constructor and keeps them in a dictionary. Callers
 * get the same instance for a tab every time. Each info gives a label read from the system tips
 * and the goods type buckets the tab lists.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// Gives the tab info (label and goods type buckets) of each mall tab.
    /// </summary>
    public class MallUICategoryInfoFactory
    {
        private Dictionary<MallUICategory, IMallUICategoryInfo> m_Infos = new Dictionary<MallUICategory, IMallUICategoryInfo>();

        /// <summary>
        /// Registers 18 tabs. A tab enum value without an entry here yields null from the lookup
        /// below.
        /// </summary>
        public MallUICategoryInfoFactory()
        {
            m_Infos[MallUICategory.All] = new MallUICategoryInfoAll();
            m_Infos[MallUICategory.Hot] = new MallUICategoryInfoHot();
            m_Infos[MallUICategory.New] = new MallUICategoryInfoNew();
            m_Infos[MallUICategory.Rebate] = new MallUICategoryInfoRebate();
            m_Infos[MallUICategory.Gold] = new MallUICategoryInfoGold();
            m_Infos[MallUICategory.Precious] = new MallUICategoryInfoPrecious();
            m_Infos[MallUICategory.Cloth] = new MallUICategoryInfoCloth();
            m_Infos[MallUICategory.Hair] = new MallUICategoryInfoHair();
            m_Infos[MallUICategory.Coat] = new MallUICategoryInfoCoat();
            m_Infos[MallUICategory.Pant] = new MallUICategoryInfoPant();
            m_Infos[MallUICategory.Shoes] = new MallUICategoryInfoShoes();
            m_Infos[MallUICategory.Decs] = new MallUICategoryInfoDecs();
            m_Infos[MallUICategory.Wing] = new MallUICategoryInfoWing();
            m_Infos[MallUICategory.Tattoo] = new MallUICategoryInfoTattoo();
            m_Infos[MallUICategory.Badge] = new MallUICategoryInfoBadge();
            m_Infos[MallUICategory.WeddingRing] = new MallUICategoryInfoWeddingRing();
            m_Infos[MallUICategory.Prop] = new MallUICategoryInfoProp();
            m_Infos[MallUICategory.Other] = new MallUICategoryInfoOther();
        }

        /// <summary>
        /// The tab info, or null for a tab the factory does not know.
        /// </summary>
        public IMallUICategoryInfo GetMallUICategoryInfo(MallUICategory category)
        {
            IMallUICategoryInfo info;
            return m_Infos.TryGetValue(category, out info) ? info : null;
        }

        /// <summary>
        /// Every bucket that a good can be filed under by its item.
        /// </summary>
        class MallUICategoryInfoAll : IMallUICategoryInfo
        {
            /// <summary>
            /// The label is looked up again on every read, so it follows the current tips content.
            /// </summary>
            public string CategoryName
            {
                get { return SystemTips.GetTipsContent("Goods_All"); }
            }

            public GoodsType[] GoodsTypes
            {
                get
                {
                    // A new array is built on each read, so a caller may change it freely. It
                    // holds the item buckets only and leaves out HOT, NEW, REBATE and RECOMMEND,
                    // so a good shows under All through its item bucket alone.
                    return new GoodsType[] { GoodsType.HAIRSTYLE, GoodsType.JACKET, GoodsType.TROUSERS, GoodsType.SHOES,
                        GoodsType.HANDWING, GoodsType.TATTOO, GoodsType.BADGE, GoodsType.WEDDINGRING, GoodsType.VEHICLE,
                        GoodsType.PROPS, GoodsType.OTHER };
                }
            }
        }
    }
}
