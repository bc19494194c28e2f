/*
 * Decodes the server's agent-info reply. The fields are read in this order: a StarShowAgentInfo,
 * two bytes for m_nFavor and m_nMaxFavor, then a ushort count and that many ints into
 * m_FinAnnounceArr. The order must match the sender's exactly, or every later field is misread.
 */
namespace PrideLor.Client.Network.StarShow
{

    public class GameMsg_S2C_StarShow_GetAgentInfoRes : GameMsgBase
    {
        public StarShowAgentInfo m_AgentInfo;
        public byte m_nFavor;
        public byte m_nMaxFavor;
        public int[] m_FinAnnounceArr;

        public GameMsg_S2C_StarShow_GetAgentInfoRes() : base(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_AgentInfo = new StarShowAgentInfo();
            this.m_AgentInfo.doDecode(DataIn);
            this.m_nFavor = DataIn.GetByte();
            this.m_nMaxFavor = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            // The array is always allocated. A count of 0 gives an empty array, not null.
            this.m_FinAnnounceArr = new int[count];
            for (int i = 0; i < count; i++)
            {
                this.m_FinAnnounceArr[i] = DataIn.GetInt();
            }
            return true;
        }

        /// <summary>
        /// Factory that returns a fresh instance, so each received message decodes into its own
        /// object.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetAgentInfoRes();
        }
    }
}
