/*
 * Decodes the reply to the team ID request: the show room ID and then its team ID, both uints,
 * read in that order. CreateMsg returns a new, unfilled instance for the decoder to populate.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 获取秀台小队ID返回
    /// </summary>
    public class GameMsg_S2C_TShowBackroom_GetTeamIDRes : GameMsgBase
    {
        /// <summary>
		/// 秀台ID
		/// </summary>
		public uint m_nRoomID;

        /// <summary>
        /// 演艺小队ID
        /// </summary>
        public uint m_nTeamID;

        public GameMsg_S2C_TShowBackroom_GetTeamIDRes() : base(GameMsgType.MSG_S2C_TShowBackroom_GetTeamIDRes)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_nTeamID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShowBackroom_GetTeamIDRes();
        }
    }
}
