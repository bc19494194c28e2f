/*
 * Defines the mall's tab categories, each a small class implementing IMallUICategoryInfo that
 * pairs a display name with the goods types the tab shows. The name is looked up by a key in
 * SystemTips, and the types either come from a literal one-element array or from a set defined in
 * GoodsCategory. The classes hold no fields, so every property is computed anew on each read.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
	class MallUICategoryInfoNew : IMallUICategoryInfo
	{
		#region 属性
		/// <summary>
		/// The constructor does nothing; all values come from the property getters.
		/// </summary>
		public MallUICategoryInfoNew()
		{
		}

		public string CategoryName
		{
			get
			{
				// The name is fetched on every read, so it follows whatever text SystemTips holds
				// for the key at that moment.
				return SystemTips.GetTipsContent("Goods_New");
			}
		}

		public GoodsType[] GoodsTypes
		{
			get
			{
				// A new one-element array is built on each read, so a caller may change it without
				// affecting other readers.
				return new GoodsType[] { GoodsType.NEW };
			}
		}
		#endregion 属性
	}

	class MallUICategoryInfoHot : IMallUICategoryInfo
	{
		#region 属性
		public MallUICategoryInfoHot()
		{
		}

		public string CategoryName
		{
			get
			{
				return SystemTips.GetTipsContent("Goods_Hot");
			}
		}

		public GoodsType[] GoodsTypes
		{
			get
			{
				// The hot tab maps to GoodsType.NONE, so it shows what the type index holds under
				// NONE; if nothing is filed there, GetGoodsListByTypeArray returns an empty list
				// for it.
				return new GoodsType[] { GoodsType.NONE };
			}
		}
		#endregion 属性
	}

    class MallUICategoryInfoRebate : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoRebate()
        {
        }

        public string CategoryName
        {
            get
            {
                // Label and type pair the same way as the new tab: the Goods_Rebate key and only
                // GoodsType.REBATE.
                return SystemTips.GetTipsContent("Goods_Rebate");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                return new GoodsType[] { GoodsType.REBATE };
            }
        }
        #endregion 属性
    }

	/// <summary>
	/// The Goods_Coupon label key and the RECOMMEND type differ; the tab's contents follow the
	/// type, its label follows the key.
	/// </summary>
	class MallUICategoryInfoGold : IMallUICategoryInfo
	{
		#region 属性
		public MallUICategoryInfoGold()
		{
		}

		public string CategoryName
		{
			get
			{
				return SystemTips.GetTipsContent("Goods_Coupon");
			}
		}

		public GoodsType[] GoodsTypes
		{
			get
			{
				return new GoodsType[] { GoodsType.RECOMMEND };
			}
		}
		#endregion 属性
	}

    //衣服
    class MallUICategoryInfoCloth : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoCloth()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Cloths");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                // Unlike the single-type tabs, this one takes its array from GoodsCategory.Cloths,
                // so it can span several goods types, and a good filed under more than one of them
                // can be listed more than once.
                return GoodsCategory.Cloths.GoodsTypes;
            }
        }
        #endregion 属性

    }

   //发型
    class MallUICategoryInfoHair : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoHair()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Hair");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                // Hair, coat, trousers, shoes, badge, other, wing, wedding ring and tattoo tabs
                // each map to exactly one goods type in this same way.
                return new GoodsType[] { GoodsType.HAIRSTYLE };
            }
        }
        #endregion 属性
    }

    //上装
    class MallUICategoryInfoCoat : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoCoat()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Coat");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
				// The coat tab reads its label from Goods_Coat but lists GoodsType.JACKET goods.
				return new GoodsType[] { GoodsType.JACKET };
            }
        }
        #endregion 属性
    }

    //下装
    class MallUICategoryInfoPant : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoPant()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Trouser");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                return new GoodsType[] { GoodsType.TROUSERS };
            }
        }
        #endregion 属性

    }

    //鞋子
    class MallUICategoryInfoShoes : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoShoes()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Shoes");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                return new GoodsType[] { GoodsType.SHOES };
            }
        }
        #endregion 属性
    }

    //饰品
    class MallUICategoryInfoDecs : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoDecs()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Decs");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                return GoodsCategory.Decs.GoodsTypes;
            }
        }
        #endregion 属性
    }

    //徽标
    class MallUICategoryInfoBadge : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoBadge()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Badge");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                return new GoodsType[] { GoodsType.BADGE };
            }
        }
        #endregion 属性
    }

//其他
    class MallUICategoryInfoOther : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoOther()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Other");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                // Goods not filed under any tab's type still show up in the name search of
                // MallGoodsData, which reads the whole catalogue.
                return new GoodsType[] { GoodsType.OTHER };
            }
        }
        #endregion 属性
    }
	//翅膀配饰
	class MallUICategoryInfoWing : IMallUICategoryInfo
	{
		#region 属性
		public MallUICategoryInfoWing()
		{
		}

		public string CategoryName
		{
			get
			{
                return SystemTips.GetTipsContent("Goods_Wing");
			}
		}

		public GoodsType[] GoodsTypes
		{
			get
			{
                return new GoodsType[] { GoodsType.HANDWING };
			}
		}
		#endregion 属性
	}
	//婚戒
	class MallUICategoryInfoWeddingRing : IMallUICategoryInfo
	{
		#region 属性
		public MallUICategoryInfoWeddingRing()
		{
		}

		public string CategoryName
		{
			get
			{
				// The wedding ring label comes from the Goods_BadgeRing key while the goods come
				// from GoodsType.WEDDINGRING.
				return SystemTips.GetTipsContent("Goods_BadgeRing");
			}
		}

		public GoodsType[] GoodsTypes
		{
			get
			{
				return new GoodsType[] { GoodsType.WEDDINGRING };
			}
		}
		#endregion 属性
	}
    class MallUICategoryInfoProp : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoProp()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Props");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                // Props and Precious take their type sets from GoodsCategory, so changing those
                // sets changes these tabs without touching this file.
                return GoodsCategory.Props.GoodsTypes;
            }
        }
        #endregion 属性
    }
    class MallUICategoryInfoPrecious : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoPrecious()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Precious");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                return GoodsCategory.Precious.GoodsTypes;
            }
        }
        #endregion 属性
    }
    class MallUICategoryInfoTattoo : IMallUICategoryInfo
    {
        #region 属性
        public MallUICategoryInfoTattoo()
        {
        }

        public string CategoryName
        {
            get
            {
                return SystemTips.GetTipsContent("Goods_Tattoo");
            }
        }

        public GoodsType[] GoodsTypes
        {
            get
            {
                return new GoodsType[] { GoodsType.TATTOO };
            }
        }
        #endregion 属性
    }
}
