using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// The local player's couple state: whether there is a partner, the pair id and the partner's
    /// info. Filled from the "Couple" block on entering the world and kept by the couple messages.
    /// </summary>
    public static class CoupleData
    {
        public static bool m_HasCouple = false;
        public static uint m_pairId = 0;
        public static CoupleInfo m_MyCoupleInfo = new CoupleInfo();

        /// <summary>
        /// Block layout: bool has couple; when set, uint pair id, the couple info, then the title byte.
        /// </summary>
        public static void SerializeCoupleData(NetReadBuffer DataIn)
        {
            ClearCoupleCache();
            if (DataIn == null || DataIn.Remaining <= 0)
            {
                return;
            }
            m_HasCouple = DataIn.GetBool();
            if (m_HasCouple)
            {
                m_pairId = DataIn.GetUInt();
                m_MyCoupleInfo.DoDecode(DataIn);
                if (DataIn.Remaining > 0)
                {
                    m_MyCoupleInfo.m_CoupleTitle = DataIn.GetByte();
                }
            }
        }

        public static void BeCouple(CoupleInfo info, uint pairId)
        {
            m_HasCouple = true;
            m_pairId = pairId;
            m_MyCoupleInfo = info != null ? info : new CoupleInfo();
        }

        public static void BeSeparate()
        {
            ClearCoupleCache();
        }

        public static void BeMarried(uint weddingDate)
        {
            m_MyCoupleInfo.m_HasMarried = true;
            m_MyCoupleInfo.m_WeddingDate = weddingDate;
        }

        public static void UpdateIntimacy(uint intimacy)
        {
            m_MyCoupleInfo.m_Intimacy = intimacy;
        }

        public static void UpdateCoupleTitle(byte title, uint intimacy)
        {
            m_MyCoupleInfo.m_CoupleTitle = title;
            m_MyCoupleInfo.m_Intimacy = intimacy;
        }

        public static void UpdateCoupleName(string name)
        {
            m_MyCoupleInfo.m_CoupleName = name;
        }

        /// <summary>
        /// The partner is of the other sex than the main player.
        /// </summary>
        public static Sex_Type GetCoupleSex()
        {
            Sex_Type self = CommonLogic.GetMainPlayerSexType();
            if (self == Sex_Type.Male)
            {
                return Sex_Type.Female;
            }
            if (self == Sex_Type.Female)
            {
                return Sex_Type.Male;
            }
            return Sex_Type.None;
        }

        /// <summary>
        /// The preset refusal reason number <paramref name="index"/> (from 1).
        /// </summary>
        public static string GetRefuseReason(int index)
        {
            return SystemTips.GetTipsContent("Couple_RefuseReason" + index);
        }

        public static void ClearCoupleCache()
        {
            m_HasCouple = false;
            m_pairId = 0;
            m_MyCoupleInfo = new CoupleInfo();
        }
    }
}
