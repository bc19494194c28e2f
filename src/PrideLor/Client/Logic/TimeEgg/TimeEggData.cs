/*
 * Static client-side cache of time-egg state: active eggs, the egg title and content text, fixed
 * and extra rewards with their money amounts, a cost list, and gift and desire id lists with a
 * rebate. Server messages fill it through Serialize, LoadReward, SerializeCost and SerilaizeGift,
 * and each of these clears its target before copying in. Update counts down every egg's end time
 * by the elapsed time it is given and reports the new value through each egg's OnFinish callback.
 * The getters return the live internal lists, so anything a caller changes in them changes the
 * shared cache. Because everything is static, the data outlives any single screen until it is
 * overwritten, and DestroyData resets only the reward part.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.TimeEgg;
using PrideLor.Client.Network;
namespace PrideLor.Client.Logic.TimeEgg
{
    public class TimeEggData
    {
        private static List<TimeEggInfo>    m_TimeEggList = new List<TimeEggInfo>();

        private static string    m_strEggTitle = string.Empty;
        private static string    m_strEggContent = string.Empty;
        /// <summary>
        /// Stays false until LoadReward receives a non-null response. DestroyData sets it back to
        /// false.
        /// </summary>
        private static bool     m_bIsRewardLoaded = false;
			
		private static int	m_nMoney = 0;
		private static List<RewardItemElem>     m_RewardList = new List<RewardItemElem>();
		
		private static int  m_ExtraMoney = 0;
		private static List<RewardItemElem> m_ExtraRewardList = new List<RewardItemElem>();
        public static string EggTitle
        {
            get { return m_strEggTitle; }
        }

        public static string EggContent
        {
            get { return m_strEggContent; }
        }

        public static bool IsRewardLoaded
        {
            get{ return m_bIsRewardLoaded; }
        }
		
		private static List<RewardItemElem> m_ListCost = new List<RewardItemElem>();

        public static uint GiftRebate
        {
            get { return TimeEggData.m_GiftRebate; }
        }



        private static List<uint> m_GiftList = new List<uint>();
        private static List<uint> m_DesireList = new List<uint>();
        /// <summary>
        /// Starts at 100 and keeps that value until SerilaizeGift overwrites it with the server's
        /// value.
        /// </summary>
        private static uint m_GiftRebate = 100;
        public static int Money
        {
            get{ return m_nMoney;}
        }

        public static int ExtraMoney
        {
            get { return m_ExtraMoney; }
        }
        /// <summary>
        /// This is the internal list itself, not a copy. The next LoadReward clears and refills it
        /// in place, so a held reference sees the new contents.
        /// </summary>
        public static List<RewardItemElem> GetRewardList()
        {
            return m_RewardList;
        }
        public static List<RewardItemElem> GetExtraRewardList()
        {
            return m_ExtraRewardList;
        }
		
		public static List<RewardItemElem> GetCostList()
        {
            return m_ListCost;
        }
		public static List<uint> GetGiftList()
        {
            return m_GiftList;
        }
        public static List<uint> GetDesireList()
        {
            return m_DesireList;
        }
        /// <summary>
        /// 序列化礼物列表
        /// </summary>
        /// <param name="msg"></param>
        public static void SerilaizeGift( PrideLor.Client.Network.Amusement.AmusementActionParam_GetTimeEggGiftList msg)
        {
            // Both lists are cleared so that a repeated message replaces the old ids instead of
            // appending to them.
            m_GiftList.Clear();
            m_DesireList.Clear();
            for (int i = 0; i < msg.m_listGift.Count; i++)
            {
                m_GiftList.Add(msg.m_listGift[i]);
            }
            for (int i = 0; i < msg.m_listDesire.Count; i++)
            {
                m_DesireList.Add(msg.m_listDesire[i]);
            }
            m_GiftRebate = msg.m_Rebate;
        }
        /// <summary>
        /// A null response is ignored, which leaves the earlier rewards, money amounts and loaded
        /// flag unchanged. Otherwise both reward lists are replaced, both money amounts are
        /// overwritten, and the loaded flag is set.
        /// </summary>
        public static void LoadReward( GameMsg_S2C_QueryTimeEggReward res )
        {
            if (null != res)
            {
                m_RewardList.Clear();
                m_ExtraRewardList.Clear();
                m_nMoney = res.m_nMoney;
                m_ExtraMoney = res.m_nExtraMoney;
                for (int i = 0; i < res.mListReward.Count;i++ )
                {
                    m_RewardList.Add(res.mListReward[i]); 
                }
                for (int i = 0; i < res.mExtraListReward.Count; i++)
                {
                    m_ExtraRewardList.Add(res.mExtraListReward[i]);
                }
                m_bIsRewardLoaded = true;
            }
        }
        /// <summary>
        /// Replaces the cost list with elemList's items, keeping their order.
        /// </summary>
        public static void SerializeCost( List<RewardItemElem> elemList)
        {
            m_ListCost.Clear();
            for (int i = 0; i < elemList.Count;i++ )
            {
                m_ListCost.Add(elemList[i]);
            }
        }
        public static void Serialize(GameMsg_S2C_SyncRoleTimeEggInfo info)
        {
            // Clears each old egg's OnFinish before the list is dropped. This way the old egg
            // objects no longer hold references to their listeners.
            for (int i = 0; i < m_TimeEggList.Count;i++ )
            { 
                m_TimeEggList[i].OnFinish = null;
            }
            m_TimeEggList.Clear();

            for( int i = 0; i < info.m_TimeEggList.Count; ++i)
            {
                AddTimeEgg(info.m_TimeEggList[i]);
            }

            // 根据小精灵的时间进行排序
            m_TimeEggList.Sort(delegate (TimeEggInfo a, TimeEggInfo b) {
                return a.m_EndTime.CompareTo(b.m_EndTime);
            });

            m_strEggTitle = info.m_strEggTitle;
            m_strEggContent = info.m_strEggContent;
        }
		
		/// <summary>
		/// Only eggs whose m_EndTime is still positive are decremented and reported. The last tick
		/// can push the value below zero: 0.3 with elapsedTime 0.5 becomes -0.2, OnFinish receives
		/// -0.2, and later calls skip that egg. Finished eggs stay in the list.
		/// </summary>
		public static void Update( float elapsedTime )
        {
            if(m_TimeEggList.Count == 0)
            {
                return ;
            }

            for(int i = 0; i < m_TimeEggList.Count; ++i )
            {
                TimeEggInfo info = m_TimeEggList[i];
                if (info.m_EndTime > 0.0f)
                {
                    info.m_EndTime -= elapsedTime;
                    if(info != null && info.OnFinish != null)
                    {
                        info.OnFinish(info.m_EndTime);
                    }
                }
            }
			
			
        }

        /// <summary>
        /// Appends without a duplicate check and without keeping the sort order from Serialize.
        /// </summary>
        public static void AddTimeEgg(TimeEggInfo info)
        {
            m_TimeEggList.Add(info);
        }

        /// <summary>
        /// Linear search that returns the first egg whose m_AmusementSceneID matches, or null if
        /// none does.
        /// </summary>
        public static TimeEggInfo GetTimeEggByID( int amusementSceneId )
        {
            for(int i = 0; i < m_TimeEggList.Count; ++i)
            {
                if(m_TimeEggList[i].m_AmusementSceneID == amusementSceneId)
                {
                    return m_TimeEggList[i];
                }
            }
            return null;
        }

        public static List<TimeEggInfo> GetTimeEggList()
        {
            return m_TimeEggList;
        }

        public enum TimeEggLocation : byte
        {
            Room = 0,
            World = 1,
        }

        /// <summary>
        /// Resets only the reward lists and the loaded flag. The egg list, texts, costs, gift and
        /// desire lists, rebate and money amounts all keep their values.
        /// </summary>
        public static void DestroyData()
        {
            m_bIsRewardLoaded = false;
            m_RewardList.Clear();
            m_ExtraRewardList.Clear();
        }
    };
}
