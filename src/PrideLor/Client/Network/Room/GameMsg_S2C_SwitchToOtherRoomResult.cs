namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The answer to moving the room's players to another kind of room: 0 done, otherwise the
    /// reason code.
    /// </summary>
    public class GameMsg_S2C_SwitchToOtherRoomResult : GameMsgBase
    {
        public byte m_ErrorCode;

        public GameMsg_S2C_SwitchToOtherRoomResult() : base(GameMsgType.MSG_S2C_SwitchToOtherRoomResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToOtherRoomResult();
        }
    }
}
