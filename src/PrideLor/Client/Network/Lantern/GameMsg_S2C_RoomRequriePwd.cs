namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The room has a password: the lobby asks for it. The body is the room id.
    /// </summary>
    public class GameMsg_S2C_RoomRequriePwd : GameMsgBase
    {
        public uint m_nRoomID;

        public GameMsg_S2C_RoomRequriePwd() : base(GameMsgType.MSG_S2C_RoomRequirePwd)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RoomRequriePwd();
        }
    }
}
