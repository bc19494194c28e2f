/*
 * Decodes the reply carrying the total number of stored match records as a single uint. CreateMsg
 * hands out a new instance for each message received.
 */
using UnityEngine;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 获取服务器比赛记录总数量返回
    /// </summary>
    public class GameMsg_S2C_TShow_GetRecordListCountRes : GameMsgBase
    {
        /// <summary>
        /// 总的赛季数量
        /// </summary>
        public uint m_nTotalCount;

        public GameMsg_S2C_TShow_GetRecordListCountRes() : base(GameMsgType.MSG_S2C_TShow_GetRecordListCountRes)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The total comes by itself, without page data; the paged record reply also carries
            // its own m_nTotalCount.
            m_nTotalCount = DataIn.GetUInt();
            Debug.LogError(m_nTotalCount);
            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetRecordListCountRes();
        }
    }
}
