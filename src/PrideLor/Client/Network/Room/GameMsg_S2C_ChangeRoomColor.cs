namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The colour of the room the main player is in changed.
    /// </summary>
    public class GameMsg_S2C_ChangeRoomColor : GameMsgBase
    {
        public byte m_nRoomColor = 0;

        public GameMsg_S2C_ChangeRoomColor() : base(GameMsgType.MSG_S2C_ChangeRoomColor)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomColor = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomColor();
        }
    }
}
