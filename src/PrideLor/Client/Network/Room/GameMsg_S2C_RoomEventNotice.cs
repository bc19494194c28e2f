namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A room event notice. No client code reads a body.
    /// </summary>
    public class GameMsg_S2C_RoomEventNotice : GameMsgBase
    {
        public GameMsg_S2C_RoomEventNotice() : base(GameMsgType.MSG_S2C_RoomEventNotice)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RoomEventNotice();
        }
    }
}
