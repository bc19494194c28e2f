namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 从开花开始到游戏结束
    /// 观众进入Idle态后，发送给服务器确定是否本轮获胜方还未PK完成
    /// </summary>
    public class GameMsg_C2S_TShow_SyncFightTime : GameMsgBase
    {
        /// <summary>
        /// A request with no body, sent once the viewer reaches the idle state so the current fight
        /// stage can be re-synced.
        /// </summary>
        public GameMsg_C2S_TShow_SyncFightTime()
            : base(GameMsgType.MSG_C2S_TShow_SyncFightTime)
        { }

        /// <summary>
        /// Nothing to write; the type alone is the request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
