/*
 * Holds the recharge rule lists, filled from server messages and wiped by ClearChargeCache. Each
 * Serialize call builds a fresh list of ChargeRuleInfo copies and then sets its Init flag, so
 * screens can tell that the rules have arrived. A caller still holding a list from an earlier
 * getter call keeps the old contents. The first recharge rules also recompute the two reward flags
 * by scanning every VIP entry of every rule.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;

namespace PrideLor.Client.Logic.Charge
{
    /// <summary>
    /// Keeps the recharge reward rules, the first recharge rules and rewards, and whether this
    /// device may recharge, as the server sent them.
    /// </summary>
    public static class ChargeData
    {
        private static List<ChargeRuleInfo> s_listChargeRewardRule = new List<ChargeRuleInfo>();
        private static List<ChargeRuleInfo> s_listFirstChargeRewardRule = new List<ChargeRuleInfo>();
        private static List<RewardItemElem> s_listFirstChargeRewards = new List<RewardItemElem>();

        /// <summary>
        /// True until the server says the device may recharge.
        /// </summary>
        public static bool RechargeBlacklist = true;
        /// <summary>
        /// Set only by the matching Serialize call and reset by ClearChargeCache. An empty rule
        /// list still counts as received.
        /// </summary>
        public static bool InitRewardRuleFlag = false;
        public static bool InitFirstRewardRuleFlag = false;

        /// <summary>
        /// Whether the first recharge gives bound coin, and whether it gives gold.
        /// </summary>
        public static bool McoinRewardFlag = false;
        public static bool MoneyRewardFlag = false;

        public static List<ChargeRuleInfo> ChargeRewardRuleList
        {
            get { return s_listChargeRewardRule; }
        }

        public static List<ChargeRuleInfo> FirstChargeRewardRuleList
        {
            get { return s_listFirstChargeRewardRule; }
        }

        public static List<RewardItemElem> FirstChargeRewardsList
        {
            get { return s_listFirstChargeRewards; }
            // A null assignment is stored as an empty list, so this getter never returns null.
            set { s_listFirstChargeRewards = value != null ? value : new List<RewardItemElem>(); }
        }

        public static void SerializeChargeRewardRules(List<ChargeRuleMsg> listRules)
        {
            s_listChargeRewardRule = ToRuleInfos(listRules);
            InitRewardRuleFlag = true;
        }

        public static void SerializeFirstChargeRewardRules(List<ChargeRuleMsg> listRules)
        {
            s_listFirstChargeRewardRule = ToRuleInfos(listRules);
            // Both flags restart from false, so a rule set without bound coin or gold clears flags
            // left by an earlier message. Each flag becomes true if any VIP entry has a positive
            // ratio or quota for it. For example, one entry with m_nMoneyRatio 5 and no coin
            // values sets only MoneyRewardFlag.
            McoinRewardFlag = false;
            MoneyRewardFlag = false;
            for (int i = 0; i < s_listFirstChargeRewardRule.Count; i++)
            {
                List<ChargeRuleVipInfoMsg> listVip = s_listFirstChargeRewardRule[i].m_ListVipInfo;
                for (int j = 0; j < listVip.Count; j++)
                {
                    McoinRewardFlag |= listVip[j].m_nBMcoinRatio > 0 || listVip[j].m_nBMcoinQuota > 0;
                    MoneyRewardFlag |= listVip[j].m_nMoneyRatio > 0 || listVip[j].m_nMoneyQuota > 0;
                }
            }
            InitFirstRewardRuleFlag = true;
        }

        public static void ClearChargeCache()
        {
            s_listChargeRewardRule = new List<ChargeRuleInfo>();
            s_listFirstChargeRewardRule = new List<ChargeRuleInfo>();
            s_listFirstChargeRewards = new List<RewardItemElem>();
            // Returns to the blocked default until the server allows this device again.
            RechargeBlacklist = true;
            InitRewardRuleFlag = false;
            InitFirstRewardRuleFlag = false;
            McoinRewardFlag = false;
            MoneyRewardFlag = false;
        }

        private static List<ChargeRuleInfo> ToRuleInfos(List<ChargeRuleMsg> listRules)
        {
            List<ChargeRuleInfo> listInfos = new List<ChargeRuleInfo>();
            // A null message list gives an empty list, never null.
            if (listRules != null)
            {
                for (int i = 0; i < listRules.Count; i++)
                {
                    listInfos.Add(new ChargeRuleInfo(listRules[i]));
                }
            }
            return listInfos;
        }
    }
}
