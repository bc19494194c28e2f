namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// Start condition whose payload is one ushort, the lowest level, read only to keep the stream aligned.
    /// </summary>
    public class QuestConditionLevelMin : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_LevelMin; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLevelMin();
        }
    }

    /// <summary>
    /// Start condition whose payload is one ushort, the lowest VIP level, read only to keep the stream aligned.
    /// </summary>
    public class QuestConditionVipLevel : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_VipLevel; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionVipLevel();
        }
    }

    /// <summary>
    /// Start condition whose payload is one byte, the sex, read only to keep the stream aligned.
    /// </summary>
    public class QuestConditionSex : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_Sex; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadByte();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionSex();
        }
    }

    /// <summary>
    /// Start condition whose payload is one byte, the constellation, read only to keep the stream aligned.
    /// </summary>
    public class QuestConditionXingZuo : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_XingZuo; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadByte();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionXingZuo();
        }
    }

    /// <summary>
    /// Start condition whose payload is an item record: a uint ID, a ushort count and an int time, read only to keep the stream aligned.
    /// </summary>
    public class QuestConditionObtainItem : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_ObtainItem; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadUInt();
            xFs.ReadUShort();
            xFs.ReadInt();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionObtainItem();
        }
    }

    /// <summary>
    /// Start condition whose payload is an item record: a uint ID, a ushort count and an int time, read only to keep the stream aligned.
    /// </summary>
    public class QuestConditionUseItem : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_UseItem; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadUInt();
            xFs.ReadUShort();
            xFs.ReadInt();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionUseItem();
        }
    }
}
