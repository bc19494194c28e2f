/*
 * Defines the item quest condition. Its Load reads three fields in order, an unsigned int, an
 * unsigned short and an int, and keeps none of them.
 */
namespace PrideLor.Client.Data.Quest
{
    public class QuestConditionItem : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_Item; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadUInt();
            xFs.ReadUShort();
            xFs.ReadInt();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionItem();
        }
    }
}
