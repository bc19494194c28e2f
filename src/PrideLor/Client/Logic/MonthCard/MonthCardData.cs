using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.MonthCard
{
    /// <summary>
    /// Keeps the month card as the server last sent it: its state (0 none, 1 open, 2 expired), the
    /// dates, whether today's gift was taken, the daily gift, what opening or renewing gave, the
    /// rule text and prices, and the reason of the last failure.
    /// </summary>
    public static class MonthCardData
    {
        public static byte m_MonthCardState = 0;
        public static int m_StartTime = 0;
        public static int m_EndTime = 0;
        public static byte m_GetGift = 0;

        public static List<RewardItemElem> m_DailyReward = new List<RewardItemElem>();
        public static int m_DailyBindMBill = 0;
        public static int m_DailyMoney = 0;

        public static List<RewardItemElem> m_DredgeReward = new List<RewardItemElem>();
        public static int m_DredgeBindMBill = 0;
        public static int m_DredgeMoney = 0;

        public static string m_RuleText = string.Empty;
        public static int m_OpenUseMB = 0;
        public static int m_AfterOpenGain = 0;

        public static byte m_errorTypes = 0;
    }
}
