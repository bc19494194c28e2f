using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// Base for one reward of a quest. Each subclass's Load must consume exactly its own bytes.
    /// </summary>
    public abstract class IQuestReward
    {
        protected IQuestReward()
        {
        }

        public virtual Quest_Reward_Type RewardType
        {
            get { return Quest_Reward_Type.Quest_Reward_None; }
        }

        public virtual void Load(XQFileStream xFs)
        {
        }

        /// <summary>
        /// The amount of a numeric reward; rewards without one throw.
        /// </summary>
        public virtual object Value
        {
            set { throw new System.NotImplementedException(); }
            get { throw new System.NotImplementedException(); }
        }
    }
}
