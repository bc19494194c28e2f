namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// Base for one start condition of a quest. Each subclass's Load must consume exactly its own
    /// bytes, or every record read after it is misaligned.
    /// </summary>
    public abstract class IQuestCondition
    {
        protected IQuestCondition()
        {
        }

        public virtual Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_None; }
        }

        public virtual void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
        }
    }
}
