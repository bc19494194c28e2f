/*
 * Decodes a page of match records: current page, total count, then a ushort count and that many
 * TShowRecord entries. Each entry decodes its own nested groups and rounds from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 获取服务器比赛记录返回
    /// </summary>
    public class GameMsg_S2C_TShow_GetRecordListRes : GameMsgBase
    {
        /// <summary>
        /// 当前第几页
        /// </summary>
        public uint m_nCurPage;

        /// <summary>
        /// 总的赛季数量
        /// </summary>
        public uint m_nTotalCount;

        /// <summary>
        /// 比赛记录
        /// </summary>
        public List<TShowRecord> m_listRecords = null;

        public GameMsg_S2C_TShow_GetRecordListRes() : base(GameMsgType.MSG_S2C_TShow_GetRecordListRes)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUInt();
            m_nTotalCount = DataIn.GetUInt();
            // Each TShowRecord must consume exactly its own bytes, since the next record is read
            // from wherever the previous one stopped.
            ushort n = DataIn.GetUShort();
            // A zero count leaves m_listRecords at its null initializer rather than making an
            // empty list.
            if (n > 0)
            {
                m_listRecords = new List<TShowRecord>();
                for (int i = 0; i < n; ++i)
                {
                    TShowRecord info = new TShowRecord();
                    info.doDecode(DataIn);
                    m_listRecords.Add(info);
                }
            }
            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetRecordListRes();
        }
    }
}
