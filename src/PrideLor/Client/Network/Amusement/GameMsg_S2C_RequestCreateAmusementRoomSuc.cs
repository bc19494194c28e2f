/*
 * Turns the server's room reply into one AmusementRoomInfo, whose DoDecode reads the whole body;
 * CreateMsg gives each incoming message a fresh instance.
 */
namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Sent on creating and on entering a room: the whole room.
    /// </summary>
    public class GameMsg_S2C_RequestCreateAmusementRoomSuc : GameMsgBase
    {
        public AmusementRoomInfo m_RoomInfo = new AmusementRoomInfo();

        public GameMsg_S2C_RequestCreateAmusementRoomSuc()
            : base(GameMsgType.MSG_S2C_CreateAmuseRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.DoDecode(DataIn);
            // A short body is still caught here, because GameMsgBase.Decode also checks the
            // buffer's ReadError.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCreateAmusementRoomSuc();
        }
    }
}
