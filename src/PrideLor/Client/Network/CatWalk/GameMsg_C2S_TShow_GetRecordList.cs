/*
 * Requests one page of stored show match records. The page index and then the page size are
 * written as uints set by the caller.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 获取服务器比赛记录
    /// </summary>
    public class GameMsg_C2S_TShow_GetRecordList : GameMsgBase
    {
        /// <summary>
        /// 请求第几页
        /// </summary>
        public uint m_nPage;

        /// <summary>
        /// 每页的数量
        /// </summary>
        public uint m_nCount;

        public GameMsg_C2S_TShow_GetRecordList() : base(GameMsgType.MSG_C2S_TShow_GetRecordList)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Both fields default to zero, so an unset request asks for page 0 with a page size of
            // 0.
            DataOut.PutUInt(m_nPage);
            DataOut.PutUInt(m_nCount);
            return true;
        }
    }
}
