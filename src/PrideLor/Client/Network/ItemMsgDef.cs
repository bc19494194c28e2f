/*
 * Decodes reward data from a network read buffer. The money-or-item record reads two int amounts
 * and then one nested item entry. The item entry decodes itself and exposes its fields through the
 * common brief-info interface.
 */
namespace PrideLor.Client.Network
{
    public class RewardItemOrMoney
    {
        public int m_nBindMCoin;
        public int m_nMoney;
        public RewardItemElem m_RewardItem;

        public RewardItemOrMoney()
        {

        }

        /// <summary>
        /// The read order must match the wire layout: bind coin, then money, then the item's id,
        /// count and matune.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nBindMCoin = DataIn.GetInt();
            m_nMoney = DataIn.GetInt();
            m_RewardItem = new RewardItemElem();
            m_RewardItem.doDecode(DataIn);
        }
    }

    public class RewardItemElem : PrideLor.Client.Common.IItemBriefInfo
    {
        public uint m_nItemID;
        public ushort m_nCount;
        public int m_nMatune;

        public RewardItemElem()
        {
        }

        #region IItemBriefInfo Members

        public uint ItemId { get { return m_nItemID; } }

        public ushort Count { get { return m_nCount; } }

        public int Matune { get { return m_nMatune; } }

        #endregion

        /// <summary>
        /// Reads a uint, then a ushort, then an int, in that order.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            m_nMatune = DataIn.GetInt();
        }
    }
}
