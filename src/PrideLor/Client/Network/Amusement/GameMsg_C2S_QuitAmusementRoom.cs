using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// m_HallId says where the player goes after leaving (Unknown: back to the world).
    /// </summary>
    public class GameMsg_C2S_QuitAmusementRoom : GameMsgBase
    {
        public RoomQuitToOther m_HallId = RoomQuitToOther.Unknown;

        public GameMsg_C2S_QuitAmusementRoom()
            : base(GameMsgType.MSG_C2S_QuitAmuseRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_HallId);
            return true;
        }
    }
}
