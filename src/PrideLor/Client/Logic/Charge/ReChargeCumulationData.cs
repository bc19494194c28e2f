using System.Collections.Generic;
using PrideLor.Client.Network.Charge;

namespace PrideLor.Client.Logic.Charge
{
    /// <summary>
    /// Keeps the cumulative recharge rewards: the tiers, the player's reached level, the bound
    /// coin that level needs, and the players the server announced.
    /// </summary>
    public static class ReChargeCumulationData
    {
        private static List<ReChargeRewardParam> s_listRewardParams = new List<ReChargeRewardParam>();
        private static List<ReChargeUserParam> s_listUsers = new List<ReChargeUserParam>();
        private static uint s_nCurLevel = 0;

        public static List<ReChargeRewardParam> RewardParams
        {
            get { return s_listRewardParams; }
        }

        public static List<ReChargeUserParam> UserIDList
        {
            get { return s_listUsers; }
        }

        /// <summary>
        /// The index of the next tier to claim.
        /// </summary>
        public static uint CurLevel
        {
            get { return s_nCurLevel; }
        }

        /// <summary>
        /// The coin the current tier needs, or 0 past the last tier.
        /// </summary>
        public static uint RequireMCoin
        {
            get
            {
                if (s_nCurLevel < s_listRewardParams.Count)
                {
                    return s_listRewardParams[(int)s_nCurLevel].m_nNeedMCoin;
                }
                return 0;
            }
        }

        public static void SetReChargeInfo(GameMsg_S2C_GetLongActingRechargeInfo msg)
        {
            s_listRewardParams = new List<ReChargeRewardParam>(msg.m_ReChargeParams);
            s_nCurLevel = msg.m_nRewardLevel;
        }

        public static void SetReChargeUsers(GameMsg_S2C_GetLongActingRechargeBroadcast msg)
        {
            s_listUsers = new List<ReChargeUserParam>(msg.m_ReChargeUsers);
        }

        /// <summary>
        /// A tier was claimed: the next one becomes current.
        /// </summary>
        public static void AddLevel()
        {
            s_nCurLevel++;
        }

        public static void ClearReChargeCache()
        {
            s_listRewardParams = new List<ReChargeRewardParam>();
            s_listUsers = new List<ReChargeUserParam>();
            s_nCurLevel = 0;
        }
    }
}
