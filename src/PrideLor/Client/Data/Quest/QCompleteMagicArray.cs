/*
 * Defines two completion conditions, one for gold and one for MCoin, that each load a required
 * count as a uint and show progress against it. GetCompleteString parses the quest item's JSON
 * progress, takes the number stored under the condition's own key as the current count, and
 * formats current and required counts into that condition's string. For example, progress holding
 * 12 under the gold key with a loaded requirement of 50 fills the gold format with 12 and 50.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteMagicArrayGold : IQuestComplete
    {

        private uint m_Num;

        public QuestCompleteMagicArrayGold()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteMagicArrayGold();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_MagicArrayGold;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Num = xFs.ReadUInt();
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Default shown when the progress text is not a JSON object, lacks the key, or holds a
            // non-number there.
            int nNum = 0;

            JsonNode_Object jsonObj = Json.Parse(item.m_strJsonProgress) as JsonNode_Object;
            if (jsonObj != null)
            {
                string strKey = CompleteString.Instance.jsonKey_MagicArrayGold;

                if (jsonObj.ContainsKey(strKey))
                {
                    JsonNode_ValueNumber count = jsonObj[strKey] as JsonNode_ValueNumber;
                    if (count != null)
                    {
                        nNum = (int)(count);
                    }
                }
            }

            // Passes the current count as argument 0 and the requirement as argument 1.
            return string.Format(CompleteString.Instance.cs_MagicArrayGold, nNum, m_Num);
        }

    }

    public class QuestCompleteMagicArrayMCoin : IQuestComplete
    {
        private uint m_Num;

        public QuestCompleteMagicArrayMCoin()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteMagicArrayMCoin();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_MagicArrayMCoin;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Num = xFs.ReadUInt();
        }

        public override string GetCompleteString(QuestItem item)
        {
            int nNum = 0;

            JsonNode_Object jsonObj = Json.Parse(item.m_strJsonProgress) as JsonNode_Object;
            if (jsonObj != null)
            {
                // Only the key and format differ from the gold variant; the lookup and the default
                // are the same.
                string strKey = CompleteString.Instance.jsonKey_MagicArrayMCoin;

                if (jsonObj.ContainsKey(strKey))
                {
                    JsonNode_ValueNumber count = jsonObj[strKey] as JsonNode_ValueNumber;
                    if (count != null)
                    {
                        nNum = (int)(count);
                    }
                }
            }

            return string.Format(CompleteString.Instance.cs_MagicArrayMCoin, nNum, m_Num);
        }
    }
}
