/*
 * Decodes and merges reward bundles read from the network. The base type reads an item list and
 * two money amounts. The derived type adds a reward type byte, a table of numerical rewards that
 * callers fill in, and two decoders for other wire layouts. Each decoder's read order must match
 * the layout it is given.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;


namespace PrideLor.Client.Network
{
    public class RewardItem
    {
        public List<RewardItemElem> m_ListRewardItems = new List<RewardItemElem>();
        public int m_nMoney;
        public int m_nBindMoney;
        /// <summary>
        /// No decoder in this file assigns the medal id; IsEmpty reads it.
        /// </summary>
        public int m_nMedalID;

        #region NetDataManager Members

        /// <summary>
        /// Wire order: a ushort item count, that many item entries, then money and bind money.
        /// Items are appended to the existing list, so decoding into an object that is reused keeps
        /// its earlier entries.
        /// </summary>
        public virtual void doDecode(NetReadBuffer DataIn)
        {
            ushort nItemCount = DataIn.GetUShort();
            for (int i = 0; i < nItemCount; i++)
            {
                RewardItemElem aItem = new RewardItemElem();
                aItem.doDecode(DataIn);
                m_ListRewardItems.Add(aItem);
            }

            m_nMoney = DataIn.GetInt();
            m_nBindMoney = DataIn.GetInt();
        }


        #endregion

        /// <summary>
        /// Adds the two money amounts and concatenates the item lists. For example, adding 50 money
        /// to 100 gives 150. The medal id, and in the derived type the reward type and numerical
        /// table, are not merged.
        /// </summary>
        public void AddReward(RewardItem item)
        {
            m_nMoney += item.m_nMoney;
            m_nBindMoney += item.m_nBindMoney;

            if (null == m_ListRewardItems)
            {
                m_ListRewardItems = new List<RewardItemElem>();
            }

            if (null != item.m_ListRewardItems)
            {
                m_ListRewardItems.AddRange(item.m_ListRewardItems);
            }
        }
    }

    public class RewardItemAndMoney : RewardItem
    {
        public byte m_nRewardType; // ERewardType 0： 不赠送音符，1：少女赠送音符，2：贵族赠送音符
        public Dictionary<ItemNumerical_Type, int> m_DicNumericalReward = new Dictionary<ItemNumerical_Type, int>();

        /// <summary>
        /// Money is not checked, so a reward holding only 100 money still counts as empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (m_DicNumericalReward.Count != 0) return false;
            if (m_ListRewardItems.Count != 0) return false;
            if (m_nMedalID != 0) return false;
            return true;
        }

        #region public methods

        /// <summary>
        /// Assigning through the indexer replaces any earlier value for the same type rather than
        /// adding to it or throwing.
        /// </summary>
        public void AddNumericalReward(ItemNumerical_Type rewardType, int nValue)
        {
            m_DicNumericalReward[rewardType] = nValue;
        }

        public void ClearNumericalReward()
        {
            m_DicNumericalReward.Clear();
        }
        #endregion

        #region NetDataManager Members

        /// <summary>
        /// Uses the base layout, then reads one reward type byte.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_nRewardType = DataIn.GetByte();
        }

        /// <summary>
        /// Reads bind money before money, the reverse of doDecode_NoneVIP, and appends exactly one
        /// item entry. This is the same field order RewardItemOrMoney uses.
        /// </summary>
        public void doDecode_ItemOrMoney(NetReadBuffer DataIn)
        {
            m_nBindMoney = DataIn.GetInt();
            m_nMoney = DataIn.GetInt();
            RewardItemElem aItem = new RewardItemElem();
            aItem.doDecode(DataIn);
            m_ListRewardItems.Add(aItem);
        }

        /// <summary>
        /// Here money comes first and the item list follows, unlike the base decoder, where the
        /// list comes first. The item list is replaced rather than appended, and the reward type is
        /// set to 0 because this layout does not carry one.
        /// </summary>
        public void doDecode_NoneVIP(NetReadBuffer DataIn)
        {
            m_nMoney = DataIn.GetInt();
            m_nBindMoney = DataIn.GetInt();

            ushort nItemCount = DataIn.GetUShort();
            m_ListRewardItems = new List<RewardItemElem>();
            for (int i = 0; i < nItemCount; i++)
            {
                RewardItemElem aItem = new RewardItemElem();
                aItem.doDecode(DataIn);
                m_ListRewardItems.Add(aItem);
            }
            m_nRewardType = 0;
        }

        #endregion
    }
}
