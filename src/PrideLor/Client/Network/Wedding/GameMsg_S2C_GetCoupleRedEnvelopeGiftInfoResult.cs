/*
 * Server-to-client list of red envelope gift tiers: a uint envelope count, then a ushort tier
 * count and that many WeddingGiftInfo entries, each holding a minimum envelope count and an item
 * type. After reading, doDecode sets each tier's maximum from the next tier's minimum.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult : GameMsgBase
    {
        public List<WeddingGiftInfo> m_WeddingGiftList = new List<WeddingGiftInfo>();
        public uint m_nRedEnvelopeCount;
        public GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult() : base(GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRedEnvelopeCount = DataIn.GetUInt();
            // Cleared first so that decoding into a reused instance does not append to old tiers.
            m_WeddingGiftList.Clear();
            ushort tierCount = DataIn.GetUShort();
            for (int i = 0; i < tierCount; i++)
            {
                WeddingGiftInfo weddingGiftInfo = new WeddingGiftInfo();
                weddingGiftInfo.DoDecode(DataIn);
                m_WeddingGiftList.Add(weddingGiftInfo);
            }
            for (int i = 0; i < tierCount; i++)
            {
                // The last tier is skipped and keeps maxEnvelopeCount 0; e.g. minimums 1, 10 and
                // 30 give maximums 9, 29 and 0.
                if (i < tierCount - 1)
                {
                    WeddingGiftInfo teddingGiftInfo = m_WeddingGiftList[i];
                    teddingGiftInfo.maxEnvelopeCount = m_WeddingGiftList[i + 1].minEnvelopeCount - 1;
                }
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult();
        }
    }
    public class WeddingGiftInfo
    {
        public uint minEnvelopeCount; //需要的最小红包数
        public uint maxEnvelopeCount; //需要的最大红包数
        public uint itemType; //获得的物品类型
        public WeddingGiftInfo()
        {
            minEnvelopeCount = maxEnvelopeCount = itemType = 0;
        }
        public void DoDecode(NetReadBuffer DataIn)
        {
            // The wire carries only the minimum and the item type; maxEnvelopeCount is set by the
            // owning message after all tiers are read.
            minEnvelopeCount = DataIn.GetUInt();
            itemType = DataIn.GetUInt();
        }
    }
}
