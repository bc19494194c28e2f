/*
 * Defines the quest messages exchanged with the server. S2C classes override doDecode to fill
 * public fields from a NetReadBuffer, and C2S classes override doEncode to write fields to a
 * NetWriteBuffer. Most classes also expose a static CreateMsg factory that returns a new instance
 * as GameMsgBase. Each read or write call consumes or emits its field in sequence, so the order of
 * calls in each method is the wire layout and must match the peer exactly. Quest entries and their
 * targets are rebuilt as QuestInfo and QuestTargetSend objects from count-prefixed loops.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Data.Quest;
namespace PrideLor.Client.Network.Quest
{
	/// <summary>
	/// Decodes the full quest list: a 16-bit quest count, then for each quest its id, state, an
	/// 8-bit target count, that many targets, and a progress string.
	/// </summary>
	public class GameMsg_S2C_GetQuestList : GameMsgBase
	{
		public ushort m_nCount;

		public List<QuestInfo> m_questList = new List<QuestInfo>();

		/// <summary>
		/// Passes the message type to GameMsgBase; each class in this file passes a different
		/// GameMsgType.
		/// </summary>
		public GameMsg_S2C_GetQuestList() : base(GameMsgType.MSG_S2C_GetQuestListResult)
		{
		}

		/// <summary>
		/// Static factory returning a fresh instance as GameMsgBase; the other S2C classes below
		/// follow the same pattern.
		/// </summary>
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetQuestList();
		}

		/// <summary>
		/// Clears m_questList before reading so a reused instance holds only this packet's quests;
		/// with a null buffer nothing is read or cleared and true is still returned.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{
				if (this.m_questList != null)
				{
					this.m_questList.Clear();
				}
				this.m_nCount = DataIn.GetUShort();
				for (int i = 0; i < this.m_nCount; i++)
				{
					QuestInfo questInfo = new QuestInfo();
					if (questInfo != null)
					{
						questInfo.m_nQuestID = DataIn.GetUShort();
						questInfo.m_nState = DataIn.GetByte();
						questInfo.m_nTargetCount = DataIn.GetByte();
						// Each target is four fields in order: one type byte and three 32-bit
						// values for item, required count and completed count; a target count of 0
						// skips straight to the progress string.
						for (int j = 0; j < questInfo.m_nTargetCount; j++)
						{
							byte ntype = 0;
							ntype = DataIn.GetByte();
							uint nItem = 0u;
							nItem = DataIn.GetUInt();
							uint nRequireCount = 0u;
							nRequireCount = DataIn.GetUInt();
							uint nCompleteCount = 0u;
							nCompleteCount = DataIn.GetUInt();
							QuestTargetSend questTargetSend = new QuestTargetSend();
							if (questTargetSend != null)
							{
								questTargetSend.m_ntype = ntype;
								questTargetSend.m_nItem = nItem;
								questTargetSend.m_nRequireCount = nRequireCount;
								questTargetSend.m_nCompleteCount = nCompleteCount;
								questInfo.m_listTarget.Add(questTargetSend);
							}
						}
						questInfo.m_strJsonProgress = DataIn.GetPerfixString();
						this.m_questList.Add(questInfo);
					}
				}
			}
			return true;
		}
	}

	public class GameMsg_S2C_AcceptQuestResult : GameMsgBase
	{
		public ushort m_nQuestID;

		public byte m_nResult;
		public byte m_nState;
		public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();

		public string m_strJsonProgress = string.Empty;
		public GameMsg_S2C_AcceptQuestResult() : base(GameMsgType.MSG_S2C_AcceptQuestResult)
		{
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_AcceptQuestResult();
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The target list is emptied even before the buffer is checked, so targets from a
			// previous decode never remain.
			if (null != m_listTarget)
			{
				m_listTarget.Clear();
			}
			if (DataIn != null)
			{
				m_nQuestID = DataIn.GetUShort();
				m_nResult = DataIn.GetByte();
				m_nState = DataIn.GetByte();
				// Unlike the entries in the quest list, the target count here is 16 bits, so up to
				// 65535 targets can follow.
				ushort tmpTargetCount = DataIn.GetUShort();
				for (int i = 0; i < tmpTargetCount; i++)
				{
					QuestTargetSend tmpQuestTargetSend = new QuestTargetSend();
					if (tmpQuestTargetSend != null)
					{
						tmpQuestTargetSend.m_ntype = DataIn.GetByte();
						tmpQuestTargetSend.m_nItem = DataIn.GetUInt();
						tmpQuestTargetSend.m_nRequireCount = DataIn.GetUInt();
						tmpQuestTargetSend.m_nCompleteCount = DataIn.GetUInt();
					}

					m_listTarget.Add(tmpQuestTargetSend);
				}
			}
			m_strJsonProgress = DataIn.GetPerfixString();
			return true;
		}
	}

	public class GameMsg_S2C_GetQuestRewardResult : GameMsgBase
	{
		public ushort m_nQuestID;

		public byte m_nResult;

		public string m_str;

		public GameMsg_S2C_GetQuestRewardResult() : base(GameMsgType.MSG_S2C_GetQuestRewardResult)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{
				this.m_nQuestID = DataIn.GetUShort();
				this.m_nResult = DataIn.GetByte();
				this.m_str = DataIn.GetPerfixString();
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetQuestRewardResult();
		}
	}

	public class GameMsg_S2C_QuestStateChange : GameMsgBase
	{
		public ushort m_nQuestID;

		public byte m_nState;

		public List<QuestTargetSend> m_QuestTargetSend = new List<QuestTargetSend>();

		public string m_strJsonProgress = string.Empty;


		public GameMsg_S2C_QuestStateChange() : base(GameMsgType.MSG_S2C_QuestStateChanged)
		{
		}


		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_nQuestID = DataIn.GetUShort();
			this.m_nState = DataIn.GetByte();
			// The layout matches the accept result without its result byte: id, state, 16-bit
			// target count, targets, then the progress string.
			ushort count = DataIn.GetUShort();
			for (ushort i = 0; i < count; i += 1)
			{
				QuestTargetSend QuestTarget = new QuestTargetSend();
				if (QuestTarget != null)
				{
					QuestTarget.m_ntype = DataIn.GetByte();
					QuestTarget.m_nItem = DataIn.GetUInt();
					QuestTarget.m_nRequireCount = DataIn.GetUInt();
					QuestTarget.m_nCompleteCount = DataIn.GetUInt();
				}

				this.m_QuestTargetSend.Add(QuestTarget);
			}
			this.m_strJsonProgress = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuestStateChange();
		}
	}

	public class GameMsg_S2C_SendQuestStaticBinData : GameMsgBase
	{
		public byte[] m_szBinData;

		public GameMsg_S2C_SendQuestStaticBinData() : base(GameMsgType.MSG_S2C_SendQuestStaticBinData)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The whole payload is one byte block returned by GetFixLenBytes.
			this.m_szBinData = DataIn.GetFixLenBytes();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SendQuestStaticBinData();
		}
	}

	public class GameMsg_S2C_SendQuestNewStaticBinData : GameMsgBase
	{
		public bool m_bLastPack;

		public byte[] m_szBinData;

		public GameMsg_S2C_SendQuestNewStaticBinData() : base(GameMsgType.MSG_S2C_SendQuestNewStaticBinData)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The boolean precedes the byte block on the wire, so these two reads must stay in
			// this order.
			this.m_bLastPack = DataIn.GetBool();
			this.m_szBinData = DataIn.GetFixLenBytes();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SendQuestNewStaticBinData();
		}
	}

	public class GameMsg_C2S_ClientCompleteQuest : GameMsgBase
	{
		public ushort m_QuestID;

		public Quest_Complete_Type m_QuestType = Quest_Complete_Type.Music_Complete_None;

		public uint m_Param1;

		public ushort m_Param2;

		public GameMsg_C2S_ClientCompleteQuest() : base(GameMsgType.MSG_C2S_ClientCompleteQuest)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_QuestID);
			// The body is quest id, the type cast to a 16-bit value, a 32-bit Param1 and a 16-bit
			// Param2; a Quest_Complete_Type value above 65535 would be truncated by the cast.
			DataOut.PutUShort((ushort)m_QuestType);
			DataOut.PutUInt(m_Param1);
			DataOut.PutUShort(m_Param2);
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_C2S_ClientCompleteQuest();
		}
	}

	/// <summary>
	/// Game message client send to server for getting quest state
	/// </summary>
	public class GameMsg_C2S_GetQuestState : GameMsgBase
	{
		/// <summary>
		/// quest ID list which client want to get quests state
		/// </summary>
		public List<ushort> m_QuestIDList = new List<ushort>();

		/// <summary>
		/// Game message client send to server for getting quest state
		/// </summary>
		public GameMsg_C2S_GetQuestState() : base(GameMsgType.MSG_C2S_GetQuestState)
		{
		}


		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The count is cast to ushort, so the list must hold at most 65535 ids for the prefix
			// to match the ids written after it.
			DataOut.PutUShort((ushort)m_QuestIDList.Count);
			for (int index = m_QuestIDList.Count, i = 0; i < index; ++i)
			{
				DataOut.PutUShort(m_QuestIDList[i]);
			}
			return true;
		}
	}

	public class GameMsg_S2C_GetQuestStateRes : GameMsgBase
	{
		public Dictionary<ushort,ushort> m_QuestState = new Dictionary<ushort, ushort>();

		public GameMsg_S2C_GetQuestStateRes() : base(GameMsgType.MSG_S2C_GetQuestStateRes)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			ushort count = DataIn.GetUShort();
			for (ushort i = 0; i < count; i += 1)
			{
				ushort key = DataIn.GetUShort();
				ushort value = DataIn.GetUShort();
 
				// Pairs are read key first, then value; Dictionary.Add throws on a repeated key,
				// so each quest id may appear only once per packet.
				this.m_QuestState.Add(key, value);
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetQuestStateRes();
		}
	}


    public class GameMsg_S2C_AutoPushQuest : GameMsgBase
    {
        public ushort m_nNewQuestCount;

        public GameMsg_S2C_AutoPushQuest()
            : base(GameMsgType.MSG_S2C_AutoPushQuest)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nNewQuestCount = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AutoPushQuest();
        }
    }

    public class GameMsg_S2C_UnRewardQuest : GameMsgBase
    {
        public ushort m_nQuestCount;
        public List<ushort> idList = new List<ushort>();

        public GameMsg_S2C_UnRewardQuest()
            : base(GameMsgType.MSG_S2C_UnRewardQuest)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestCount = DataIn.GetUShort();
            // Reads m_nQuestCount 16-bit ids and appends each to idList in wire order; a count of
            // 0 leaves idList unchanged.
            for (ushort i = 0; i < m_nQuestCount; ++i)
            {
                ushort id = DataIn.GetUShort();
                idList.Add(id);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnRewardQuest();
        }
    }
}
