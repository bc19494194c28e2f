/*
 * Asks the server for the show team ID tied to a show room. The caller fills m_nRoomID, which is
 * written as the whole payload.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 获取秀台小队ID
    /// </summary>
    public class GameMsg_C2S_TShowBackroom_GetTeamID : GameMsgBase
    {
        /// <summary>
        /// 秀台ID
        /// </summary>
        public uint m_nRoomID;

        public GameMsg_C2S_TShowBackroom_GetTeamID() : base(GameMsgType.MSG_C2S_TShowBackroom_GetTeamID)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            return true;
        }
    }
}
