/*
 * Defines two completion conditions that each load a required count as one uint and show progress
 * against it. GetCompleteString parses the quest item's JSON progress text, reads the current
 * count stored under a condition-specific key, and formats it with the required count. For
 * example, progress holding 3 under the key with m_Num 5 fills the format with 3 and 5. A missing
 * object, a missing key or a non-number value gives a current count of 0.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteClothEffectReplace : IQuestComplete
    {

        /// <summary>
        /// Required total read by Load; passed as the second format argument.
        /// </summary>
        private uint m_Num; 

        public QuestCompleteClothEffectReplace()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteClothEffectReplace();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_ClothEffectReplace;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Num = xFs.ReadUInt();
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Stays 0 unless the progress JSON holds a number under the key.
            int nNum = 0; 

            JsonNode_Object jsonObj = Json.Parse(item.m_strJsonProgress) as JsonNode_Object;
            if(jsonObj != null)
            {
                string strKey = CompleteString.Instance.jsonKey_ClothEffectReplace;

                if(jsonObj.ContainsKey(strKey))
                {
                    JsonNode_ValueNumber count = jsonObj[strKey] as JsonNode_ValueNumber;
                    if(count != null)
                    {
                        // Converts through JsonNode_ValueNumber's cast to int; the stored count is
                        // shown as is, with no clamping to m_Num.
                        nNum = (int)(count);
                    }
                }
            }

            return string.Format(CompleteString.Instance.cs_ClothEffectReplace, nNum, m_Num);
        }

    }

    public class QuestCompleteClothEffectLevelUp : IQuestComplete
    {
        private uint m_Num;

        public QuestCompleteClothEffectLevelUp()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteClothEffectLevelUp();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_ClothEffectLevelUp;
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
            if(jsonObj != null)
            {
                string strKey = CompleteString.Instance.jsonKey_ClothEffectLevelUp;

                if(jsonObj.ContainsKey(strKey))
                {
                    JsonNode_ValueNumber count = jsonObj[strKey] as JsonNode_ValueNumber;
                    if(count != null)
                    {
                        nNum = (int)(count);
                    }
                }
            }

            // Same lookup as the replace condition, but with the level-up key and format string.
            return string.Format(CompleteString.Instance.cs_ClothEffectLevelUp, nNum, m_Num);
        }
    }
}
