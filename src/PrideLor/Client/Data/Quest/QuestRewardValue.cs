/*
 * Holds one numeric quest reward. QuestRewardFactory passes in the reward type, Load reads a
 * single uint, and Value hands that number out boxed.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// A numeric reward (experience, money, points, medal ID...): one uint.
    /// </summary>
    public class QuestRewardValue : IQuestReward
    {
        private Quest_Reward_Type m_Type;
        private uint m_nValue;

        public QuestRewardValue(Quest_Reward_Type type)
        {
            m_Type = type;
        }

        public override Quest_Reward_Type RewardType
        {
            get { return m_Type; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_nValue = xFs.ReadUInt();
        }

        public override object Value
        {
            // The cast unboxes, so the value set must be a boxed uint; any other boxed type, even
            // an int, throws InvalidCastException.
            set { m_nValue = (uint)value; }
            get { return m_nValue; }
        }
    }
}
