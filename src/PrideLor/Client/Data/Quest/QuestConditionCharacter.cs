/*
 * Defines quest conditions about the player's relationships and earlier quests: having a lover,
 * being married, intimacy and a prerequisite quest. Each class reports its Quest_Condition_Type
 * and offers a static Create that QuestConditionFactory registers as a constructor delegate. Load
 * moves the shared XQFileStream past the condition's fields and does not store them.
 */
using UnityEngine;

namespace PrideLor.Client.Data.Quest
{
    public class QuestConditionHasLover : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_HasLover; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Reads one byte and keeps nothing. The read still matters, because every later read
            // from the same stream starts where this one ends.
            xFs.ReadByte();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionHasLover();
        }
    }

    public class QuestConditionHasMarried : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_HasMarried; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Same one-byte read as the lover condition, so both records have the same layout in
            // the stream.
            xFs.ReadByte();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionHasMarried();
        }
    }

    public class QuestConditionIntimacy : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_Intimacy; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Reads an int rather than a byte. Changing the read width here would shift every
            // field read after it.
            xFs.ReadInt();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionIntimacy();
        }
    }

    public class QuestConditionPreQuest : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_PreQuest; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Reads the prerequisite field as an unsigned short.
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionPreQuest();
        }
    }
}
