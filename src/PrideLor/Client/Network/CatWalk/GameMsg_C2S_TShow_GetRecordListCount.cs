/*
 * Asks the server how many match records exist. The message has no fields, so doEncode writes no
 * payload and only reports success.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 获取服务器比赛记录总数量
    /// </summary>
    public class GameMsg_C2S_TShow_GetRecordListCount : GameMsgBase
    {
        public GameMsg_C2S_TShow_GetRecordListCount() : base(GameMsgType.MSG_C2S_TShow_GetRecordListCount)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
