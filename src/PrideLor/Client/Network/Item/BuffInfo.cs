namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// One buff on the player as the buff list sends it: the gene it comes from, its type and
    /// source, the bonus percent, the seconds left, the item that gave it and whether it can be
    /// removed.
    /// </summary>
    public class BuffInfo
    {
        public ushort m_nGeneID = 0;
        public byte m_nBuffType = 0;        // BuffType
        public byte m_nBuffSrcType = 0;     // BuffSrcType
        public int m_nPercent = 0;
        public int m_nLeftTime = 0;
        public uint m_strItemType = 0;      // 道具类型 (item id)
        public bool m_bCanRemove = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nGeneID = DataIn.GetUShort();
            m_nBuffType = DataIn.GetByte();
            m_nBuffSrcType = DataIn.GetByte();
            m_nPercent = DataIn.GetInt();
            m_nLeftTime = DataIn.GetInt();
            m_strItemType = DataIn.GetUInt();
            m_bCanRemove = DataIn.GetBool();
        }
    }
}
