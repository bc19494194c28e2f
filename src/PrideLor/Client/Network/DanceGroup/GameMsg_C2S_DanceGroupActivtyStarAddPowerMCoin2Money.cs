/*
 * An empty request for the dance group star activity. It has no fields, so doEncode writes no
 * payload and returns true.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// 抽牌的时候自动抵扣体力用
    /// </summary>
    public class GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money : GameMsgBase
    {
        public GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money() : base(GameMsgType.MSG_C2S_DanceGroupActivityStarAddPowerMCoin2Money) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

    }
}
