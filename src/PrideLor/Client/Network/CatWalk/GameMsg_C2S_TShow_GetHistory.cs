/*
 * Requests one page of show dance-group history. The page index and then the page size are
 * written, both as uints set by the caller.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// T台舞团历史记录
    /// </summary>
    public class GameMsg_C2S_TShow_GetHistory : GameMsgBase
    {
        /// <summary>
        /// 请求第几页
        /// </summary>
        public uint m_nPage;

        /// <summary>
        /// 每页的数量
        /// </summary>
        public uint m_nCount;

        public GameMsg_C2S_TShow_GetHistory() : base(GameMsgType.MSG_C2S_TShow_GetHistory)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Swapping these two writes would make the receiver read the page size as the page
            // number.
            DataOut.PutUInt(m_nPage);
            DataOut.PutUInt(m_nCount);
            return true;
        }
    }
}
