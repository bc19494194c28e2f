/*
 * Marks that the show is counting down to its next round. The message has no body, so doDecode
 * reads nothing and returns true; only its arrival matters.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 秀场进入下一个比赛回合等待倒计时
    /// </summary>
    public class GameMsg_S2C_TShow_WaittingNextRound : GameMsgBase
    {
        public GameMsg_S2C_TShow_WaittingNextRound() : base(GameMsgType.MSG_S2C_TShow_WaittingNextRound)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_WaittingNextRound();
        }
    }
}
