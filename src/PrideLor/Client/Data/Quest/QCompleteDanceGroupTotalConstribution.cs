/*
 * Defines three completion conditions that each hold one value read from the stream: an int
 * contribution threshold, an int honor threshold and a string. Each GetCompleteString fills a
 * single-argument format from CompleteString with that value and does not read the quest item's
 * progress, so the text shows no current count. Value exposes the same field for untyped access.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteDanceGroupTotalContribution : IQuestComplete
    {
        private int m_Condition;

        public QuestCompleteDanceGroupTotalContribution()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupTotalContribution();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_DanceGroupTotalContribution;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads by reference straight into the field instead of assigning a returned value.
            xFs.ReadInt(ref m_Condition);
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_TotalContribution, m_Condition);
        }

        public override object Value
        {
            get
            {
                return m_Condition;
            }
            set
            {
                // Unboxes directly, so only a boxed int is accepted; a boxed long or uint throws
                // InvalidCastException.
                m_Condition = (int)value;
            }
        }
    }

    public class QuestCompleteDanceGroupTotalHonor : IQuestComplete
    {
        private int m_nHonor;
    
        public QuestCompleteDanceGroupTotalHonor()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupTotalHonor();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_DanceGroupTotalHonor;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_nHonor);
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_TotalHonor, m_nHonor);
        }

        public override object Value
        {
            get
            {
                return m_nHonor;
            }
            set
            {
                m_nHonor = (int)value;
            }
        }
    }

    public class QuestCompleteOpenWeb : IQuestComplete
    {
        /// <summary>
        /// Starts empty so Value and the format have a non-null string before Load runs.
        /// </summary>
        private string m_strWeb = string.Empty;

        public QuestCompleteOpenWeb()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteOpenWeb();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_OpenWeb;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_strWeb = xFs.ReadString();
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_OpenWeb, m_strWeb);
        }

        public override object Value
        {
            get
            {
                return m_strWeb;
            }
            set
            {
                // ToString accepts any object, so a number is stored as its text; a null value
                // throws NullReferenceException.
                m_strWeb = value.ToString();
            }
        }
    }
}
