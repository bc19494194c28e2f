/*
 * Carries the whole created room as a RoomWholeInfo, which it can both decode and encode in the
 * same layout.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The room the player created: the whole room.
    /// </summary>
    public class GameMsg_S2C_CreateRoomSuc : GameMsgBase
    {
        public RoomWholeInfo m_RoomInfo = new RoomWholeInfo();

        public GameMsg_S2C_CreateRoomSuc() : base(GameMsgType.MSG_S2C_CreateRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new RoomWholeInfo is made on each decode, so any reference held to the old object
            // keeps its data.
            m_RoomInfo = new RoomWholeInfo();
            m_RoomInfo.doDecode(DataIn);
            return true;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_RoomInfo.doEncode(DataOut);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoomSuc();
        }
    }
}
