/*
 * Quest goals that count toward a uint target, most of them built on QuestCompleteJsonCount. That
 * base reads the target in Load and, when text is asked for, parses the quest item's JSON progress
 * string and looks up the goal's key to find how far the player has come. Subclasses only choose
 * the kind tag, the text pattern and, for some, that key; the ones that give no key always show 0
 * progress. QuestCompleteFashionValue stands apart: it reads the same uint target, but its text
 * takes the current value from the caller instead of from JSON.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// Base for the count goals: one uint target; the progress is read from the JSON key of the
    /// goal, or is 0 for goals without a key. The text gets the progress, then the target.
    /// </summary>
    public abstract class QuestCompleteJsonCount : IQuestComplete
    {
        /// <summary>
        /// Target read by Load; it becomes the second argument, {1}, of the text.
        /// </summary>
        private uint m_Num;

        /// <summary>
        /// Null by default, which makes GetCompleteString skip the JSON entirely; subclasses that
        /// override it name the field of the progress object to read.
        /// </summary>
        protected virtual string JsonKey
        {
            get { return null; }
        }

        /// <summary>
        /// Pattern with {0} for the progress and {1} for the target; every concrete subclass has to
        /// supply one.
        /// </summary>
        protected abstract string Format
        {
            get;
        }

        public override void Load(XQFileStream xFs)
        {
            // The whole goal record is one uint; no subclass overrides Load, so none of them reads
            // anything more.
            m_Num = xFs.ReadUInt();
        }

        public override object Value
        {
            get { return m_Num; }
            // Needs a boxed uint; a boxed int throws InvalidCastException on unboxing.
            set { m_Num = (uint)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Stays 0 when the key is null, the item is null, the parsed JSON is not an object,
            // the key is absent or its value is not a number.
            int nNum = 0;
            string strKey = JsonKey;
            if (strKey != null && item != null)
            {
                // Parsed again on every call, so the text follows the item's current
                // m_strJsonProgress; a top-level array or plain value fails the as-cast and leaves
                // 0.
                JsonNode_Object jsonObj = Json.Parse(item.m_strJsonProgress) as JsonNode_Object;
                if (jsonObj != null && jsonObj.ContainsKey(strKey))
                {
                    // A key that holds a string or some other non-number node gives null here, so
                    // the progress stays 0 instead of throwing.
                    JsonNode_ValueNumber count = jsonObj[strKey] as JsonNode_ValueNumber;
                    if (count != null)
                    {
                        // Uses the number node's explicit conversion to int.
                        nNum = (int)(count);
                    }
                }
            }
            // Example: progress JSON that maps this goal's key to 3, with a loaded target of 10,
            // passes 3 and then 10 to the pattern.
            return string.Format(Format, nNum, m_Num);
        }
    }

    /// <summary>
    /// No JsonKey override, so the progress shown is always 0 and only the target changes between
    /// quests.
    /// </summary>
    public class QuestCompleteLanternChallenge : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternChallenge();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternChallenge; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_LanternChallenge; }
        }
    }

    /// <summary>
    /// Progress comes from the jsonKey_MagicLamp_BuyVit field of the item's JSON.
    /// </summary>
    public class QuestCompleteLanternBuyVit : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternBuyVit();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternBuyVit; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_MagicLamp_BuyVit; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_LanternBuyVit; }
        }
    }

    /// <summary>
    /// No key: the progress in the text is always 0.
    /// </summary>
    public class QuestCompleteLanternUnlockShop : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternUnlockShop();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternUnlockShop; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_UnlockShop; }
        }
    }

    /// <summary>
    /// No key, so the progress stays 0 whatever the item's JSON holds.
    /// </summary>
    public class QuestCompletePassMainlineParlose : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompletePassMainlineParlose();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.PassMainlineParlose; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_PassMainlineParlose; }
        }
    }

    /// <summary>
    /// Reads its progress from jsonKey_MagicLamp_PlayMainlineParlose.
    /// </summary>
    public class QuestCompletePlayMainlineParlose : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompletePlayMainlineParlose();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.PlayMainlineParlose; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_MagicLamp_PlayMainlineParlose; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_PlayMainlineParlose; }
        }
    }

    /// <summary>
    /// No key; the progress shown is 0.
    /// </summary>
    public class QuestCompletePassThemeParlose : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompletePassThemeParlose();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.PassThemeParlose; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_PassThemeParlose; }
        }
    }

    /// <summary>
    /// Reads its progress from jsonKey_MagicLamp_PlayThemeParlose.
    /// </summary>
    public class QuestCompletePlayThemeParlose : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompletePlayThemeParlose();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.PlayThemeParlose; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_MagicLamp_PlayThemeParlose; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_PlayThemeParlose; }
        }
    }

    /// <summary>
    /// No key; only the target is meaningful in its text.
    /// </summary>
    public class QuestCompleteRubMagicLamp : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteRubMagicLamp();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.RubMagicLamp; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_RubMagicLamp; }
        }
    }

    /// <summary>
    /// Progress comes from jsonKey_MagicLampGetDust.
    /// </summary>
    public class QuestCompleteLanternGetDust : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternGetDust();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternGetDust; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_MagicLampGetDust; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_LanternGetDust; }
        }
    }

    /// <summary>
    /// Progress comes from jsonKey_MagicLampCostDust.
    /// </summary>
    public class QuestCompleteLanternCostDust : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternCostDust();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternCostDust; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_MagicLampCostDust; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_LanternCostDust; }
        }
    }

    /// <summary>
    /// Key jsonKey_MagicLampTenChallenge, pattern cs_LanternUseTenTimes.
    /// </summary>
    public class QuestCompleteLanternTenChallenge : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternTenChallenge();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternTenChallenge; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_MagicLampTenChallenge; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_LanternUseTenTimes; }
        }
    }

    /// <summary>
    /// Key jsonKey_MagicLamp_BuyTenChallenge, pattern cs_LanternBuyTenTimes.
    /// </summary>
    public class QuestCompleteLanternBuyTenChallenge : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternBuyTenChallenge();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternBuyTenChallenge; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_MagicLamp_BuyTenChallenge; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_LanternBuyTenTimes; }
        }
    }

    /// <summary>
    /// Progress comes from jsonKey_MagicLampCostVit.
    /// </summary>
    public class QuestCompleteLanternCostVit : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteLanternCostVit();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.LanternCostVit; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_MagicLampCostVit; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_LanternCostVit; }
        }
    }

    /// <summary>
    /// Progress comes from jsonKey_FairyLand.
    /// </summary>
    public class QuestCompleteFairyLand : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteFairyLand();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_FairyLand; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_FairyLand; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_FairyLand; }
        }
    }

    /// <summary>
    /// Progress comes from jsonKey_FairyBuyCount.
    /// </summary>
    public class QuestCompleteFairyBuyCount : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteFairyBuyCount();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_FairyBuyCount; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_FairyBuyCount; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_FairyBuyCount; }
        }
    }

    /// <summary>
    /// Progress comes from jsonKey_FairyPassStage.
    /// </summary>
    public class QuestCompleteFairyPassStage : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteFairyPassStage();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_FairyPassStage; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_FairyPassStage; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_FairyPassStage; }
        }
    }

    /// <summary>
    /// Reads progress from jsonKey_DanceGroupMoneyFire and formats it with
    /// cs_FairyDanceGroupMoneyFire.
    /// </summary>
    public class QuestCompleteDanceGroupMoneyFire : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupMoneyFire();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_DanceGroupMoneyFire; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_DanceGroupMoneyFire; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_FairyDanceGroupMoneyFire; }
        }
    }

    /// <summary>
    /// Reads progress from jsonKey_DanceGroupMBFire and formats it with cs_FairyDanceGroupMBFire.
    /// </summary>
    public class QuestCompleteDanceGroupMBFire : QuestCompleteJsonCount
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupMBFire();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_DanceGroupMBFire; }
        }

        protected override string JsonKey
        {
            get { return CompleteString.Instance.jsonKey_DanceGroupMBFire; }
        }

        protected override string Format
        {
            get { return CompleteString.Instance.cs_FairyDanceGroupMBFire; }
        }
    }

    /// <summary>
    /// Goal of a fashion value: one uint target. The caller gives the player's current value.
    /// </summary>
    public class QuestCompleteFashionValue : IQuestComplete
    {
        /// <summary>
        /// Target read by Load; it becomes {1} of the fashion text.
        /// </summary>
        private uint m_Num;

        public static IQuestComplete Create()
        {
            return new QuestCompleteFashionValue();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.FashionValue; }
        }

        /// <summary>
        /// Same single uint read as the JSON count goals.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_Num = xFs.ReadUInt();
        }

        public override object Value
        {
            get { return m_Num; }
            // Needs a boxed uint; any other boxed type throws on unboxing.
            set { m_Num = (uint)value; }
        }

        /// <summary>
        /// Not an override: GetCompleteString is not replaced here, so callers have to call this
        /// method to get the current and target values. For example, a current value of 120 and a
        /// target of 500 give {0}=120 and {1}=500.
        /// </summary>
        public string GetCompleteStringEx(uint nCurValue)
        {
            return string.Format(CompleteString.Instance.cs_FashionValueCount, nCurValue, m_Num);
        }
    }
}
