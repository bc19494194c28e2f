namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Asks one page of the auction list, or one page of a keyword search.
    /// </summary>
    public class GameMsg_C2S_RequestAuctionList : GameMsgBase
    {
        public bool m_IsSearch = false;
        public ushort m_RequestPage;
        public ushort m_PerPageCount;
        public string m_SearchKeyword = string.Empty;

        public GameMsg_C2S_RequestAuctionList() : base(GameMsgType.MSG_C2S_RequestAuctionList)
        {
        }

        /// <summary>
        /// Same wire order as GameMsg_C2S_RequestGroupBuyingList: search flag, keyword, page, page size.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsSearch);
            DataOut.PutString(m_SearchKeyword);
            DataOut.PutUShort(m_RequestPage);
            DataOut.PutUShort(m_PerPageCount);
            return true;
        }
    }
}
