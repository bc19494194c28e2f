/*
 * Keeps the daily activeness state in static fields shared by every caller: items keyed by
 * condition and rewards keyed by index, each in a SortedList, so listing them yields ascending key
 * order. A server data response wipes the cache and rebuilds it, setting DayActiveness and summing
 * each item's ActivenessValue into TotalActiveness. A reward response only flips one stored
 * reward's Recived flag. Has checks run before keyed reads and inserts, so a missing or repeated
 * key yields null or false with a log instead of an exception.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Logic.Activeness
{
    public class ActivenessData
    {
        #region Members

        /// <summary>
        /// 每日活跃度项列表
        /// </summary>
        private static SortedList<EActivenessCondition, ActivenessItemInfo> m_activenessItemsList =
            new SortedList<EActivenessCondition, ActivenessItemInfo>();

        /// <summary>
        /// 每日活跃度奖励列表
        /// </summary>
        private static SortedList<ushort, ActivenessRewardInfo> m_activenessRewardsList =
            new SortedList<ushort, ActivenessRewardInfo>();

        #endregion

        #region Properties

        /// <summary>
        /// 当前已有活跃度
        /// </summary>
        public static ushort DayActiveness
        { get; set; }

        /// <summary>
        /// 各活跃度项的活跃度总和
        /// </summary>
        public static uint TotalActiveness
        { get; set; }

        /// <summary>
        /// 活跃奖励开关打开标志
        /// </summary>
        public static bool HasOpenActiveness
        { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// 获取活跃度项目列表
        /// </summary>
        public static List<ActivenessItemInfo> GetActivenessItemsList()
        {
            // Copies the values into a new list, so callers can add or remove entries without
            // touching the cache, though the item objects themselves are shared.
            return new List<ActivenessItemInfo>(m_activenessItemsList.Values);
        }

        /// <summary>
        /// 获取活跃度项目数量
        /// </summary>
        public static int GetActivenessItemsCount()
        {
            return m_activenessItemsList.Count;
        }

        /// <summary>
        /// 获取活跃度奖励列表
        /// </summary>
        public static List<ActivenessRewardInfo> GetActivenessRewardsList()
        {
            return new List<ActivenessRewardInfo>(m_activenessRewardsList.Values);
        }

        /// <summary>
        /// 获取活跃度奖励的数量
        /// </summary>
        public static int GetActivenessRewardsCount()
        {
            return m_activenessRewardsList.Count;
        }

        /// <summary>
        /// 加载一个活跃度项
        /// </summary>
        /// <param name="activenessItemInfo">活跃度项信息</param>
        /// <returns>是否加入成功</returns>
        public static bool AddActivenessItem(ActivenessItemInfo activenessItemInfo)
        {
            // SortedList.Add throws on a duplicate key, so the HasActivenessItem check turns a
            // repeated condition into a logged false instead.
            if (null != activenessItemInfo && false == HasActivenessItem(activenessItemInfo.Condition)
                && activenessItemInfo.Condition != EActivenessCondition.None
                && activenessItemInfo.Condition != EActivenessCondition.Max)
            {
                m_activenessItemsList.Add(activenessItemInfo.Condition, activenessItemInfo);
                return true;
            }
            else
            {
                Debug.LogError("Add ActivenessItem Error!");
                return false;
            }
        }

        /// <summary>
        /// 加载一个活跃度奖励
        /// </summary>
        /// <param name="rewardInfo">活跃度奖励信息</param>
        /// <returns>是否加入成功</returns>
        public static bool AddActivenessRewardItem(ActivenessRewardInfo rewardInfo)
        {
            // Only the duplicate check applies here: any index value is accepted, and a repeated
            // one is logged and skipped rather than thrown by Add.
            if (null != rewardInfo && false == HasRewardItem(rewardInfo.Index))
            {
                m_activenessRewardsList.Add(rewardInfo.Index, rewardInfo);
                return true;
            }
            else
            {
                Debug.LogError("Add ActivenessRewardItem Error!");
                return false;
            }
        }

        /// <summary>
        /// 重置奖励的状态
        /// </summary>
        /// <param name="rewardIndex">奖励的索引</param>
        /// <param name="status">表示领奖与否</param>
        /// <returns>奖励是否存在</returns>
        public static bool ResetRewardItemStatus(ushort rewardIndex, bool status)
        {
            if (true == HasRewardItem(rewardIndex))
            {
                // The reward is a reference type (GetRewardByIndex can return null), so setting
                // Recived changes the object stored in the list without reinserting it.
                ActivenessRewardInfo reward = m_activenessRewardsList[rewardIndex];
                reward.Recived = status;
                return true;
            }
            else
            {
                Debug.LogError("ResetRewardItemStatus Error : Invalid reward index.");
                return false;
            }
        }

        /// <summary>
        /// 判断当前是否包含某个奖励物品
        /// </summary>
        /// <param name="rewardIndex">奖励的索引</param>
        public static bool HasRewardItem(ushort rewardIndex)
        {
            return m_activenessRewardsList.ContainsKey(rewardIndex);
        }

        /// <summary>
        /// 判断当前是否包含某个活跃度
        /// </summary>
        /// <param name="condition">活跃度条件</param>
        public static bool HasActivenessItem(EActivenessCondition condition)
        {
            return m_activenessItemsList.ContainsKey(condition);
        }

        /// <summary>
        /// 通过INDEX获得一个奖励信息
        /// </summary>
        /// <param name="rewardIndex">奖励的索引</param>
        public static ActivenessRewardInfo GetRewardByIndex(ushort rewardIndex)
        {
            // Checking first avoids the KeyNotFoundException the indexer throws for a missing key;
            // callers get null instead and must handle it.
            if (true == HasRewardItem(rewardIndex))
            {
                return m_activenessRewardsList[rewardIndex];
            }
            return null;
        }

        /// <summary>
        /// 通过活跃度Condition获得一个活跃度
        /// </summary>
        /// <param name="condition">活跃度条件</param>
        public static ActivenessItemInfo GetActivenessItemByCondition(EActivenessCondition condition)
        {
            if (true == HasActivenessItem(condition))
            {
                return m_activenessItemsList[condition];
            }
            return null;
        }
        /// <summary>
        /// 清除全部缓存信息，包括活跃奖励开关
        /// </summary>
        public static void ClearActivenessAllCache()
        {
            // Only this method resets the open flag. ClearActivenessCache leaves it alone, so a
            // data refresh keeps the switch state.
            HasOpenActiveness = false;
            ClearActivenessCache();
        }
        /// <summary>
        /// 清除缓存信息
        /// </summary>
        public static void ClearActivenessCache()
        {
            // Leaves HasOpenActiveness untouched, which lets GetActivenessDataRes reset the lists
            // and totals without turning the switch off.
            m_activenessItemsList.Clear();
            m_activenessRewardsList.Clear();
            DayActiveness = 0;
            TotalActiveness = 0;
        }

        /// <summary>
        /// 获得活跃度Info
        /// </summary>
        /// <param name="dataRes">活跃度数据回应</param>
        public static void GetActivenessDataRes(GameMsg_S2C_GetActivenessDataRes dataRes)
        {
            if (null != dataRes)
            {
                // Clearing first makes each response a full replacement: earlier items, rewards
                // and totals are dropped, and TotalActiveness restarts from zero before summing.
                ClearActivenessCache();
                DayActiveness = dataRes.DayActiveness;

                for (int i = 0; i < dataRes.ActivenessList.Count; ++i)
                {
                    AddActivenessItem(dataRes.ActivenessList[i]);
                    // Summed for each entry in the response list, e.g. values 10, 20 and 5 leave
                    // TotalActiveness at 35 after this loop.
                    TotalActiveness = TotalActiveness + dataRes.ActivenessList[i].ActivenessValue;
                }

                for (int i = 0; i < dataRes.RewardList.Count; ++i)
                {
                    // A reward with a repeated index is logged and skipped by
                    // AddActivenessRewardItem, and the loop goes on with the rest.
                    AddActivenessRewardItem(dataRes.RewardList[i]);
                }
            }
            else
            {
                Debug.LogError("GetActivenessDataRes : GameMsg_S2C_GetActivenessDataRes is null !!");
            }
        }

        /// <summary>
        /// 获得活跃度的奖励结果
        /// </summary>
        /// <param name="rewardRes">领奖回应</param>
        public static void GetActivenessRewardRes(GameMsg_S2C_GetActivenessRewardRes rewardRes)
        {
            if (null != rewardRes)
            {
                // The reward is marked received only when Error is null or empty and Result is
                // true; any other reply leaves the cache unchanged and logs nothing.
                if (string.IsNullOrEmpty(rewardRes.Error)
                    && true == rewardRes.Result)
                {
                    // The return value is ignored: for an unknown index, ResetRewardItemStatus
                    // logs an error and nothing else changes.
                    ResetRewardItemStatus(rewardRes.Index, true);
                }
            }
            else
            {
                Debug.LogError("GetActivenessRewardRes : GameMsg_S2C_GetActivenessRewardRes is null !!");
            }
        }

        #endregion
    }
}
