namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One auction lot of the special mall, priced in M coin.
    /// </summary>
    public class AuctionItem
    {
        public ushort m_Index;          // 商城创建时填写的索引
        public RewardItemElem m_Item = new RewardItemElem();
        public uint m_CurPrice;         // 当前出价
        public uint m_PriceMarkup;      // 每次加价
        public uint m_CurBuyerID;       // 当前出价最高者
        public string m_CurBuyerName = string.Empty;
        public uint m_CountDown;        // 剩余秒数
        public bool m_IsAbortive;       // 流拍
        public bool m_AlreadyBid;
        public bool m_AlreadyBuy;

        /// <summary>
        /// Wire order: index, item, current price, markup, top bidder id and name, seconds left,
        /// abortive, already-bid and already-bought flags.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetUShort();
            m_Item = new RewardItemElem();
            m_Item.doDecode(DataIn);
            m_CurPrice = DataIn.GetUInt();
            m_PriceMarkup = DataIn.GetUInt();
            m_CurBuyerID = DataIn.GetUInt();
            m_CurBuyerName = DataIn.GetPerfixString();
            m_CountDown = DataIn.GetUInt();
            m_IsAbortive = DataIn.GetBool();
            m_AlreadyBid = DataIn.GetBool();
            m_AlreadyBuy = DataIn.GetBool();
        }
    }
}
