/*
 * Song sub-conditions of a quest goal, one class per Quest_Complete_Type kind, all built the same
 * way. A static Create returns a fresh instance whose field holds its default, Load then reads
 * that kind's single field from the quest data stream, and Value exposes the field boxed as object
 * for code that handles any goal kind. GetCompleteString puts the field into the matching text
 * pattern from CompleteString.Instance. The QuestItem argument is never read, so the text depends
 * only on the loaded value. Each instance's own field is its only state, so Load has to run first,
 * or Value and the text show 0 or false.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// Song sub-condition Music_Complete_Diff: one ushort.
    /// </summary>
    public class MusicCompleteDiff : IQuestComplete
    {
        /// <summary>
        /// Stays 0 from construction until Load sets it; both Value and the text read this one
        /// field.
        /// </summary>
        private ushort m_Value;

        /// <summary>
        /// Returns the new instance typed as the base IQuestComplete, so callers get a goal object
        /// without naming this class; nothing is read until Load is called on it.
        /// </summary>
        public static IQuestComplete Create()
        {
            return new MusicCompleteDiff();
        }

        /// <summary>
        /// Kind tag for this class; each class in this group returns a different
        /// Quest_Complete_Type member, so no two of them share a tag.
        /// </summary>
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Diff; }
        }

        /// <summary>
        /// Reads one ushort and nothing else; reading more or less here would move the stream
        /// position that every following read starts from.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            // Unboxing needs a boxed ushort exactly: a boxed int such as (object)5 throws
            // InvalidCastException instead of being converted.
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Only placeholder {0} is filled, with the loaded value; with 3 loaded the text is the
            // same for every quest item passed in, since item is unused.
            return string.Format(CompleteString.Instance.cs_MusicDiff, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_SceneHuman: one ushort.
    /// </summary>
    public class MusicCompleteSceneHuman : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteSceneHuman();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_SceneHuman; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Same single ushort read as the difficulty goal; only the tag and the text pattern
            // differ.
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The loaded number goes into {0} of cs_MusicPlayerCount unchanged.
            return string.Format(CompleteString.Instance.cs_MusicPlayerCount, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_SceneFriend: one ushort.
    /// </summary>
    public class MusicCompleteSceneFriend : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteSceneFriend();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_SceneFriend; }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort, matching the layout of the other ushort goals in this group.
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicFriendCount, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_HasLover: one bool.
    /// </summary>
    public class MusicCompleteHasLover : IQuestComplete
    {
        /// <summary>
        /// Bool field, so it starts as false rather than 0 until Load runs.
        /// </summary>
        private bool m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteHasLover();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_HasLover; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Uses ReadBoolEx rather than ReadUShort, so this record follows that reader's layout;
            // changing the read call would misplace every later read.
            m_Value = xFs.ReadBoolEx();
        }

        public override object Value
        {
            get { return m_Value; }
            // Needs a boxed bool; a boxed number such as (object)1 throws InvalidCastException on
            // unboxing.
            set { m_Value = (bool)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            // string.Format writes a bool as True or False, so {0} receives that word rather than
            // 1 or 0.
            return string.Format(CompleteString.Instance.cs_MusicHasLover, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_DanceGroup: one ushort.
    /// </summary>
    public class MusicCompleteDanceGroup : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteDanceGroup();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_DanceGroup; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The loaded ushort is shown as is through cs_MusicGroupCount.
            return string.Format(CompleteString.Instance.cs_MusicGroupCount, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_Rank: one ushort.
    /// </summary>
    public class MusicCompleteRank : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteRank();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Rank; }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort; the same read shape as the difficulty goal.
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicRank, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_EvalLevel: one ushort.
    /// </summary>
    public class MusicCompleteEvalLevel : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteEvalLevel();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_EvalLevel; }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort, shown later through cs_MusicEvalLevel.
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicEvalLevel, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_Free: one bool.
    /// </summary>
    public class MusicCompleteFree : IQuestComplete
    {
        private bool m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteFree();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Free; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Bool read through ReadBoolEx, as for the other two bool goals in this group.
            m_Value = xFs.ReadBoolEx();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (bool)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            // As with the other bool goals, {0} gets True or False.
            return string.Format(CompleteString.Instance.cs_MusicFree, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_Team: one bool.
    /// </summary>
    public class MusicCompleteTeam : IQuestComplete
    {
        private bool m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteTeam();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Team; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Same bool read as the other two bool goals.
            m_Value = xFs.ReadBoolEx();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (bool)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicTeam, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_Score: one uint.
    /// </summary>
    public class MusicCompleteScore : IQuestComplete
    {
        /// <summary>
        /// The only uint field in this group, so it can hold values above 65535 that the ushort
        /// goals cannot.
        /// </summary>
        private uint m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteScore();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Score; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads a uint through ReadUInt, a different read from every other class in this
            // group; it must stay a uint read to keep later records aligned.
            m_Value = xFs.ReadUInt();
        }

        public override object Value
        {
            get { return m_Value; }
            // Unboxing needs a boxed uint; a boxed ushort or int throws even when the number would
            // fit.
            set { m_Value = (uint)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicScore, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_Perfect: one ushort.
    /// </summary>
    public class MusicCompletePerfect : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompletePerfect();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Perfect; }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort, same read as the other ushort goals.
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicPerfect, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_ConPerfect: one ushort.
    /// </summary>
    public class MusicCompleteConPerfect : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteConPerfect();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_ConPerfect; }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort.
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicConPerfect, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_Combo: one ushort.
    /// </summary>
    public class MusicCompleteCombo : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteCombo();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Combo; }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort, shown later through cs_MusicCombo.
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicCombo, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_MissMax: one ushort.
    /// </summary>
    public class MusicCompleteMissMax : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteMissMax();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_MissMax; }
        }

        public override void Load(XQFileStream xFs)
        {
            // One ushort; the text pattern receives it unchanged.
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MusicMissMax, m_Value);
        }
    }

    /// <summary>
    /// Song sub-condition Music_Complete_Model: one ushort.
    /// </summary>
    public class MusicCompleteModel : IQuestComplete
    {
        private ushort m_Value;

        public static IQuestComplete Create()
        {
            return new MusicCompleteModel();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Model; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Value = xFs.ReadUShort();
        }

        public override object Value
        {
            get { return m_Value; }
            set { m_Value = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The stored number is placed into cs_MusicModel directly; it is not looked up in any
            // table here.
            return string.Format(CompleteString.Instance.cs_MusicModel, m_Value);
        }
    }
}
