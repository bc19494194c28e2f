/*
 * Decodes the buy-item-for-medal activity. base.doDecode reads the common header first, and this
 * class then reads its own fields in wire order. The order of the reads must match the sender's
 * layout exactly, because each Get call moves the buffer on.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 购买道具送勋章活动: after the common header, when the type matches, the open and close
    /// times, title, content, then the tiers.
    /// </summary>
    public class BuyItemGotMedalActivityData : CActivityCommonInfo
    {
        public uint m_nOpenTime = 0;
        public uint m_nCloseTime = 0;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public List<BuyItemGotMedalRewardData> m_listReward = new List<BuyItemGotMedalRewardData>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            // For any other type byte, none of the fields below are read, and they keep their
            // earlier values.
            if (CheckSelfActivityType())
            {
                m_nOpenTime = DataIn.GetUInt();
                m_nCloseTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                // The list is cleared before the count is read, so decoding again replaces the
                // tiers instead of appending to them.
                m_listReward.Clear();
                ushort nCount = DataIn.GetUShort();
                // A count of 0 leaves the list empty; each tier decodes its own bytes in turn.
                for (int i = 0; i < nCount; ++i)
                {
                    BuyItemGotMedalRewardData data = new BuyItemGotMedalRewardData();
                    data.doDecode(DataIn);
                    m_listReward.Add(data);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            // Compares the header's type byte with the enum value cast to byte, so only
            // BuyItemGotMedalActivity (17) passes.
            return m_ActivityType == (byte)ActivityType.BuyItemGotMedalActivity;
        }
    }
}
