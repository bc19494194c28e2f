/*
 * Builds the client request for one page of group-buying entries, optionally filtered by a
 * keyword. doEncode writes the search flag, the keyword, the page number and the page size in that
 * order, and the receiver reads them by position.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

namespace PrideLor.Client.Network.Mall
{
    // 请求C2S_RequestGroupBuyingList
    public class GameMsg_C2S_RequestGroupBuyingList : GameMsgBase
    {
        // 是否是搜索
        public bool m_IsSearch = false;
        // 想要请求的页面
        public ushort m_RequestPage;
        // 每页的数量
        public ushort m_PerPageCount;
        // 搜索关键字
        public string m_SearchKeyword = string.Empty;

        public GameMsg_C2S_RequestGroupBuyingList() : base(GameMsgType.MSG_C2S_RequestGroupBuyingList)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsSearch);
            // The keyword is written even when m_IsSearch is false. In that case it carries its
            // initial empty string, so the layout is the same for both kinds of request.
            DataOut.PutString(m_SearchKeyword);
            DataOut.PutUShort(m_RequestPage);
            DataOut.PutUShort(m_PerPageCount);

            return true;
        }

    }

}
