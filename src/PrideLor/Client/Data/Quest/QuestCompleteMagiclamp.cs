/*
 * Holds a star count, a chapter name and one more string, and formats all three into the
 * condition's text without consulting the quest item's progress.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteMagiclamp : IQuestComplete
    {
        private ushort m_nStar;

        private string m_strChapterName = string.Empty;

        private string m_strProclose = string.Empty;

        public QuestCompleteMagiclamp()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteMagiclamp();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_Magiclamp;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // The leading uint is read and discarded so the following fields line up with the
            // stream.
            xFs.ReadUInt();
            m_nStar = xFs.ReadUShort();
            m_strChapterName = xFs.ReadString();
            m_strProclose = xFs.ReadString();
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_Magiclamp, m_nStar, m_strChapterName, m_strProclose);
        }
    }
}
