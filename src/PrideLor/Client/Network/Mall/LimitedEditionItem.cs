namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One limited-edition entry of the special mall. Pay types as ItemPriceType.
    /// </summary>
    public class LimitedEditionItem
    {
        public ushort m_Index;          // 商城创建时填写的索引
        public RewardItemElem m_Item = new RewardItemElem();
        public byte m_OrgPayType;
        public uint m_OrgPrice;
        public byte m_SalePayType;
        public uint m_SalePrice;
        public uint m_Remainder;        // 剩余数量
        public bool m_AlreadyBuy;

        /// <summary>
        /// Wire order: index, item, original pay type and price, sale pay type and price, remaining
        /// count, already-bought flag.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetUShort();
            m_Item = new RewardItemElem();
            m_Item.doDecode(DataIn);
            m_OrgPayType = DataIn.GetByte();
            m_OrgPrice = DataIn.GetUInt();
            m_SalePayType = DataIn.GetByte();
            m_SalePrice = DataIn.GetUInt();
            m_Remainder = DataIn.GetUInt();
            m_AlreadyBuy = DataIn.GetBool();
        }
    }
}
