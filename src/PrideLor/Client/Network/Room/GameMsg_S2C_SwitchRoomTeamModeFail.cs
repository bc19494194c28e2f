namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The team mode could not be switched (ESwitchDanceRoomTeamModeRes). The body is the reason code.
    /// </summary>
    public class GameMsg_S2C_SwitchRoomTeamModeFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_SwitchRoomTeamModeFail() : base(GameMsgType.MSG_S2C_SwitchRoomTeamModeFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchRoomTeamModeFail();
        }
    }
}
