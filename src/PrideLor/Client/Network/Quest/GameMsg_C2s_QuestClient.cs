/*
 * Defines client quest requests for fetching the quest list, accepting a quest, claiming a reward
 * and marking a quest as read. The list request has no body; the others write the quest ID as an
 * unsigned short, and the reward claim then appends the chosen item.
 */
using PrideLor.Client.Data.Quest;
namespace PrideLor.Client.Network.Quest
{
    public class GameMsg_C2S_GetQuestList : GameMsgBase
    {
        public GameMsg_C2S_GetQuestList()
            : base((ushort)GameMsgType.MSG_C2S_GetQuestList)
        {
        }

        /// <summary>
        /// Sends no payload; the message type is the whole request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_C2S_AcceptQuest : GameMsgBase
    {
        public ushort m_nQuestID;
        public GameMsg_C2S_AcceptQuest()
            : base((ushort)GameMsgType.MSG_C2S_AcceptQuest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nQuestID);
            return true;
        }
    }

    public class GameMsg_C2S_GetReward : GameMsgBase
    {
        public ushort m_nQuestID;
        public ushort m_nChoiceItem;
        public GameMsg_C2S_GetReward()
            : base((ushort)GameMsgType.MSG_C2S_GetQuestReward)
        {
        }

        /// <summary>
        /// The quest ID goes before the chosen-item value, and both are written as unsigned shorts.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nQuestID);
            DataOut.PutUShort(m_nChoiceItem);
            return true;
        }
    }

    public class GameMsg_C2S_HasReadQuest : GameMsgBase
    {
        public ushort m_nQuestID;
        public GameMsg_C2S_HasReadQuest()
            : base((ushort)GameMsgType.MSG_C2S_QuestRead)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nQuestID);
            return true;
        }
    }
}
