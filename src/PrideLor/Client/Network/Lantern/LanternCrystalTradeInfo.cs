/*
 * One crystal trade option, decoded in fixed order: byte index, icon name string, short crystal
 * count, then the normal price and the VIP price as uints.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternCrystalTradeInfo
    {
        public byte m_TradeIndex;
        public string m_IconName = string.Empty;
        public short m_CrystalCount;
        public uint m_Price;
        public uint m_VipPrice;

        public LanternCrystalTradeInfo() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_TradeIndex = DataIn.GetByte();
            m_IconName = DataIn.GetPerfixString();
            m_CrystalCount = DataIn.GetShort();
            m_Price = DataIn.GetUInt();
            m_VipPrice = DataIn.GetUInt();
        }
    }
}
