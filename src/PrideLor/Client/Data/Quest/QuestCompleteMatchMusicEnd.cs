/*
 * Stores a required music count, read as a uint, and shows it next to the quest item's current
 * target times for index 0.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteMatchMusicEnd : IQuestComplete
    {
        public QuestCompleteMatchMusicEnd()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteMatchMusicEnd();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_MatchMusicEnd;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            MusicCount = xFs.ReadUInt(); 
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_MatchMusicEnd, item.GetTargetTimes(0), MusicCount);
        }

        public override object Value
        {
            get
            {
                return MusicCount;
            }
            set
            {
                // Unboxes directly, so only a boxed uint is accepted; other types throw
                // InvalidCastException.
                MusicCount = (uint)value; 
            }
        }


        /// <summary>
        /// Private auto-property that backs both Load and Value.
        /// </summary>
        private uint MusicCount { get; set; }
    }
}
