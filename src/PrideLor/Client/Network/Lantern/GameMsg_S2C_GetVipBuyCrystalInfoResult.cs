/*
 * Decodes VIP crystal purchase info: a 16-bit count of trade entries, each read by
 * LanternCrystalTradeInfo, then the VIP max and current counts as unsigned 32-bit values and a
 * money-type byte.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    //获取VIP购买水晶信息
    public class GameMsg_S2C_GetVipBuyCrystalInfoResult : GameMsgBase
    {
        public GameMsg_S2C_GetVipBuyCrystalInfoResult()
            : base(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult)
        { }

        public List<LanternCrystalTradeInfo> m_CrystalTradeList = new List<LanternCrystalTradeInfo>();
        public uint m_CrystalTradeVipMaxCount;
        public uint m_CrystalTradeVipCurCount;
        public byte m_MoneyType;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Returns false for a null buffer before anything is read.
            if (DataIn == null)
                return false;

            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                LanternCrystalTradeInfo	tradeInfo = new LanternCrystalTradeInfo();
                tradeInfo.DoDecode(DataIn);
                m_CrystalTradeList.Add(tradeInfo);
            }
            // These trailing fields sit after the variable-length list, so they decode correctly
            // only if each trade entry consumes exactly its own bytes.
            m_CrystalTradeVipMaxCount = DataIn.GetUInt();
            m_CrystalTradeVipCurCount = DataIn.GetUInt();
            m_MoneyType = DataIn.GetByte();

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetVipBuyCrystalInfoResult();
        }
    }
}
