namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The team could not be joined (EJoinDanceRoomTeamRes). The body is the reason code.
    /// </summary>
    public class GameMsg_S2C_JoinRoomTeamFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_JoinRoomTeamFail() : base(GameMsgType.MSG_S2C_JoinRoomTeamFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_JoinRoomTeamFail();
        }
    }
}
