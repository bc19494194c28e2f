using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// An amount in the three in-game currencies: M coins, gold coins, bound M coins.
    /// </summary>
    public class PayInfo : IPayInfo
    {
        private uint m_PriceM = 0;
        private uint m_PriceG = 0;
        private uint m_PriceMbind = 0;

        public PayInfo(uint m, uint g, uint mbind)
        {
            m_PriceM = m;
            m_PriceG = g;
            m_PriceMbind = mbind;
        }

        public uint PriceM { get { return m_PriceM; } }
        public uint PriceG { get { return m_PriceG; } }
        public uint PriceMbind { get { return m_PriceMbind; } }
    }
}
