namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The team reply: the dance mode (switch) or the team colour joined (join), in one byte.
    /// </summary>
    public class GameMsg_S2C_SwitchRoomTeamModeSuc : GameMsgBase
    {
        public byte m_TeamType;

        public GameMsg_S2C_SwitchRoomTeamModeSuc() : base(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_TeamType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchRoomTeamModeSuc();
        }
    }
}
