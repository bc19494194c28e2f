/*
 * Holds one fresher-quest entry decoded from a server buffer, with its normal and VIP rewards, and
 * the client request for the fresher quest list. The server quest-list message decodes these
 * entries one after another from its buffer.
 */
using PrideLor.Client.Data.Quest;
namespace PrideLor.Client.Network.Quest
{
    /// <summary>
    /// 新手任务列表单个信息。
    /// </summary>
    public class CFresherQuestDoc
    {
        /// <summary>
        /// 任务天。
        /// </summary>
        public byte m_nDay;
        public ushort m_QuestID;
        /// <summary>
        /// 任务目标类型。
        /// </summary>
        public byte m_nTargetType;
        /// <summary>
        /// 任务目标数量。
        /// </summary>
        public int m_nTargetTypeCount;
        /// <summary>
        /// 描述。
        /// </summary>
        public string m_QuestDes = string.Empty;
        /// <summary>
        /// 任务奖励。
        /// </summary>
        public RewardItemAndMoney m_RewardItem = new RewardItemAndMoney();
        /// <summary>
        /// 任务奖励 VIP。
        /// </summary>
        public RewardItemAndMoney m_VipRewardItem = new RewardItemAndMoney();

        /// <summary>
        /// Reads day, quest ID, target type, target count and description, then lets the two
        /// pre-created reward objects decode themselves, normal before VIP.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nDay = DataIn.GetByte();
            m_QuestID = DataIn.GetUShort();
            m_nTargetType = DataIn.GetByte();
            m_nTargetTypeCount = DataIn.GetInt();
            m_QuestDes = DataIn.GetPerfixString();
            m_RewardItem.doDecode(DataIn);
            m_VipRewardItem.doDecode(DataIn);
        }
    }

    /// <summary>
    /// 客户端发送新手任务列表。
    /// </summary>
    public class GameMsg_C2S_SendFresherQuest : GameMsgBase
    {
        public GameMsg_C2S_SendFresherQuest()
            : base((ushort)GameMsgType.MSG_C2S_SendFresherQuest)
        {
        }

        /// <summary>
        /// No body is written; the request is identified by its message type alone.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
