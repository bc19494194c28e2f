/*
 * Plain data types for quest state. QuestItem carries a quest's fields, its targets with progress
 * counts, and a JSON progress string it can query by key. QuestGroup reads one group's ID and name
 * from a stream for the quest header.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;
using UnityEngine;

namespace PrideLor.Client.Data.Quest
{
    public class QuestTargetSend
    {
        public byte         m_ntype;
        //CONDITION
        public uint 		m_nItem;
        public uint 		m_nRequireCount;		//用来获取碎片（需求）
        //PROGRESS
        public uint			m_nCompleteCount;		//进度（条件）
    }

    public class QuestReward
    {
        public short	m_nItemID;
        public short	m_nCount;
        public int		m_nItemValdeTime;
    }

    public class QuestItem
    {
        public ushort m_nQuestID;            // 任务ID
        public byte m_nType;                 // 任务类型
        public string m_strName;             // 任务名字，最长64字节
        public byte m_nState;                // 状态
        public string m_strDes;              // 任务描述，最长255字节
        public uint m_nMoney;                // 奖励金钱
        public uint m_nExp;                  // 奖励经验
        public int m_nCurCount;	             // 当前完成次数
        public long m_nCountDown;	         // 倒计时

        // 完成目标
        public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();

        //Json进度
        public string m_strJsonProgress = string.Empty;

        public uint GetTargetTimes(uint id)
        {
            // Returns the complete count of the first target whose m_nItem equals id. The result
            // is 0 both when nothing matches and when the real count is zero. Null targets are
            // logged and skipped.
            int count = m_listTarget.Count;
            for (int i = 0; i < count; i++)
            {
                QuestTargetSend current = m_listTarget[i];
                if (current != null)
				{
					if (current.m_nItem == id)
					{
						return current.m_nCompleteCount;
					}
				}
				else
				{
					Debug.LogError("QuestItem GetTargetTimes failed.QuestTargetSend can not be null.");
				}
            }

            return 0;
        }

        /// <summary>
        /// 根据key值,获取进度节点
        /// </summary>
        public IJsonNode GetJsonNode(string key)
        {
            IJsonNode node = null;

            // Parses the whole progress string on every call. If the result is not a JSON object,
            // or the object lacks the key, null is returned.
            JsonNode_Object root = Json.Parse(m_strJsonProgress) as JsonNode_Object;
            if (root != null)
            {
                if (root.ContainsKey(key))
                {
                    node = root[key];
                }
            }

            return node;
        }

        public int GetCompleteCount(string key)
        {
            int count = 0;

            IJsonNode child = GetJsonNode(key);
            if (child != null)
            {
                //先判断是否，数字类型
                JsonNode_ValueNumber value = child as JsonNode_ValueNumber;
                // Only number nodes count, converted through JsonNode_ValueNumber's explicit int
                // cast. A missing key, or a string, object or other node, yields 0.
                if (value != null)
                {
                    count = (int)value;
                }
            }

            return count;
        }
    }

    public class QuestGroup
    {
        public ushort nGroupID;
        public string strGroupName;

        public void ReadDoc(XQFileStream pFs)
        {
            // Reads the ID as a ushort, then the name, which is the layout LoadHeader expects for
            // each group.
            pFs.ReadUShort(ref nGroupID);
            strGroupName = pFs.ReadString();
        }
    }
}
