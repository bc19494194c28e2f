/*
 * Describes one buy button of a limited sale and exposes its single price under whichever currency
 * property matches the pay type code.
 */
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// 限量拍卖购买按钮信息
    /// </summary>
    public class MallSpecialBuyInfo : IPayInfo
    {
		public ushort m_Index; // 商城创建时填写的索引
        public uint m_ItemID; // 出售ID
        public uint m_Price; // 出售价
        public byte m_Paytype; // 货币类型 1：M币，3：金币，4：M币打折，5：M币代券
        public uint m_BuyCount; // 限至多购买，0表示不限

        /// <summary>
        /// Each getter returns m_Price only for its own code and 0 otherwise: code 3 with price 100
        /// gives PriceG 100 and 0 from the rest, and code 5 gives 0 everywhere.
        /// </summary>
        public uint PriceM
        {
            get
            {
                if (m_Paytype == 1)
                    return m_Price;
                return 0;
            }
        }
        public uint PriceG
        {
            get
            {
                if (m_Paytype == 3)
                    return m_Price;
                return 0;
            }
        }
        public uint PriceMbind
        {
            get
            {
                if (m_Paytype == 4)
                    return m_Price;
                return 0;
            }
        }
    }
}
