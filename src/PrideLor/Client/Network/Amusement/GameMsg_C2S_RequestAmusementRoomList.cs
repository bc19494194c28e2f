/*
 * Asks the server for one page of the amusement room list; the body is only the page number as a
 * ushort.
 */
namespace PrideLor.Client.Network.Amusement
{
    public class GameMsg_C2S_RequestAmusementRoomList : GameMsgBase
    {
        /// <summary>
        /// Defaults to page 0.
        /// </summary>
        public ushort m_RequestPage = 0;

        public GameMsg_C2S_RequestAmusementRoomList()
            : base(GameMsgType.MSG_C2S_GetAmuseRoomList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_RequestPage);
            return true;
        }
    }
}
