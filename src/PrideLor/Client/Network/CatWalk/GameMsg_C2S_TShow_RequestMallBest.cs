/*
 * Asks for the mall's featured outfit pieces. The message carries no fields, so doEncode writes
 * nothing and returns true.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 演艺中心-商城搭配0按钮新功能,请求Mall首推服装接口
    /// </summary>
    public class GameMsg_C2S_TShow_RequestMallBest : GameMsgBase
    {
        public GameMsg_C2S_TShow_RequestMallBest()
            : base(GameMsgType.MSG_C2S_TShow_RequestMallBest)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
