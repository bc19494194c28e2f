/*
 * Lantern shop item built on MallExchangeInfoBase. After the base decode it reads three uint
 * amounts into inherited fields, then a byte lock zone.
 */
using PrideLor.Client.Network;
namespace PrideLor.Client.Network.Lantern
{
    using PrideLor.Client.Network.Mall;
    public class LanternShopItemInfo : MallExchangeInfoBase
    {
        public byte m_LockZone;

        public LanternShopItemInfo() { }
        public override void DoDecode(NetReadBuffer DataIn)
        {
            // The base fields come first in the stream, so this call must run before the reads
            // below.
            base.DoDecode(DataIn);
            m_nMBCount = DataIn.GetUInt();
            m_nBindMBCount = DataIn.GetUInt();
            m_nGoldCoin = DataIn.GetUInt();
            m_LockZone = DataIn.GetByte();
        }
    }
}
