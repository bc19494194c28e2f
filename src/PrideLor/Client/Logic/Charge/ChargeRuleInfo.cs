using System.Collections.Generic;
using PrideLor.Client.Network.Charge;

namespace PrideLor.Client.Logic.Charge
{
    /// <summary>
    /// One recharge reward rule: the charge range (an upper bound of -1 has no top) and the
    /// rewards of each VIP range.
    /// </summary>
    public class ChargeRuleInfo
    {
        public int m_nChargeRangeLower = 0;
        public int m_nChargeRangeUpper = 0;
        public List<ChargeRuleVipInfoMsg> m_ListVipInfo = new List<ChargeRuleVipInfoMsg>();

        public ChargeRuleInfo(ChargeRuleMsg msg)
        {
            m_nChargeRangeLower = msg.m_nChargeRangeLower;
            m_nChargeRangeUpper = msg.m_nChargeRangeUpper;
            m_ListVipInfo = new List<ChargeRuleVipInfoMsg>(msg.m_ListVipInfo);
        }
    }
}
