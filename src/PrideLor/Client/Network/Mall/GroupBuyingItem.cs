namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One group-buy entry of the special mall. Pay types: 1 M coin, 3 gold, 4 bound M coin.
    /// </summary>
    public class GroupBuyingItem
    {
        public ushort m_Index;          // 商城创建时填写的索引
        public RewardItemElem m_Item = new RewardItemElem();
        public byte m_OrgPayType;
        public uint m_OrgPrice;
        public byte m_SalePayType;
        public uint m_SalePrice;
        public uint m_CustomCount;      // 已参团人数
        public bool m_AlreadyBuy;
        public uint m_SurplusCount;     // 剩余可购数量

        /// <summary>
        /// Wire order: index, item, original pay type and price, sale pay type and price, buyer
        /// count, already-bought flag, remaining count.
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
            m_CustomCount = DataIn.GetUInt();
            m_AlreadyBuy = DataIn.GetBool();
            m_SurplusCount = DataIn.GetUInt();
        }
    }
}
