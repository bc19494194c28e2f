using System.Collections.Generic;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One page of the auction list; m_IsSearch and m_SearchKeyword echo the request.
    /// </summary>
    public class GameMsg_S2C_RequestAuctionListRes : GameMsgBase
    {
        public bool m_IsSearch = false;
        public string m_SearchKeyword = string.Empty;
        public ushort m_CurPage;
        public ushort m_TotalCount;
        public List<AuctionItem> m_AuctionList = new List<AuctionItem>();

        public GameMsg_S2C_RequestAuctionListRes() : base(GameMsgType.MSG_S2C_RequestAuctionListRes)
        {
        }

        /// <summary>
        /// Wire order: search flag, keyword, current page, total count, then a ushort item count and the items.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsSearch = DataIn.GetBool();
            m_SearchKeyword = DataIn.GetPerfixString();
            m_CurPage = DataIn.GetUShort();
            m_TotalCount = DataIn.GetUShort();
            m_AuctionList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                AuctionItem item = new AuctionItem();
                item.doDecode(DataIn);
                m_AuctionList.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestAuctionListRes();
        }
    }
}
