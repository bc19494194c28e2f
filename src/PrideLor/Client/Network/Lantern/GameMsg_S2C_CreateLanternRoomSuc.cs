/*
 * Receives the lantern room the player created as a LanternRoomCompleteInfo. The class only
 * decodes, and CreateMsg returns a new empty instance.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern room the main player created.
    /// </summary>
    public class GameMsg_S2C_CreateLanternRoomSuc : GameMsgBase
    {
        public LanternRoomCompleteInfo m_RoomInfo = new LanternRoomCompleteInfo();

        public GameMsg_S2C_CreateLanternRoomSuc() : base(GameMsgType.MSG_S2C_CreateLanternRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Decodes into the instance made with the message instead of a new one.
            m_RoomInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateLanternRoomSuc();
        }
    }
}
