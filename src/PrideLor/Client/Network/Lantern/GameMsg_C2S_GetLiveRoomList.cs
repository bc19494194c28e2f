/*
 * Requests one page of live rooms. The page number is a ushort that defaults to 0 and forms the
 * whole payload.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_C2S_GetLiveRoomList : GameMsgBase
    {
        /// <summary>
        /// 查询页码
        /// </summary>
        public ushort m_nPage = 0;

        public GameMsg_C2S_GetLiveRoomList() : base(GameMsgType.MSG_C2S_GetLiveRoomList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nPage);
            return true;
        }
    }
}
