using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatTreasure;

namespace PrideLor.Client.Logic.CatTreasure
{
    /// <summary>
    /// The cat treasure draw: the pool shown, its draw count, costs and free draw, the lucky players,
    /// the last draw's rewards and the bound-coin pool's opening. Kept from the cat treasure
    /// messages (see CatTreasureLogic). m_NeedShowGuide is set by the screens only.
    /// </summary>
    public static class CatTreasureData
    {
        public static CatTreasureType TreasureType = CatTreasureType.MoneyTreasure;
        public static bool MoneyIsFree = false;
        public static bool BindMBIsFree = false;
        public static ushort NowRockTimes = 0;
        public static ushort MaxRockTimes = 0;
        public static string m_Rules = string.Empty;
        public static List<LuckyPlayerInfo> LackyList = null;
        private static Dictionary<uint, ExpendMBConfig> m_ExpendMBDic = null;

        public static List<TraesureEndInfo> EndRewardList = null;
        public static RewardItem SpecialRewardlist = null;

        public static bool IsOpenBindMB = false;
        public static StartType NowStartType = StartType.None;
        /// <summary>Opening hours of an activity start, seconds from 1970.</summary>
        public static int m_StartTime = 0;
        public static int m_EndTime = 0;
        private static float m_TriggerEndAt = 0f;
        private static float m_ActivityEndAt = 0f;

        public static bool m_NeedShowGuide = false;

        /// <summary>
        /// The free draw of the pool shown.
        /// </summary>
        public static bool IsFree
        {
            get { return TreasureType == CatTreasureType.BindMBTreasure ? BindMBIsFree : MoneyIsFree; }
        }

        /// <summary>
        /// Whole seconds left of a triggered opening of the bound-coin pool; 0 when over.
        /// </summary>
        public static float m_LastCD
        {
            get { return Mathf.Max(0f, Mathf.Floor(m_TriggerEndAt - Time.realtimeSinceStartup)); }
        }

        /// <summary>
        /// Whole seconds left of an activity opening of the bound-coin pool; 0 when over.
        /// </summary>
        public static int m_BindLastTime
        {
            get { return Mathf.Max(0, (int)(m_ActivityEndAt - Time.realtimeSinceStartup)); }
        }

        public static void SetTreasureInfo(GameMsg_S2C_GetCatTreasureInfoSuc msg)
        {
            m_Rules = msg.m_Rules;
            NowRockTimes = msg.m_RockTimes;
            MaxRockTimes = msg.m_MaxRockTimes;
            if (TreasureType == CatTreasureType.BindMBTreasure)
            {
                BindMBIsFree = msg.m_IsFree;
            }
            else
            {
                MoneyIsFree = msg.m_IsFree;
            }
            LackyList = msg.m_LackyList;
            m_ExpendMBDic = msg.m_ExpendMBDic;
        }

        /// <summary>
        /// A successful draw: the new count and what it gave. The special reward is kept only when
        /// it holds something.
        /// </summary>
        public static void SetDrawResult(GameMsg_S2C_RequestTreasureTimesSuc msg)
        {
            NowRockTimes = msg.m_RockTimes;
            EndRewardList = msg.m_EndRewardList;
            RewardItem special = msg.m_SpecialReward;
            if (special != null && (special.m_ListRewardItems.Count > 0 || special.m_nMoney > 0 || special.m_nBindMoney > 0))
            {
                SpecialRewardlist = special;
            }
            else
            {
                SpecialRewardlist = null;
            }
        }

        /// <summary>
        /// Start type 1 opens the pool for m_nLastTime seconds; 2 opens it for the activity from
        /// m_nStartTime to m_nEndTime (server time m_nNowTime).
        /// </summary>
        public static void SetBindMBStart(GameMsg_S2C_BindMBTreasureStart msg)
        {
            IsOpenBindMB = true;
            NowStartType = (StartType)msg.m_StartType;
            m_StartTime = msg.m_nStartTime;
            m_EndTime = msg.m_nEndTime;
            if (NowStartType == StartType.TriggerStart)
            {
                m_TriggerEndAt = Time.realtimeSinceStartup + msg.m_nLastTime;
            }
            else if (NowStartType == StartType.ActivityStart)
            {
                m_ActivityEndAt = Time.realtimeSinceStartup + (msg.m_nEndTime - msg.m_nNowTime);
            }
        }

        /// <summary>
        /// The cost of draw number <paramref name="times"/> of the bound-coin pool: the configuration
        /// whose range holds it; 0 when none does.
        /// </summary>
        public static uint FindByTimes(ushort times)
        {
            if (m_ExpendMBDic != null)
            {
                foreach (ExpendMBConfig config in m_ExpendMBDic.Values)
                {
                    if (config != null && times >= config.m_MinTimes && times <= config.m_MaxTimes)
                    {
                        return config.m_UseMB;
                    }
                }
            }
            return 0;
        }

        public static void ClearEndRewardInfo()
        {
            EndRewardList = null;
            SpecialRewardlist = null;
        }

        /// <summary>
        /// The pool's information, asked again on the next opening; the opening of the bound-coin
        /// pool and the guide flag stay.
        /// </summary>
        public static void ClearTreasureData()
        {
            TreasureType = CatTreasureType.MoneyTreasure;
            NowRockTimes = 0;
            MaxRockTimes = 0;
            m_Rules = string.Empty;
            LackyList = null;
            m_ExpendMBDic = null;
            ClearEndRewardInfo();
        }
    }
}
