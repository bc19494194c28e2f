/*
 * Defines the remaining quest conditions: charge version, fashion value, and several magic lamp,
 * lantern and parclose conditions. Each class follows the same shape: ConditionType returns its
 * own enum member, Create returns a new instance for QuestConditionFactory's registry, and Load
 * reads that condition's fields from the XQFileStream in a fixed order without storing them. Only
 * the field types differ between classes, a single bool, one unsigned short, or two unsigned
 * shorts, and each must match the stored layout so that the next record is read from the right
 * position.
 */
namespace PrideLor.Client.Data.Quest
{
    public class QuestConditionChargeVersion : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_ChargeVersion; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // The local only receives the value through the ref parameter. The read is there to
            // advance the stream.
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            // Returns a new object on every call, so conditions built from separate records never
            // share an instance.
            return new QuestConditionChargeVersion();
        }
    }

    public class QuestConditionFashionValue : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            // This enum member has no Quest_Condition_ prefix. The factory's Create compares this
            // value with the key the class was registered under, so both places must name the same
            // member.
            get { return Quest_Condition_Type.FashionValue; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Fashion value is read as an unsigned short.
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionFashionValue();
        }
    }

    public class QuestConditionMagicLampDance : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            // The lantern, magic lamp and parclose types below also use members without a prefix.
            // They must match the keys used in QuestConditionFactory's constructor exactly.
            get { return Quest_Condition_Type.MagicLampDance; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionMagicLampDance();
        }
    }

    public class QuestConditionLanternBuyVit : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.LanternBuyVit; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // The three Vit conditions in a row (buy, cost, get) each read a single bool, so their
            // records have the same size.
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLanternBuyVit();
        }
    }

    public class QuestConditionLanternCostVit : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.LanternCostVit; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLanternCostVit();
        }
    }

    public class QuestConditionLanternGetVit : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.LanternGetVit; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLanternGetVit();
        }
    }

    public class QuestConditionActivedMainlineParclose : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.ActivedMainlineParclose; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Both activation conditions read one unsigned short.
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionActivedMainlineParclose();
        }
    }

    public class QuestConditionActivedMagicLampShop : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.ActivedMagicLampShop; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionActivedMagicLampShop();
        }
    }

    public class QuestConditionPassMianlineParclose : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.PassMianlineParclose; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Passing a mainline parclose reads one unsigned short, while the theme variant below
            // reads two.
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionPassMianlineParclose();
        }
    }

    public class QuestConditionPassThemeParclose : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.PassThemeParclose; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // First of two unsigned shorts. The two reads must stay in this order and must both
            // happen, or the next record starts one field early.
            xFs.ReadUShort();
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionPassThemeParclose();
        }
    }

    public class QuestConditionLanternTenChallenge : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.LanternTenChallenge;  }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // The ten-challenge conditions and the dust conditions that follow use the same
            // single-bool layout as the Vit conditions.
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLanternTenChallenge();
        }
    }

    public class QuestConditionLanternBuyTenChallenge : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.LanternBuyTenChallenge; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLanternBuyTenChallenge();
        }
    }

    public class QuestConditionLanternGetDust : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.LanternGetDust; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLanternGetDust();
        }
    }

    public class QuestConditionLanternCostDust : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.LanternCostDust; }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            bool b = false;
            xFs.ReadBool(ref b);
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLanternCostDust();
        }
    }

    public class QuestConditionLanternHasStar : IQuestCondition
    {
        public override Quest_Condition_Type ConditionType
        {
            // The star condition differs from the other lantern conditions: it reads an unsigned
            // short, not a bool.
            get { return Quest_Condition_Type.LanternHasStar;  }
        }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // Reading a bool here instead would misalign whatever is read next from the stream.
            xFs.ReadUShort();
        }

        public static IQuestCondition Create()
        {
            return new QuestConditionLanternHasStar();
        }
    }
}
