/*
 * Wraps one CQuestItem as a completion condition. Load has the item read its own fields from the
 * stream, and Value and Item both expose that same object, which the purchase condition reads
 * through Item.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteItem : IQuestComplete
    {
        private CQuestItem m_Item = new CQuestItem(); 

        public QuestCompleteItem()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_Item;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Item.ReadDoc(ref xFs); 
        }

        public override object Value
        {
            get
            {
                return m_Item;
            }
            set
            {
                // Value ignores anything that is not a CQuestItem and keeps the current item,
                // whereas the Item setter also accepts null.
                CQuestItem item = value as CQuestItem;
                if(item != null)
                {
                    m_Item = item;
                }
            }
        }

        public CQuestItem Item
        {
            get
            {
                return m_Item;
            }
            set
            {
                m_Item = value;
            }
        }
    }
}
