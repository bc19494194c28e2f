/*
 * Carries what the cart window needs when it opens: its CartType, an optional goods dictionary and
 * the mall window controller. CartControl casts the window's ExData to this type in OnShowWnd.
 */
using PrideLor.Client.Network.Mall;
using System.Collections.Generic;
namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// 购物车参数类
    /// </summary>
    public class MallCartParam
    {
        /// <summary>
        /// 购物车物品列表（唯一id（和数据层中的唯一ID并非相同数据），包含指定数量和指定数量价格）
        /// </summary>
        private Dictionary<uint, MallGood> cartGoods;

        /// <summary>
        /// 购物车类型
        /// </summary>
        private CartControl.CartType cartType;

        /// <summary>
        /// 商城界面控制器
        /// </summary>
        private UIMallControl mallCtl;

        /// <summary>
        /// 购物车物品列表
        /// </summary>
        public Dictionary<uint, MallGood> CartGoods
        {
            // InitGoodsByParam reads this only when CartType is SaveCurrent; other types load
            // MallCartData.Data instead, so CallMallCart leaves it null.
            get
            {
                return cartGoods;
            }
            set
            {
                cartGoods = value;
            }
        }

        /// <summary>
        /// 购物车类型
        /// </summary>
        public CartControl.CartType CartType
        {
            get
            {
                return cartType;
            }
            set
            {
                cartType = value;
            }
        }

        /// <summary>
        /// 商城控制器
        /// </summary>
        public UIMallControl UIMallCtl
        {
            // ShowNewGuideArrow and HideNewGuideArrow need this non-null and in guide mode; when
            // it is null, both skip the guide arrow.
            get
            {
                return mallCtl;
            }
            set
            {
                mallCtl = value;
            }
        }
    }
}
