/*
 * Holds the client's copy of the beginner quest list as static state shared by every caller.
 * AddQuest rebuilds both the quest table and the doc table from one server message, copying each
 * quest and its targets into new objects keyed by quest ID. After that, SetQuestState and
 * UpdateQuest change only a quest's state and its first target's progress. Readers look quests and
 * docs up by ID, list quests sorted by ID, count quests awaiting reward, or read reward entries
 * from the doc table, so any doc lookup needs AddQuest to have run first.
 */
#region

using System.Collections.Generic;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Quest;

#endregion

namespace PrideLor.Client.Logic.Quest
{
    public class FresherQuestData
    {
        public static bool m_bIsOpen = false;
        public static string m_strError = string.Empty;
        /// <summary>
        /// Quest ID the server reports as current; HasDoingCur uses it as an upper bound on quest
        /// IDs.
        /// </summary>
        public static ushort m_CurrentQuest = 0;
        /// <summary>
        /// Quest progress keyed by quest ID, rebuilt on each AddQuest and changed in place by
        /// SetQuestState and UpdateQuest.
        /// </summary>
        private static Dictionary<ushort, QuestItem> mFresherQuestInfo = new Dictionary<ushort, QuestItem>();
        /// <summary>
        /// Per-quest doc records, including the normal and VIP reward entries read by
        /// GetQuestRewards; rebuilt in the same AddQuest call as the quest table.
        /// </summary>
        private static Dictionary<ushort, CFresherQuestDoc> mDicFresherDoc = new Dictionary<ushort, CFresherQuestDoc>();
        /// <summary>
        ///     增加任务列表
        /// </summary>
        /// <param name="msgList"></param>
        public static void AddQuest(GameMsg_S2C_SendFresherQuest msgList)
        {
            // A null message, such as the result of a failed as-cast in the handler, leaves all
            // existing state untouched.
            if (msgList == null)
                return;

            // Clearing first makes each message a full replacement, so quests missing from it
            // disappear.
            mFresherQuestInfo.Clear();
            m_strError = string.Empty;

            m_bIsOpen = msgList.m_bIsOpen;
            m_strError = msgList.m_strError;
            m_CurrentQuest = msgList.m_bCurrentQuestID;

            for (int i = 0; i < msgList.m_questList.Count; i++)
            {
                QuestInfo item = msgList.m_questList[i];
                QuestItem qitem = new QuestItem();
                qitem.m_nQuestID = item.m_nQuestID;
                qitem.m_nType = item.m_nType;
                qitem.m_strName = item.m_strName;
                qitem.m_nState = item.m_nState;
                qitem.m_strDes = item.m_strDes;
                // Only the first m_nTargetCount entries of the received list are read, and null
                // entries are skipped, so a quest can hold fewer targets than that count.
                for (int j = 0; j < item.m_nTargetCount; j++)
                {
                    QuestTargetSend target = item.m_listTarget[j];
                    if (target != null)
                    {
                        // Targets are copied into new objects, so later progress edits here change
                        // these copies and not the message's own target objects.
                        QuestTargetSend targetTemp = new QuestTargetSend();
                        targetTemp.m_ntype = target.m_ntype;
                        targetTemp.m_nItem = target.m_nItem;
                        targetTemp.m_nRequireCount = target.m_nRequireCount;
                        targetTemp.m_nCompleteCount = target.m_nCompleteCount;
                        qitem.m_listTarget.Add(targetTemp);
                    }
                }
                qitem.m_nMoney = item.m_nMoney;
                qitem.m_nExp = item.m_nExp;
                // A quest ID that appears twice in one message keeps the later entry.
                if (!mFresherQuestInfo.ContainsKey(qitem.m_nQuestID))
                {
                    mFresherQuestInfo.Add(qitem.m_nQuestID, qitem);
                }
                else
                {
                    mFresherQuestInfo[qitem.m_nQuestID] = qitem;
                }

            }

            AddQuestDocData(msgList.mListQuestDoc);
        }

        private static void AddQuestDocData(List<CFresherQuestDoc> freshDoc)
        {
            mDicFresherDoc.Clear();
            // Same replace-then-fill rule as the quests: the table is emptied, and a repeated
            // quest ID keeps the last doc.
            for (int i = 0; i < freshDoc.Count; i++)
            {
                if (!mDicFresherDoc.ContainsKey(freshDoc[i].m_QuestID))
                {
                    mDicFresherDoc.Add(freshDoc[i].m_QuestID, freshDoc[i]);
                }
                else
                { 
                    mDicFresherDoc[freshDoc[i].m_QuestID] = freshDoc[i];
                }
            }
        }

        public static CFresherQuestDoc GetQuestDocByID(ushort nID)
        {
            // Returns null for an unknown ID, so callers must check the result.
            if (mDicFresherDoc.ContainsKey(nID))
                return mDicFresherDoc[nID];
            return null;
        }

        public static QuestItem GetQuestByID(ushort nID)
        {
            if (mFresherQuestInfo.ContainsKey(nID))
                return mFresherQuestInfo[nID];
            return null;
        }

        /// <summary>
        /// Stores the given state and, when the quest has targets, marks only the first target as
        /// done by copying its required count into its complete count. Unknown IDs are ignored.
        /// </summary>
        public static void SetQuestState(ushort nID, byte nState)
        {
            if (mFresherQuestInfo.ContainsKey(nID))
            {
                QuestItem quest = mFresherQuestInfo[nID];
                quest.m_nState = nState;
                if (quest.m_listTarget.Count > 0)
                {
                    quest.m_listTarget[0].m_nCompleteCount = quest.m_listTarget[0].m_nRequireCount;
                }
            }
        }

        public static void UpdateQuest(ushort nID, int CompleteCount)
        {
            if (mFresherQuestInfo.ContainsKey(nID))
            {
                QuestItem quest = mFresherQuestInfo[nID];
                
                // State comes from the first target alone. With a required count of 5, a
                // CompleteCount of 7 stores 5 and UnAward, while 3 stores 3 and Doing. A quest
                // without targets ends up with None.
                QuestState state = QuestState.None;
                if (quest.m_listTarget.Count > 0)
                {
                    if (CompleteCount >= quest.m_listTarget[0].m_nRequireCount)
                    {
                        quest.m_listTarget[0].m_nCompleteCount = quest.m_listTarget[0].m_nRequireCount;
                        state = QuestState.UnAward;
                    }
                    else
                    {
                        quest.m_listTarget[0].m_nCompleteCount = (uint)CompleteCount;
                        state = QuestState.Doing;
                    }
                }
                quest.m_nState = (byte)state;
            }
        }


        /// <summary>
        ///     获取能显示任务
        /// </summary>
        /// <returns></returns>
        public static List<QuestItem> GetQuests()
        {
            List<QuestItem> list = OrderQuestList(mFresherQuestInfo);
            return list;
        }
        /// <summary>
        ///     按任务ID排序
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        private static List<QuestItem> OrderQuestList(Dictionary<ushort, QuestItem> dic)
        {
            List<QuestItem> quesrtList = new List<QuestItem>();
            List<ushort> listKey = new List<ushort>();
            foreach (ushort id in dic.Keys)
            {
                listKey.Add(id);
            }
            // Dictionary enumeration order isn't defined, so the keys are sorted ascending: keys
            // 3, 1, 2 give quests 1, 2, 3. The list holds the same QuestItem objects as the table.
            listKey.Sort();
            for (int i = 0, len = listKey.Count; i < len; i++)
            {
                quesrtList.Add(dic[listKey[i]]);
            }
            return quesrtList;
        }

        public static void ClearFresherQuestData()
        {
            // m_strError and m_CurrentQuest keep their previous values.
            m_bIsOpen = false;
            mFresherQuestInfo.Clear();
            mDicFresherDoc.Clear();
        }

        public static int GetUnAwardCount()
        {
            int count = 0;

            foreach (QuestItem item in mFresherQuestInfo.Values)
            {
                if (item.m_nState == (byte)QuestState.UnAward)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 查找当前任务及之前是否有进行中的任务
        /// </summary>
        /// <returns></returns>
        public static bool HasDoingCur()
        {
            foreach (QuestItem item in mFresherQuestInfo.Values)
            {
                // With m_CurrentQuest 5, a Doing quest 3 returns true, while a Doing quest 7 is
                // ignored.
                if (item.m_nQuestID <= m_CurrentQuest && item.m_nState == (byte)QuestState.Doing)
                    return true;
            }
            return false;
        }

        public static List<PrideLor.Client.Network.RewardItemAndMoney> GetQuestRewards(QuestItem qItem)
        {
            List<PrideLor.Client.Network.RewardItemAndMoney> list = new List<PrideLor.Client.Network.RewardItemAndMoney>();
            // The dictionary indexer throws KeyNotFoundException when no doc exists for the quest
            // ID.
            PrideLor.Client.Network.RewardItemAndMoney reward = mDicFresherDoc[qItem.m_nQuestID].m_RewardItem;
            PrideLor.Client.Network.RewardItemAndMoney vipReward = mDicFresherDoc[qItem.m_nQuestID].m_VipRewardItem;
            // The normal reward is always at index 0 and the VIP reward at index 1.
            list.Add(reward);
            list.Add(vipReward);
            return list;
        }
    }
}
