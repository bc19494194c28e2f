namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The switch to a dance room starts counting; the seconds left.
    /// </summary>
    public class GameMsg_S2C_SwitchToRoomTimeBegin : GameMsgBase
    {
        public uint m_Time = 0;

        public GameMsg_S2C_SwitchToRoomTimeBegin()
            : base(GameMsgType.MSG_S2C_SwitchToRoomTimeBegin)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Time = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToRoomTimeBegin();
        }
    }
}
