/*
 * Defines the quest conditions tied to dance groups: membership, contribution and group level.
 * Each Load moves past its fields on the XQFileStream, and each static Create matches the
 * CreateQuestCondition delegate that the factory registers.
 */
namespace PrideLor.Client.Data.Quest
{

    public class QuestConditionHasDanceGroup : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_HasDanceGroup; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // ReadBool fills b through its ref parameter. The local exists only to receive that
            // value and is dropped when Load returns.
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionHasDanceGroup();
        }
    }

    public class QuestConditionDanceGroupContribution : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_DanceGroupContribution; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Contribution is read as an int.
            xFs.ReadInt();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionDanceGroupContribution();
        }
    }

    public class QuestConditionDanceGroupLevel : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_DanceGroupLevel; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Level is read as an unsigned short, a narrower type than the int read for
            // contribution. The width must match the stored data or later reads go out of step.
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionDanceGroupLevel();
        }
    }

}
