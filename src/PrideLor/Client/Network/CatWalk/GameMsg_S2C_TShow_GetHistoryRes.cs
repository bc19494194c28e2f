/*
 * Decodes a page of show history: the current page, the total season count, then a ushort count
 * followed by that many CatWalkHistoryInfo records. Each record reads a season, a period and two
 * group entries from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// T台舞团历史记录返回
    /// </summary>
    public class GameMsg_S2C_TShow_GetHistoryRes : GameMsgBase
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
        /// 可用的赛季列表
        /// </summary>
        public List<CatWalkHistoryInfo> m_listHistorys;

        public GameMsg_S2C_TShow_GetHistoryRes() : base(GameMsgType.MSG_S2C_TShow_GetHistoryRes)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUInt();
            m_nTotalCount = DataIn.GetUInt();
            // The entry count is a ushort, so one reply holds at most 65535 entries.
            ushort n = DataIn.GetUShort();
            // With a count of zero the list is never created and stays null, so readers must check
            // for null rather than for an empty list.
            if (n > 0)
            {
                m_listHistorys = new List<CatWalkHistoryInfo>();
                for (int i = 0; i < n; ++i)
                {
                    CatWalkHistoryInfo info = new CatWalkHistoryInfo();
                    info.doDecode(DataIn);
                    m_listHistorys.Add(info);
                }
            }
            return true;
        }

        /// <summary>
        /// 消息创建函数
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_GetHistoryRes();
        }
    }
}
