/*
 * Decodes the server's notice that entering a show room failed. The only payload is one error
 * string read with GetPerfixString, and CreateMsg supplies a fresh instance for each incoming
 * message.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 进入演艺房间失败
    /// </summary>
    public class GameMsg_S2C_GroupAmuse_EnterRoomFail : GameMsgBase
    {
        /// <summary>
		/// 进入失败原因描述(描述可能为空)
		/// </summary>
		public string m_strError;

        public GameMsg_S2C_GroupAmuse_EnterRoomFail() : base(GameMsgType.MSG_S2C_GroupAmuse_EnterRoomFail)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        /// <summary>
		/// 消息创建函数
		/// </summary>
		public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GroupAmuse_EnterRoomFail();
        }
    }
}
