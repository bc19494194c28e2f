/*
 * Defines the fresher-quest reward exchange: the client request encodes one quest ID, and the
 * server replies with a success message carrying a quest ID or a failure message carrying an error
 * string. A further server message reports a quest's ID, completion count and state. Each decoder
 * reads its fields in wire order and returns true without further checks.
 */
namespace PrideLor.Client.Network.Quest
{
    /// <summary>
    /// 客户端请求领取新手任务奖励。
    /// </summary>
    public class GameMsg_C2S_GetFresherQuestReward : GameMsgBase
    {
        public ushort m_nQuestID;

        public GameMsg_C2S_GetFresherQuestReward()
            : base((ushort)GameMsgType.MSG_C2S_GetFresherQuestReward)
        {
        }

        /// <summary>
        /// The body is the quest ID alone, in the same unsigned short form the success reply
        /// decodes.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nQuestID);
            return true;
        }
    }

    /// <summary>
    /// 领取新手任务奖励成功的返回。
    /// </summary>
    public class GameMsg_S2C_GetFresherQuestRewardSuc : GameMsgBase
    {
        public ushort m_nQuestID;

        public GameMsg_S2C_GetFresherQuestRewardSuc()
            : base((ushort)GameMsgType.MSG_S2C_GetFresherQuestRewardSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherQuestRewardSuc();
        }
    }

    /// <summary>
    /// 领取新手任务失败的返回。
    /// </summary>
    public class GameMsg_S2C_GetFresherQuestRewardFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_GetFresherQuestRewardFail()
            : base((ushort)GameMsgType.MSG_S2C_GetFresherQuestRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Replaces the empty default with the server's length-prefixed error text.
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFresherQuestRewardFail();
        }
    }

    public class GameMsg_S2C_UnRewardFresherQuest : GameMsgBase
    {
        public ushort m_nQuestID;
        public int nCompleteCount;
        public byte m_nQuestState;

        public GameMsg_S2C_UnRewardFresherQuest()
            : base((ushort)GameMsgType.MSG_S2C_UnRewardFresherQuest)
        {
        }

        /// <summary>
        /// The order is quest ID, completion count, then state byte; reordering these reads would
        /// misalign the later fields.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            nCompleteCount = DataIn.GetInt();
            m_nQuestState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnRewardFresherQuest();
        }
    }
}
