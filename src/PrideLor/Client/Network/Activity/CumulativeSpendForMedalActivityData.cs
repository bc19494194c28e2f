/*
 * Decodes the cumulative-spend-for-medal activity. The common header comes first through
 * base.doDecode, then this class reads its own fields. Each Get call advances the shared buffer,
 * so the read order must stay in step with the sender. This includes the spend kind byte and the
 * amount int that come before the tier count.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 累计消费送勋章活动: after the common header, when the type matches, the open and close
    /// times, title, content, spend kind (1 coin, 2 bound coin), amount spent, then the tiers.
    /// </summary>
    public class CumulativeSpendForMedalActivityData : CActivityCommonInfo
    {
        public uint m_nOpenTime = 0;
        public uint m_nCloseTime = 0;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public byte m_nCumulativeType = 0;
        public int m_nCumulativeAmount = 0;
        public List<CumulativeSpendForMedalRewardData> m_listReward = new List<CumulativeSpendForMedalRewardData>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);

            // When the header names another activity type, nothing more is read here and the
            // fields keep their earlier values.
            if (CheckSelfActivityType())
            {
                m_nOpenTime = DataIn.GetUInt();
                m_nCloseTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_nCumulativeType = DataIn.GetByte();
                // The amount is read as a signed int, unlike the uint open and close times.
                m_nCumulativeAmount = DataIn.GetInt();
                // The list is cleared first, so a repeated decode leaves only the newly read
                // tiers.
                m_listReward.Clear();
                ushort nCount = DataIn.GetUShort();
                // The count is a ushort, so there are at most 65535 tiers; a count of 0 leaves the
                // list empty.
                for (int i = 0; i < nCount; ++i)
                {
                    CumulativeSpendForMedalRewardData data = new CumulativeSpendForMedalRewardData();
                    data.doDecode(DataIn);
                    m_listReward.Add(data);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            // Only a type byte equal to CumulativeSpendForMedalActivity (16) makes doDecode read
            // the activity's own fields.
            return m_ActivityType == (byte)ActivityType.CumulativeSpendForMedalActivity;
        }
    }
}
