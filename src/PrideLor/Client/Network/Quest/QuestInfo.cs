/*
 * Plain data holder for one quest's progress. The fresher-quest decoder fills its ID, state,
 * target count, target list and progress string, adding one target per counted entry. It leaves
 * the other fields at their defaults, so name and description stay null.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Quest;

namespace PrideLor.Client.Network.Quest
{
    public class QuestInfo
    {
        public ushort m_nQuestID;
        public byte m_nType;
        public string m_strName;
        public byte m_nState;
        public string m_strDes;
        public byte m_nTargetCount;

        public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();
        public List<QuestReward> m_listReward = new List<QuestReward>();
        public List<QuestReward> m_listChioce = new List<QuestReward>();
        
        public string m_strJsonProgress = string.Empty;

        public uint m_nMoney;
        public uint m_nExp;
        public byte m_nRewardCount;

        public byte m_nChioceCount;
    }
}
