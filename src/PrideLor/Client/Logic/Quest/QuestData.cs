/*
 * Holds the client's static cache of active quests, built from server quest messages and joined
 * with the quest configuration in StaticData.QuestNewMgr. Each stored quest is sorted into a
 * per-kind pair of ID lists, with claimable IDs in slot 0 and the rest in slot 1, for the quest
 * panels. It also builds reverse indexes from completion conditions (clothing, opened function,
 * location, friend count, dance group) to quest IDs, and subscribes Messenger handlers that report
 * those conditions to the server. A full list message clears and rebuilds everything, while single
 * accept and state messages update entries in place. Reward helpers read the configured rewards,
 * and chunked binary quest data is buffered until the last packet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network.Quest;
using UnityEngine;
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Logic.Quest
{
    public class QuestData
    {
        #region 任务种类
        /// <summary>
        /// Client-side grouping of quests for the quest panels; MAX is the sentinel that
        /// SwitchMissionKind returns for groups it does not map.
        /// </summary>
        public enum EKindType : byte
        {
            MAIN = 0,           //主线任务
            EVERYDAY = 1,       //每日任务
            HOLIDAY = 2,        //活动任务
            NORMAL = 3,         //天涯任务
            DANCE_GROUP = 4,	//舞团任务
            MARRIAGE = 5,       //结婚任务
            MAX,
        }

        /// <summary>
        /// Empties only the per-kind ID lists; the quest cache and the completion indexes are left
        /// as they are.
        /// </summary>
        public static void Clear_KindList()
        {
            m_ListKindID.Clear();
        }

        /// <summary>
        /// Returns NONE when the quest has no configuration entry; GetLocalDataByID has already
        /// logged the miss.
        /// </summary>
        public static PrideLor.Client.Data.Quest.eQuestRoundType GetRoundTypeByID(ushort nMissionID)
        {
            CQuestDocNew doc = GetLocalDataByID(nMissionID);
            if (doc == null)
            {
                return PrideLor.Client.Data.Quest.eQuestRoundType.NONE;
            }
            return doc.BaseInfo.RoundType;
        }

        /// <summary>
        /// Maps the client kind to its configured group and returns the first two characters of
        /// that group's name; for example MAIN looks up the GROW group. If the header has no such
        /// group, or its name is empty, the result is an empty string.
        /// </summary>
        public static string SwitchKindName(EKindType eType)
        {
            ushort questType = 0;
            switch (eType)
            {
                case EKindType.MAIN:
                    {
                        questType = (ushort)eQuestGroupType.GROW;
                        break;
                    }
                case EKindType.EVERYDAY:
                    {
                        questType = (ushort)eQuestGroupType.DALIY;
                        break;
                    }
                case EKindType.HOLIDAY:
                    {
                        questType = (ushort)eQuestGroupType.ACTIVITY;
                        break;
                    }
                case EKindType.NORMAL:
                    {
                        questType = (ushort)eQuestGroupType.NORMAL;
                        break;
                    }
                case EKindType.DANCE_GROUP:
                    {
                        questType = (ushort)eQuestGroupType.DANCE_GROUP;
                        break;
                    }
                case EKindType.MARRIAGE:
                    {
                        questType = (ushort)eQuestGroupType.MARRIAGE;
                        break;
                    }
            }

            // Kinds outside the switch leave questType at 0, which is then looked up like any
            // other group key.
            Dictionary<ushort, QuestGroup> groupNameList = StaticData.QuestNewMgr.Header.Group;
            string groupName = string.Empty;
            if (groupNameList.ContainsKey(questType))
            {
                groupName = groupNameList[questType].strGroupName;
            }

            // Only the first two characters of the configured name are kept for the short label.
            if (false == string.IsNullOrEmpty(groupName))
            {
                groupName = groupName.Substring(0, 2);
            }

            return groupName;
        }

        //获得任务列表的副本，里面只含有ID
        public static List<ushort> GetMissionIDList()
        {
            // Builds a new list, so callers may change it without touching the cache; for each
            // kind the claimable IDs come before the others, and kinds follow the dictionary's
            // enumeration order.
            List<ushort> idResult = new List<ushort>();

            foreach (List<List<ushort>> idList in m_ListKindID.Values)
            {
                idResult.AddRange(idList[0]);
                idResult.AddRange(idList[1]);
            }
            return idResult;
        }

        //根据kind来获取任务列表
        public static List<ushort> Get_KindList(EKindType eType)
        {
            // Creates the empty pair for this kind if it is missing, so the result is never null.
            List<List<ushort>> missionLits = Get_KindDoubleList(eType);

            List<ushort> result = new List<ushort>();
            //前面加进去的是可完成的
            result.AddRange(missionLits[0]);
            // Claimable IDs come first; each slot is sorted by ArrageMissionWithKindAndID, so a
            // kind holding claimable {9} and others {2,4} yields 9, 2, 4.
            result.AddRange(missionLits[1]);

            return result;
        }

        //根据kind来获取任务列表
        public static List<List<ushort>> Get_KindDoubleList(EKindType eType)
        {
            // Lazily creates the pair [claimable, other]; every entry in m_ListKindID has exactly
            // these two inner lists, and the callers index them as 0 and 1.
            if (m_ListKindID.ContainsKey(eType) == false)
            {
                m_ListKindID[eType] = new List<List<ushort>>();
                m_ListKindID[eType].Add(new List<ushort>());
                m_ListKindID[eType].Add(new List<ushort>());
            }
            // Returns the live pair, so changes made by callers go straight into the cache.
            return m_ListKindID[eType];
        }

        /// <summary>
        /// 是否某个分组里的有可交付的任务
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public static bool HasMissionFinishInKind(EKindType eType)
        {
            // Walks the combined list and stops at the first claimable quest; an empty kind
            // returns false.
            List<ushort> listKind = QuestData.Get_KindList(eType);

            for (int i = 0; i < listKind.Count; ++i)
            {
                QuestItem qItem = QuestData.GetQuestByID(listKind[i]);
                if (qItem.m_nState == (byte)QuestState.QuestState_Claimable)
                {
                    return true;
                }
            }
            return false;
        }

        //归类任务与排序
        public static void ArrageMissionWithKindAndID(ushort nID)
        {
            // Quests with no configuration entry are not placed in any kind list.
            CQuestDocNew doc = StaticData.QuestNewMgr.GetQuestByID(nID);
            if (doc == null)
            {
                return;
            }

            QuestItem qItem = QuestData.GetQuestByID(nID);

            // Group IDs outside the GROW to MARRIAGE range are treated as GROW, so they land in
            // the MAIN kind.
            eQuestGroupType questType = (eQuestGroupType)doc.BaseInfo.GroupID;
            if (questType < eQuestGroupType.GROW || questType > eQuestGroupType.MARRIAGE)
            {
                questType = eQuestGroupType.GROW;
            }

            // Any MAX result after that clamping is logged and nothing is stored.
            EKindType eKind = QuestData.SwitchMissionKind(questType);
            if (EKindType.MAX == eKind)
            {
                Debug.LogError("[Error] mission kind is error " + questType + "  " + nID);
                return;
            }

            List<List<ushort>> missionLits = QuestData.Get_KindDoubleList(eKind);

            // The default is the non-deliverable list. Only QuestState_Claimable moves the ID to
            // list 0.
            int nIndex = 1;

            //已完成和可领取的任务放一起，任务栏上显示出来
            if (qItem.m_nState == (byte)QuestState.QuestState_Claimable)
            {
                nIndex = 0;
            }

            // The ID is added only once and the slot is sorted again, keeping each slot in
            // ascending ID order.
            if (false == missionLits[nIndex].Contains(nID))
            {
                missionLits[nIndex].Add(nID);
                missionLits[nIndex].Sort();
            }

            //相冲突的去掉
            if (nIndex == 1)
            {
                if (missionLits[0].Contains(nID))
                {
                    missionLits[0].Remove(nID);
                }
            }
            else
            {
                if (missionLits[1].Contains(nID))
                {
                    missionLits[1].Remove(nID);
                }
            }
        }

        /// <summary>
        /// 参数是为了此函数不要依赖主角的属性
        /// </summary>
        /// <param name="questType"></param>
        /// <returns></returns>
        public static EKindType SwitchMissionKind(eQuestGroupType questType)
        {
            // GUIDE and GROW both fall into MAIN; any group not listed gives MAX, which callers
            // treat as invalid.
            switch (questType)
            {
                case eQuestGroupType.GUIDE:
                case eQuestGroupType.GROW:
                    {
                        return EKindType.MAIN;
                    }
                case eQuestGroupType.DALIY:
                    {
                        return EKindType.EVERYDAY;
                    }
                case eQuestGroupType.ACTIVITY:
                    {
                        return EKindType.HOLIDAY;
                    }
                case eQuestGroupType.NORMAL:
                    {
                        return EKindType.NORMAL;
                    }
                case eQuestGroupType.DANCE_GROUP:
                    {
                        return EKindType.DANCE_GROUP;
                    }
                case eQuestGroupType.MARRIAGE:
                    {
                        return EKindType.MARRIAGE;
                    }
            }

            return EKindType.MAX;
        }

        public static ItemNumerical_Type GetItemTypeFromRewardType(PrideLor.Client.Data.Quest.Quest_Reward_Type rewardType)
        {
            // The normal and VIP variants of each reward map to the same numerical type; types not
            // listed, such as item or medal rewards, give None.
            switch (rewardType)
            {
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_Reward_Exp:
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_VipReward_Exp:
                    return ItemNumerical_Type.EXP;
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_Reward_Money:
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_VipReward_Money:
                    return ItemNumerical_Type.Money;
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_Reward_Honor:
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_VipReward_Honor:
                    return ItemNumerical_Type.Honor;
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_Reward_Contribution:
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_VipReward_Contribution:
                    return ItemNumerical_Type.Contribution;
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_Reward_VipValue:
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_VipReward_VipValue:
                    return ItemNumerical_Type.VipValue;
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_Reward_Intimacy:
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_VipReward_Intimacy:
                    return ItemNumerical_Type.Intimacy;
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_Reward_BindMCoin:
                case PrideLor.Client.Data.Quest.Quest_Reward_Type.Quest_VipReward_BindMCoin:
                    return ItemNumerical_Type.MBCoin;
            }
            return ItemNumerical_Type.None;
        }

        #region 奖励 

        /// <summary>
        /// 获得任务奖励的多个数值类的奖励的类型与值-任务奖励统一配置在任务奖励表中
        /// isVip - 是否获得情侣双倍奖励-  0-玩家 1- 玩家与情侣都得双倍
        /// </summary>
        /// <param name="nMissionID"></param>
        /// <param name="isVip"></param>
        /// <param name="listTypes"></param>
        /// <param name="listValues"></param>
        public static bool GetMissionRewardList_Numerical(ushort nMissionID, bool isVip, out List<Quest_Reward_Type> listTypes, out List<int> listValues)
        {
            // On a missing configuration both out lists are null and the method returns false, so
            // callers should check the result before using them.
            CQuestDocNew csDoc = GetLocalDataByID(nMissionID);
            if (csDoc == null)
            {
                Debug.LogError("[Error] Mission'Local Data  Can't Be Found ,ID = " + nMissionID);
                listTypes = null;
                listValues = null;
                return false;
            }

            listTypes = new List<Quest_Reward_Type>();
            listValues = new List<int>();

            //0是非法数据，1- 8是双倍  ，9 - 16 双倍双人
            Quest_Reward_Type rewardType = Quest_Reward_Type.Quest_Reward_None;
            // Reward enum values 1 to 8 are read for the normal reward and 9 to 16 for the VIP
            // one; with isVip false the loop visits 1, 2, ... 8.
            int nStart = 0;
            int nEnd = 0;

            if (isVip == true)
            {
                nStart = 9;
                nEnd = 16;
            }
            else
            {
                nStart = 1;
                nEnd = 8;
            }


            for (int j = nStart; j <= nEnd; ++j)
            {
                rewardType = (Quest_Reward_Type)j;

                //数值的类型，需要特殊处理,  如果是道具类型
                if (rewardType == Quest_Reward_Type.Quest_Reward_Item || rewardType == Quest_Reward_Type.Quest_VipReward_Item)
                {
                    continue;
                }

                // A reward type with no configured entry is skipped, so listTypes and listValues
                // stay the same length and stay paired by index.
                IQuestReward objReward = csDoc.GetReward((Quest_Reward_Type)j);
                if (objReward == null)
                {
                    continue;
                }
                listTypes.Add(rewardType);
                // Convert.ToInt32 turns the reward's Value into an int; a value it cannot convert
                // throws here.
                listValues.Add(System.Convert.ToInt32(objReward.Value));
            }

            return true;
        }

        public static bool GetMissionRewardList_Item(ushort nMissionID, bool isVip, bool isBoy, out List<CQuestItem> listItems)
        {
            // Returns false with a null list when the configuration is missing, otherwise true,
            // even if no items are found.
            CQuestDocNew csDoc = GetLocalDataByID(nMissionID);
            if (csDoc == null)
            {
                Debug.LogError("[Error] Mission'Local Data  Can't Be Found ,ID = " + nMissionID);
                listItems = null;
                return false;
            }

            listItems = new List<CQuestItem>();
            Dictionary<uint,CQuestItem> rewardDic = null;
            // The gender flag is passed on so the configuration can choose its item set for the
            // player's gender.
            if (isVip == true)
            {
                rewardDic = csDoc.GetRewardItemsVip(isBoy);
            }
            else
            {
                rewardDic = csDoc.GetRewardItemsNormal(isBoy);
            }

            if (rewardDic != null)
            {
                // The order of items follows the enumeration order of the returned dictionary;
                // null entries are logged and left out.
                foreach (var questRewardItem in rewardDic)
                {
                    CQuestItem item = questRewardItem.Value;
                    if (item == null)
                    {
                        Debug.LogError("CQuestItem can not be null.");
                        continue;
                    }
                    listItems.Add(item);
                }
            }

            return true;
        }

        /// <summary>
        /// 奖励勋章
        /// </summary>
        /// <param name="nMissionID"></param>
        /// <param name="isVip"></param>
        public static int GetMissionReward_Medal(ushort nMissionID, bool isVip = true)
        {
            int nReward = 0;
            // Returns 0 when the quest is unknown, when no medal reward is configured, or when the
            // value cannot be converted.
            CQuestDocNew csDoc = GetLocalDataByID(nMissionID);
            if (csDoc == null)
            {
                Debug.LogError("QuestData GetMissionRewatdList_Medal，Mission'Local Data  Can't Be Found ,ID = " + nMissionID);
                return 0;
            }

            IQuestReward objReward = null;
            if (isVip == true)
            {
                objReward = csDoc.GetReward(Quest_Reward_Type.Quest_VipReward_Medal);
            }
            else
            {
                objReward = csDoc.GetReward(Quest_Reward_Type.Quest_Reward_Medal);
            }

            if (objReward != null)
            {
                // Convert.ToUInt32 throws for a negative or non-numeric value; the catch logs it
                // and keeps the result at 0.
                try
                {
                    nReward = (int)System.Convert.ToUInt32(objReward.Value);
                }
                catch (Exception e)
                {
                    Debug.LogError("QuestData GetMissionRewatdList_Medal, " + e.Message);
                }
            }

            return nReward;
        }
        /// <summary>
        /// 把任务物品转换成 领取天涯任务的物品项
        /// </summary>
        /// <param name="InListQuestItems"></param>
        /// <returns></returns>
        public static List<RewardItemElem> TurnMissionRewardToCommonItem(List<CQuestItem> InListQuestItems)
        {
            // A null input gives null instead of an empty list; an empty input gives an empty
            // list.
            if (InListQuestItems == null)
            {
                Debug.LogError("[Error] InListQuestItems Can't Be NULL");
                return null;
            }

            List<RewardItemElem> sRewardItemList = new List<RewardItemElem>();
            for (int i = 0; i < InListQuestItems.Count; ++i)
            {
                CQuestItem tCQuestItem = InListQuestItems[i];
                RewardItemElem tItemElem = new RewardItemElem();
                // Each quest item becomes one reward element carrying its item ID, required
                // quantity and valid time, in input order.
                tItemElem.m_nItemID = tCQuestItem.ItemID;
                tItemElem.m_nCount = tCQuestItem.QuantityRequired;
                tItemElem.m_nMatune = tCQuestItem.ValidTime;

                sRewardItemList.Add(tItemElem);
            }
            return sRewardItemList;
        }
        #endregion

        #endregion

        #region 任务通知数据字典

        /// <summary>
        /// Completion index from an opened function to the quests waiting for it; read by
        /// OnUseFunctionCall.
        /// </summary>
        private static Dictionary<CompleteUseFunction, List<ushort>> m_FunctionQuestDic = new Dictionary<CompleteUseFunction, List<ushort>>();

        /// <summary>
        /// Completion index from a location ID to the quests completed there; read by
        /// OnLocaltionChangedCall.
        /// </summary>
        private static Dictionary<uint, List<ushort>> m_LocaltionQuestDic = new Dictionary<uint, List<ushort>>();

        /// <summary>
        /// Quests whose completion depends on friend count; each ID is stored once.
        /// </summary>
        private static List<ushort> m_FriendQuestList = new List<ushort>();

        /// <summary>
        /// Quests completed by having a dance group; each ID is stored once.
        /// </summary>
        private static List<ushort> m_AddDanceGroupQuestList = new List<ushort>();

        /// <summary>
        /// Event IDs this class has subscribed to Messenger, with the delegate used, so each event
        /// is subscribed only once.
        /// </summary>
        private static Dictionary<string, object> m_EventList = new Dictionary<string, object>();

        /// <summary>
        /// Latest value handed to UpdateNewQuestCount; it is set, not summed.
        /// </summary>
        private static ushort m_nNewQuestCount = 0;

        /// <summary>
        /// Growing buffer for chunked quest configuration data, emptied after the last chunk is
        /// parsed.
        /// </summary>
        private static List<byte> m_QuestBinData = new List<byte>();

        #endregion

        #region 客户端数据
        public static EKindType GetMissionKindTypeByID(ushort missionID)
        {
            // Unlike ArrageMissionWithKindAndID there is no clamp here, so a group ID that
            // SwitchMissionKind does not map gives MAX.
            CQuestDocNew doc = GetLocalDataByID(missionID);
            if (doc == null)
            {
                Debug.LogError("[Error] No Mission LocalData " + missionID);
                return EKindType.MAX;
            }
            return SwitchMissionKind((eQuestGroupType)doc.BaseInfo.GroupID);
        }

        public static CQuestDocNew GetLocalDataByID(ushort missionID)
        {
            // Logs every lookup miss; callers that return early on null do not need to log again.
            CQuestDocNew doc = StaticData.QuestNewMgr.GetQuestByID(missionID);
            if (doc == null)
            {
                Debug.LogError("[Error] No Mission LocalData " + missionID);
                return null;
            }
            return doc;
        }

        #region 任务通知管理


        /// <summary>
        /// Subscribes only when the event ID is not yet recorded, so repeated classify calls do not
        /// add duplicate listeners.
        /// </summary>
        private static void RegQuestEvent<T>(string eventID, Callback<T> onCall)
        {
            if (m_EventList.ContainsKey(eventID) == false)
            {
                Messenger<T>.AddListener(eventID, onCall);
                m_EventList.Add(eventID, onCall);
            }
        }

        private static void RemoveQuestEvent<T>(string eventID, Callback<T> onCall)
        {
            if (m_EventList.ContainsKey(eventID))
            {
                // An event is dropped only when its own index is empty; unknown event IDs are
                // never removed here.
                bool isRemove = false;
                switch (eventID)
                {
                    case "ChangeCloth":
                        // The clothing event is checked against the clothing index.
                        isRemove = (m_UseClothQuestDic.Count == 0);
                        break;
                    case "ChangeLocaltion":
                        isRemove = (m_LocaltionQuestDic.Count == 0);
                        break;
                    case "QuestFunction":
                        isRemove = (m_FunctionQuestDic.Count == 0);
                        break;
                    case "QuestFriend":
                        isRemove = (m_FriendQuestList.Count == 0);
                        break;
                    case "QuestAddDanceGroup":
                        isRemove = (m_AddDanceGroupQuestList.Count == 0);
                        break;
                    default:
                        break;
                }

                if (isRemove)
                {
                    Messenger<T>.RemoveListener(eventID, onCall);
                    m_EventList.Remove(eventID);
                }
            }
        }

        private static void QuestIDClassify(ushort nQuestID)
        {
            CQuestDocNew qDoc = StaticData.QuestNewMgr.GetQuestByID(nQuestID);
            if (qDoc != null)
            {
                //使用道具完成
                List<uint> itemList = qDoc.GetCompleteUseItems();
                // Every required item adds the quest to that item's list; no event is subscribed
                // for this index in this method.
                int nCount = itemList.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    uint nItemType = itemList[i];
                    if (m_UseItemQuestDic.ContainsKey(nItemType) == false)
                    {
                        m_UseItemQuestDic[nItemType] = new List<ushort>();
                    }
                    // Item, cloth, function and location entries are appended without a Contains
                    // check, so classifying the same quest twice without ClearListData lists it
                    // twice.
                    m_UseItemQuestDic[nItemType].Add(nQuestID);
                }

                //穿衣完成
                List<uint> clothList = qDoc.GetCompleteUseCloths();
                nCount = clothList.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    uint nItemType = clothList[i];
                    if (m_UseClothQuestDic.ContainsKey(nItemType) == false)
                    {
                        m_UseClothQuestDic[nItemType] = new List<ushort>();
                    }

                    m_UseClothQuestDic[nItemType].Add(nQuestID);

                    // Called once per clothing entry, but RegQuestEvent ignores the event once it
                    // is recorded.
                    RegQuestEvent<uint>("ChangeCloth", OnClothChangedCall);
                }


                //打开功能完成
                CompleteUseFunction eFunction = qDoc.GetCompleteFunction();
                // UF_Null means the quest has no function condition.
                if (CompleteUseFunction.UF_Null != eFunction)
                {
                    if (m_FunctionQuestDic.ContainsKey(eFunction) == false)
                    {
                        m_FunctionQuestDic[eFunction] = new List<ushort>();
                    }
                    m_FunctionQuestDic[eFunction].Add(nQuestID);

                    RegQuestEvent<uint>("QuestFunction", OnUseFunctionCall);
                }

                //去某地完成
                uint nLocation = qDoc.GetCompleteLocation();
                // A location of 0 means the quest has no location condition.
                if (nLocation != 0)
                {
                    if (m_LocaltionQuestDic.ContainsKey(nLocation) == false)
                    {
                        m_LocaltionQuestDic[nLocation] = new List<ushort>();
                    }
                    m_LocaltionQuestDic[nLocation].Add(nQuestID);

                    RegQuestEvent<uint>("ChangeLocaltion", OnLocaltionChangedCall);
                }

                //好友数量
                IQuestComplete friendCountCompleteInterface = qDoc.GetComplete(Quest_Complete_Type.Quest_Complete_FriendCount);
                if (friendCountCompleteInterface != null)
                {
                    // The Contains check keeps each quest at most once in this list even when
                    // classified again.
                    if (m_FriendQuestList.Contains(nQuestID) == false)
                    {
                        m_FriendQuestList.Add(nQuestID);
                        RegQuestEvent<uint>("QuestFriend", OnAddFriendCountCall);
                    }
                }

                //舞团
                IQuestComplete haveDanceGroupCompleteInterface = qDoc.GetComplete(Quest_Complete_Type.Quest_Complete_HasDanceGroup);
                if (haveDanceGroupCompleteInterface != null)
                {
                    if (m_AddDanceGroupQuestList.Contains(nQuestID) == false)
                    {
                        m_AddDanceGroupQuestList.Add(nQuestID);
                        RegQuestEvent<uint>("QuestAddDanceGroup", OnAddDanceGroupCall);
                    }
                }
            }
            else
            {
                Debug.LogError("Invalid quest id " + nQuestID);
            }
        }

        private static void OnAddDanceGroupCall(uint nTag)
        {
            //报告任务状态改变
            int nCount = m_AddDanceGroupQuestList.Count;
            // Every indexed dance-group quest is reported, with nTag passed on as the first
            // parameter; the server decides what follows.
            for (int i = 0; i < nCount; i++)
            {
                ushort nQuestID = m_AddDanceGroupQuestList[i];
                CQuestDocNew qDoc = StaticData.QuestNewMgr.GetQuestByID(nQuestID);

                if (qDoc == null)
                {
                    Debug.LogError("Invalid quest id : id = " + nQuestID);
                    continue;
                }

                IQuestComplete comInterface = qDoc.GetComplete(Quest_Complete_Type.Quest_Complete_HasDanceGroup);
                if (comInterface == null)
                {
                    continue;
                }

                // Only a condition of the expected class sends a message; any other class is
                // logged.
                if (comInterface is QuestCompleteHasDanceGroup)
                {
                    GameMsg_C2S_ClientCompleteQuest tMsgComplete = new GameMsg_C2S_ClientCompleteQuest();
                    tMsgComplete.m_QuestID = nQuestID;
                    tMsgComplete.m_Param1 = (uint)nTag;
                    tMsgComplete.m_QuestType = Quest_Complete_Type.Quest_Complete_HasDanceGroup;
                    tMsgComplete.m_Param2 = 0;
                    NetworkMgr.SendMsg(tMsgComplete);
                }
                else
                {
                    Debug.LogError("Invalid Complete : completetype = " + comInterface.CompleteType);
                }
            }
        }

        private static void OnAddFriendCountCall(uint nTag)
        {
            //报告任务状态改变
            int nCount = m_FriendQuestList.Count;
            // Reports every friend-count quest whose configured requirement has been reached.
            for (int i = 0; i < nCount; i++)
            {
                ushort nQuestID = m_FriendQuestList[i];
                CQuestDocNew qDoc = StaticData.QuestNewMgr.GetQuestByID(nQuestID);

                if (qDoc == null)
                {
                    Debug.LogError("Invalid quest id : id = " + nQuestID);
                    continue;
                }

                IQuestComplete comInterface = qDoc.GetComplete(Quest_Complete_Type.Quest_Complete_FriendCount);
                if (comInterface == null)
                {
                    continue;
                }

                if (comInterface is QuestCompleteFriendCount)
                {
                    QuestCompleteFriendCount qFriendCount = comInterface as QuestCompleteFriendCount;

                    // For example, a requirement of 5 with nTag 4 sends nothing; nTag 5 or more
                    // sends the completion.
                    if (qFriendCount.FriendCount <= nTag)
                    {
                        GameMsg_C2S_ClientCompleteQuest tMsgComplete = new GameMsg_C2S_ClientCompleteQuest();
                        tMsgComplete.m_QuestID = nQuestID;
                        tMsgComplete.m_Param1 = (uint)nTag;
                        tMsgComplete.m_QuestType = Quest_Complete_Type.Quest_Complete_FriendCount;
                        tMsgComplete.m_Param2 = 0;
                        NetworkMgr.SendMsg(tMsgComplete);
                    }
                }
                else
                {
                    Debug.LogError("Invalid Complete : completetype = " + comInterface.CompleteType);
                }
            }
        }

        private static void OnLocaltionChangedCall(uint nTag)
        {
            // nTag is the location ID; only quests indexed under that exact location are reported.
            if (m_LocaltionQuestDic.ContainsKey(nTag))
            {
                List<ushort> tList = m_LocaltionQuestDic[nTag];
                int nCount = tList.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    GameMsg_C2S_ClientCompleteQuest tMsgComplete = new GameMsg_C2S_ClientCompleteQuest();
                    tMsgComplete.m_QuestID = tList[i];
                    tMsgComplete.m_Param1 = nTag;
                    // The location report is sent with the OpenComponent completion type.
                    tMsgComplete.m_QuestType = Quest_Complete_Type.Quest_Complete_OpenComponent;
                    tMsgComplete.m_Param2 = 0;
                    NetworkMgr.SendMsg(tMsgComplete);
                }
            }
        }

        private static void OnClothChangedCall(uint nTag)
        {
            // nTag is the clothing item type; each quest indexed under it is reported.
            if (m_UseClothQuestDic.ContainsKey(nTag))
            {
                List<ushort> tList = m_UseClothQuestDic[nTag];
                int nCount = tList.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    GameMsg_C2S_ClientCompleteQuest tMsgComplete = new GameMsg_C2S_ClientCompleteQuest();
                    tMsgComplete.m_QuestID = tList[i];
                    tMsgComplete.m_Param1 = nTag;
                    tMsgComplete.m_QuestType = Quest_Complete_Type.Quest_Complete_UseCloth;
                    tMsgComplete.m_Param2 = 0;
                    NetworkMgr.SendMsg(tMsgComplete);
                }
            }
        }

        private static void OnUseFunctionCall(uint nTag)
        {
            // Only the low byte of nTag selects the function; for example 0x105 gives 0x05, while
            // the full nTag is still sent as Param1.
            CompleteUseFunction eFunction = (CompleteUseFunction)((byte)nTag);
            if (m_FunctionQuestDic.ContainsKey(eFunction))
            {
                List<ushort> tList = m_FunctionQuestDic[eFunction];
                int nCount = tList.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    GameMsg_C2S_ClientCompleteQuest tMsgComplete = new GameMsg_C2S_ClientCompleteQuest();
                    tMsgComplete.m_QuestID = tList[i];
                    tMsgComplete.m_Param1 = nTag;
                    tMsgComplete.m_QuestType = Quest_Complete_Type.Quest_Complete_UseFunction;
                    tMsgComplete.m_Param2 = 0;
                    NetworkMgr.SendMsg(tMsgComplete);
                }
            }
        }


        private static void ClearListData()
        {
            // The indexes are cleared before the event removals below, because RemoveQuestEvent
            // drops a listener only when its index is empty; in the reverse order the listeners
            // would stay subscribed.
            m_QuestDic.Clear();
            m_UseItemQuestDic.Clear();
            m_UseClothQuestDic.Clear();
            m_FunctionQuestDic.Clear();
            m_LocaltionQuestDic.Clear();
            m_FriendQuestList.Clear();
            m_AddDanceGroupQuestList.Clear();
            RemoveQuestEvent<uint>("ChangeCloth", OnClothChangedCall);
            RemoveQuestEvent<uint>("QuestFunction", OnUseFunctionCall);
            RemoveQuestEvent<uint>("ChangeLocaltion", OnLocaltionChangedCall);
            RemoveQuestEvent<uint>("QuestFriend", OnAddFriendCountCall);
            RemoveQuestEvent<uint>("QuestAddDanceGroup", OnAddDanceGroupCall);
            // Every event is unsubscribed above; the records are cleared so the next classify pass
            // can register them again.
            m_EventList.Clear();
        }

        #endregion
        #region 客户端缓存
        /// <summary>
        /// Active quests by ID, holding the client's copies built from server messages.
        /// </summary>
        private static Dictionary<ushort, QuestItem> m_QuestDic = new Dictionary<ushort, QuestItem>();
        /// <summary>
        /// Per-kind pair of ID lists: slot 0 claimable, slot 1 the rest.
        /// </summary>
        private static Dictionary<EKindType, List<List<ushort>>> m_ListKindID = new Dictionary<EKindType, List<List<ushort>>>();
        /// <summary>
        /// Completion index from an item type to the quests that need that item used.
        /// </summary>
        private static Dictionary<uint, List<ushort>> m_UseItemQuestDic = new Dictionary<uint, List<ushort>>();
        /// <summary>
        /// Completion index from a clothing item type to the quests completed by wearing it; read
        /// by OnClothChangedCall and GetUseClothQuest.
        /// </summary>
        private static Dictionary<uint, List<ushort>> m_UseClothQuestDic = new Dictionary<uint, List<ushort>>();
        static Dictionary<string, int> gby;

        //收到任务列表
        public static void AddQuest(GameMsg_S2C_GetQuestList msgList, ushort roleLevel)
        {
            // A full list replaces everything: the cache, indexes, subscriptions and kind lists
            // are cleared before the quests are added again.
            ClearListData();

            Clear_KindList();

            ushort nCompleteCount = 0;
            //添加任务
            for (int i = 0; i < msgList.m_nCount; ++i)
            {
                QuestInfo tInfo = msgList.m_questList[i];
                AddQuest(tInfo, roleLevel);

                if (tInfo.m_nState == (byte)QuestState.QuestState_Claimable)
                {
                    nCompleteCount++;
                }
            }
            // The tip count becomes the number of claimable quests in the list; for example 3
            // claimable quests give 3, and none gives 0, so HasUnQuestReward turns false.
            UpdateNewQuestCount(nCompleteCount);
        }

        //收到任务
        public static void AddQuest(GameMsg_S2C_AcceptQuestResult msg, ushort roleLevel)
        {
            QuestItem tInfo = new QuestItem();
            tInfo.m_nQuestID = msg.m_nQuestID;
            tInfo.m_nState = msg.m_nState;
            //目标
            for (int i = 0; i < msg.m_listTarget.Count; ++i)
            {
                QuestTargetSend tSendTarget = msg.m_listTarget[i];
                if (tSendTarget != null)
                {
                    QuestTargetSend t = new QuestTargetSend();
                    t.m_ntype = tSendTarget.m_ntype;
                    t.m_nItem = tSendTarget.m_nItem;
                    t.m_nRequireCount = tSendTarget.m_nRequireCount;
                    t.m_nCompleteCount = tSendTarget.m_nCompleteCount;
                    tInfo.m_listTarget.Add(t);
                }
            }

            tInfo.m_strJsonProgress = msg.m_strJsonProgress;

            // An existing entry with the same ID is replaced.
            m_QuestDic[tInfo.m_nQuestID] = tInfo;

            // Placement in a kind list uses the state just stored, so this must follow the
            // dictionary write; ArrageMissionWithKindAndID reads the quest back from m_QuestDic.
            ArrageMissionWithKindAndID(tInfo.m_nQuestID);

            QuestIDClassify(tInfo.m_nQuestID);

            // A newly accepted quest sets the tip count to 1 rather than adding to it.
            UpdateNewQuestCount(1);

            CQuestDocNew questDoc = StaticData.QuestNewMgr.GetQuestByID(tInfo.m_nQuestID);
            // The guide step is set only for quests with guide data while the role level allows
            // it; true is passed for this accept path.
            if (questDoc != null && questDoc.Guide != null && NeedShowGuide(roleLevel, questDoc))
            {
                NewGuideData.SetNewGuideStep(tInfo.m_nQuestID, tInfo.m_nState, questDoc.Guide, true);
            }
        }

        //收到任务
        public static void AddQuest(QuestInfo orgQuestInfo, ushort roleLevel)
        {
            QuestItem tInfo = new QuestItem();
            tInfo.m_nQuestID = orgQuestInfo.m_nQuestID;
            tInfo.m_nType = orgQuestInfo.m_nType;
            tInfo.m_strName = orgQuestInfo.m_strName;
            tInfo.m_nState = orgQuestInfo.m_nState;
            tInfo.m_strDes = orgQuestInfo.m_strDes;
            //target
            for (int i = 0; i < orgQuestInfo.m_nTargetCount; ++i)
            {
                QuestTargetSend tSendTarget = orgQuestInfo.m_listTarget[i];
                if (tSendTarget != null)
                {
                    QuestTargetSend t = new QuestTargetSend();
                    t.m_ntype = tSendTarget.m_ntype;
                    t.m_nItem = tSendTarget.m_nItem;
                    t.m_nRequireCount = tSendTarget.m_nRequireCount;
                    t.m_nCompleteCount = tSendTarget.m_nCompleteCount;
                    tInfo.m_listTarget.Add(t);
                }
            }

            tInfo.m_strJsonProgress = orgQuestInfo.m_strJsonProgress;

            tInfo.m_nMoney = orgQuestInfo.m_nMoney;
            tInfo.m_nExp = orgQuestInfo.m_nExp;

            // Written before placement and classification, which read the quest back from the
            // cache.
            m_QuestDic[tInfo.m_nQuestID] = tInfo;

            ArrageMissionWithKindAndID(tInfo.m_nQuestID);

            QuestIDClassify(tInfo.m_nQuestID);

            CQuestDocNew questDoc = StaticData.QuestNewMgr.GetQuestByID(tInfo.m_nQuestID);
            if (questDoc != null && questDoc.Guide != null && NeedShowGuide(roleLevel, questDoc))
            {
                // The list-load path passes false where the accept path passes true.
                NewGuideData.SetNewGuideStep(tInfo.m_nQuestID, tInfo.m_nState, questDoc.Guide, false);
            }

            // Runs once for every quest added on this path, including each entry of a full list.
            NewGuideData.InitUnlockDic();
        }

        static bool NeedShowGuide(ushort level, CQuestDocNew quest)
        {
            // The quest argument is not read; only the level decides, so levels 0 to 14 show the
            // guide and 15 or higher do not.
            bool bTrue = level <= 14;
            return bTrue ;
        }


        //获取拍照任务
        public static Dictionary<CompleteUseFunction, ushort> GetPhotoGraphQuest()
        {
            Dictionary<CompleteUseFunction, ushort> quests = new Dictionary<CompleteUseFunction, ushort>();
            foreach (KeyValuePair<ushort, QuestItem> pair in m_QuestDic)
            {
                // Only quests in state 3 are considered for photo functions.
                if (pair.Value.m_nState != 3)
                {
                    //只需要可接的状态。
                    continue;
                }

                CQuestDocNew qDoc = StaticData.QuestNewMgr.GetQuestByID(pair.Value.m_nQuestID);
                if (qDoc != null)
                {
                    IQuestComplete comInterface = qDoc.GetComplete(Quest_Complete_Type.Quest_Complete_UseFunction);
                    if (comInterface != null)
                    {
                        // A condition of another class makes com null and skips it.
                        QuestCompleteUseFunction com = comInterface as QuestCompleteUseFunction;
                        switch (com.Function)
                        {
                            case CompleteUseFunction.UF_PhotographLover:
                                // Each function key holds one quest; Dictionary.Add throws if a
                                // second qualifying quest has the same photo function.
                                quests.Add(CompleteUseFunction.UF_PhotographLover, pair.Key);
                                break;
                            case CompleteUseFunction.UF_PhotographMuti:
                                quests.Add(CompleteUseFunction.UF_PhotographMuti, pair.Key);
                                break;
                            case CompleteUseFunction.UF_PhotographSingle:
                                quests.Add(CompleteUseFunction.UF_PhotographSingle, pair.Key);
                                break;
                            case CompleteUseFunction.UF_PhotographSuccess:
                                quests.Add(CompleteUseFunction.UF_PhotographSuccess, pair.Key);
                                break;
                        }
                    }
                }
                else
                {
                    Debug.LogError("GetPhotoGraphQuest::qDoc == null");
                }
            }
            return quests;
        }

        public static List<ushort> GetUseClothQuest(ushort nItemType)
        {
            // Returns the live indexed list, not a copy, or null when no quest waits on that
            // clothing type.
            return m_UseClothQuestDic.ContainsKey(nItemType) ? m_UseClothQuestDic[nItemType] : null;
        }


        //返回对应ID任务的实例
        public static QuestItem GetQuestByID(ushort nID)
        {
            // Null when the ID is not cached, for example after the quest reached state 5 and was
            // removed.
            return m_QuestDic.ContainsKey(nID) ? m_QuestDic[nID] : null;
        }

        //设置对应ID任务的状态
        public static void SetQuestState(ushort nID, byte nState, List<QuestTargetSend> targetList, string strJsonProgress)
        {
            // The state is applied first, then each target, then the progress text; if state 5
            // removed the quest, the later updates find nothing and do nothing.
            SetQuestState(nID, nState);

            for (int i = 0, length = targetList.Count; i < length; ++i)
            {
                QuestTargetSend sendTarget = targetList[i];
                if (sendTarget != null)
                {
                    UpdateQuestTarget(sendTarget, nID);
                }
                else
                {
                    Debug.LogError("QuestData SetQuestState failed.QuestTargetSend can not be null.");
                }
            }
            UpdateQuestProgress(nID, strJsonProgress);
        }

        public static void SetQuestState(ushort nID, byte nState)
        {
            //缓存相关信息
            if (m_QuestDic.ContainsKey(nID))
            {
                // The state is stored before the branches so that ArrageMissionWithKindAndID
                // places the quest using the new value.
                m_QuestDic[nID].m_nState = nState;
                //完成，则删除 -- 生命周期结束的没有必要再刷新他 
                if (nState == 5)
                {
                    // State 5 removes the quest from the cache and from both kind slots, so it
                    // disappears from every panel list.
                    m_QuestDic.Remove(nID);
                    CQuestDocNew csDoc = StaticData.QuestNewMgr.GetQuestByID(nID);
                    if (csDoc == null)
                    {
                        Debug.LogError("[Error] No Mission LocalData " + nID);
                    }
                    else
                    {
                        EKindType eKind = QuestData.SwitchMissionKind((eQuestGroupType)csDoc.BaseInfo.GroupID);
                        if (m_ListKindID.ContainsKey(eKind))
                        {
                            bool b = m_ListKindID[eKind][0].Remove(nID);
                            bool b2 = m_ListKindID[eKind][1].Remove(nID);
                            if (!b && !b2)
                            {
                                // Logged as info only when the ID was in neither slot.
                                Debug.Log("[Info] Free Mission Err " + nID);
                            }
                        }
                    }
                }
                else
                { 
                    //增加任务归除地点
                    ArrageMissionWithKindAndID(nID);
                }

                if (nState == 4)
                {
                    // State 4 sets the tip count to 1, which turns HasUnQuestReward true.
                    UpdateNewQuestCount(1);
                }
            }
            else
            {
                Debug.Log("SetQuestState , Invalid quest id : " + nID + " , state : " + nState);
            }
            // The guide check runs for every call, including IDs that are not cached.
            NewGuideData.CheckNewGuideStep(nID, nState);
        }

        //更新任务指标进度
        public static void UpdateQuestTarget(QuestTargetSend pMsgTargetSend, ushort nQuestID)
        {
            if (m_QuestDic.ContainsKey(nQuestID))
            {
                QuestItem tInfo = m_QuestDic[nQuestID];
                if (tInfo != null)
                {
                    bool bUpdateTarget = false;
                    List<QuestTargetSend> tTargetList = tInfo.m_listTarget;
                    for (int i = 0, length = tTargetList.Count; i < length; ++i)
                    {
                        QuestTargetSend t = tTargetList[i];
                        // A target is matched by type and item; only its completion count is
                        // updated.
                        if (t != null && t.m_ntype == pMsgTargetSend.m_ntype && t.m_nItem == pMsgTargetSend.m_nItem)
                        {
                            t.m_nCompleteCount = pMsgTargetSend.m_nCompleteCount;
                            bUpdateTarget = true;
                            break;
                        }
                    }

                    if (bUpdateTarget == false)
                    {
                        // A target not matched is appended as the message object itself, not as a
                        // copy.
                        tInfo.m_listTarget.Add(pMsgTargetSend);
                    }
                }
            }
        }

        //更新任务进度
        public static void UpdateQuestProgress(ushort nQuestID, string strJsonProgress)
        {
            // Unknown IDs are ignored.
            if (m_QuestDic.ContainsKey(nQuestID))
            {//已经存在
                QuestItem tInfo = m_QuestDic[nQuestID];
                tInfo.m_strJsonProgress = strJsonProgress;
            }
        }

        //在已有任务里面
        public static bool ExitQuest(ushort questId)
        {
            return m_QuestDic.ContainsKey(questId);
        }

        //获取所有任务
        public static List<QuestItem> GetQuests(ref List<ushort> needUpdateStateQuest)
        {
            // The same list is passed through so OrderQuestList can add recharge quest IDs to it.
            return OrderQuestList(ref needUpdateStateQuest);
        }

        static List<QuestItem> OrderQuestList(ref List<ushort> needUpdateStateQuest)
        {
            // Copies the values to a new list so callers may reorder it; the order follows the
            // dictionary and is not sorted here.
            QuestItem[] tValuesListInfo = new QuestItem[m_QuestDic.Count];
            m_QuestDic.Values.CopyTo(tValuesListInfo, 0);
            List<QuestItem> sortList = new List<QuestItem>(tValuesListInfo);

            int length = sortList.Count;
            for (int i = 0; i < length; i++)
            {
                QuestItem questItem = sortList[i];
                if (questItem != null)
                {
                    CQuestDocNew questDoc = StaticData.QuestNewMgr.GetQuestByID(questItem.m_nQuestID);
                    if (questDoc != null)
                    {
                        // IDs are added to the caller's list without clearing it first, so earlier
                        // entries stay; a null list skips the recording.
                        if (questDoc.IsRechargeQuest() && null != needUpdateStateQuest)
                        {
                            //如果是充值相关的任务，要记录下来
                            needUpdateStateQuest.Add(questItem.m_nQuestID);
                        }
                    }
                }
                else
                {
                    Debug.LogError("QuestData OrderQuestList failed.CQuestDocNew can not be null.");
                }
            }

            return sortList;
        }

        static List<QuestItem> OrderQuestList(Dictionary<ushort, QuestItem> dic)
        {
            List<QuestItem> sortList = new List<QuestItem>();
            List<ushort> tList = new List<ushort>();
            foreach (ushort nQuestID in dic.Keys)
            {
                tList.Add(nQuestID);
            }

            // Returns the values ordered by ascending quest ID; for example keys {7, 2, 5} give
            // the quests for 2, 5 and 7.
            tList.Sort();
            int nCount = tList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                sortList.Add(dic[tList[i]]);
            }
            return sortList;
        }

        /// <summary>
        /// 进入新线路清除任务
        /// </summary>
        public static void ClearQuestCache()
        {
            // Only the quest cache is cleared; kind lists, completion indexes and subscriptions
            // stay until ClearListData or Clear_KindList runs.
            m_QuestDic.Clear();
        }

        /// <summary>
        /// 更新新任务的信息
        /// </summary>
        /// <param name="questCount"></param>
        public static void UpdateNewQuestCount(ushort questCount)
        {
            // Assigns, not adds, then broadcasts QuestUpdateTips; DONT_REQUIRE_LISTENER allows the
            // broadcast when nothing is listening.
            m_nNewQuestCount = questCount;
            Messenger.Broadcast("QuestUpdateTips", MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// 是否还有未领取的新任务
        /// </summary>
        /// <returns></returns>
        public static bool HasUnQuestReward()
        {
            // True for any count above 0; AddQuest with a list can reset it to 0.
            return m_nNewQuestCount > 0;
        }

        public static void RecvQuestData(byte[] data, bool isLastPack)
        {
            // Chunks are appended in arrival order; the data is parsed only when the last chunk is
            // flagged, then the buffer is emptied for the next transfer.
            CopyToQuestBinData(data, m_QuestBinData);
            if (isLastPack)
            {
                QuestNewDataLoader loader = new QuestNewDataLoader();
                // The whole buffer is handed to the loader as one array, so a partial transfer is
                // never parsed.
                loader.LoadDataFromBuffer(m_QuestBinData.ToArray());
                m_QuestBinData.Clear();
            }
        }

        public static void ClearQuestStaticBinData()
        {
            // Drops any chunks gathered so far without parsing them.
            m_QuestBinData.Clear();
        }

        static void CopyToQuestBinData(byte[] source, List<byte> questBinData)
        {
            // Appends each byte in order to the end of the target list.
            for (int j = 0; j < source.Length; ++j)
            {
                questBinData.Add(source[j]);
            }
        }
        #endregion
        #endregion
    }
}
