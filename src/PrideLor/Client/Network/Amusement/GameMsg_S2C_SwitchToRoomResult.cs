namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Zero: the switch from the amusement room to a dance room goes ahead; otherwise the error
    /// tip number.
    /// </summary>
    public class GameMsg_S2C_SwitchToRoomResult : GameMsgBase
    {
        public byte m_ErrorCode = 0;

        public GameMsg_S2C_SwitchToRoomResult()
            : base(GameMsgType.MSG_S2C_SwitchToRoomResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToRoomResult();
        }
    }
}
