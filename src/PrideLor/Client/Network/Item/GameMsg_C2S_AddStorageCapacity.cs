/*
 * Client request made of its message type alone: doEncode writes no body and always reports
 * success.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// 增加仓库容量  扣除 金钱
    /// </summary>
    public class GameMsg_C2S_AddStorageCapacity : GameMsgBase
    {
        public GameMsg_C2S_AddStorageCapacity():base(GameMsgType.MSG_C2S_AddStorageCapacity)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    };
}
