namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host switches between single and team dancing, or a dancer picks a team.
    /// </summary>
    public class GameMsg_C2S_SwitchRoomTeamMode : GameMsgBase
    {
        public byte m_TeamMode;
        public byte m_TeamType;

        public GameMsg_C2S_SwitchRoomTeamMode() : base(GameMsgType.MSG_C2S_SwitchRoomTeamMode)
        {
        }

        /// <summary>
        /// Wire order: m_TeamMode, m_TeamType.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_TeamMode);
            DataOut.PutByte(m_TeamType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_TeamMode = DataIn.GetByte();
            m_TeamType = DataIn.GetByte();
            return true;
        }
    }
}
