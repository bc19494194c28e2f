using UnityEngine;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// Builds the reward of a type: item rewards for the two item types, numeric rewards for the
    /// others; null with an error for None and out-of-range types.
    /// </summary>
    public class QuestRewardFactory
    {
        static QuestRewardFactory m_Instance = null;

        public static QuestRewardFactory Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new QuestRewardFactory();
                }
                return m_Instance;
            }
        }

        private QuestRewardFactory()
        {
        }

        public IQuestReward Create(Quest_Reward_Type nType)
        {
            if (nType == Quest_Reward_Type.Quest_Reward_Item)
            {
                return new QuestRewardItem();
            }
            if (nType == Quest_Reward_Type.Quest_VipReward_Item)
            {
                return new QuestVipRewardItem();
            }
            if (nType > Quest_Reward_Type.Quest_Reward_None && nType < Quest_Reward_Type.Quest_Reward_MAX)
            {
                return new QuestRewardValue(nType);
            }
            Debug.LogError("register none questreward create func, Quest_Reward_Type type: " + nType);
            return null;
        }
    }
}
