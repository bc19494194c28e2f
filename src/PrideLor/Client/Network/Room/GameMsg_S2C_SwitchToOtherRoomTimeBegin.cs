/*
 * Decodes the server's notice that the room-switch countdown has started. doDecode reads a single
 * uint into m_Time, and CreateMsg supplies a fresh instance to decode into.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The countdown before the room switches to another room begins.
    /// </summary>
    public class GameMsg_S2C_SwitchToOtherRoomTimeBegin : GameMsgBase
    {
        public uint m_Time = 0;

        public GameMsg_S2C_SwitchToOtherRoomTimeBegin() : base(GameMsgType.MSG_S2C_SwitchToOtherRoomTimeBegin)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Time = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToOtherRoomTimeBegin();
        }
    }
}
