/*
 * Reads reward data from a binary stream. CRewardInfo reads a ushort count, then that many
 * CItemReward records (uint item id, ushort count, int Matune), then two int money values. Each
 * Load returns false when the stream is null or not open. CRewardInfo also returns false as soon
 * as one item fails, leaving both money fields unread.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// 物品奖励信息类
    /// </summary>
    public class CItemReward : IItemBriefInfo, IXQFileLoadable
    {
        /// <summary>
        /// 物品ID，参考道具表
        /// </summary>
        private uint m_nItemID;

        public uint ItemId
        {
            get { return m_nItemID; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        private UInt16 m_nCount;
        public UInt16 Count
        {
            get { return m_nCount; }
        }
        /// <summary>
        /// 抽成
        /// </summary>
        private int m_nMatune;

        public int Matune
        {
            get { return m_nMatune; }
        }

        public CItemReward()
        {
        }

        /// <summary>
        /// The three reads follow the record layout in the stream, so reordering them shifts every
        /// later value, including the next record's.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                m_nItemID = file.ReadUInt();
                m_nCount = file.ReadUShort();
                m_nMatune = file.ReadInt();
                return true;
            }

            return false;
        }
    }

    public class CRewardInfo : IXQFileLoadable
    {
        public List<CItemReward> m_ListRewardItems;
        public int m_nMoney;
        public int m_nBindMoney;

        public CRewardInfo()
        {
        }

        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                CItemReward item = null;
                UInt16 nCount = file.ReadUShort();

                // The list is replaced on every Load, so calling Load again drops the items from
                // the earlier call; a count of 0 leaves it empty but not null.
                m_ListRewardItems = new List<CItemReward>();

                for (int i = 0; i < nCount; i++)
                {
                    item = new CItemReward();

                    if (item.Load(file))
                    {
                        m_ListRewardItems.Add(item);
                    }
                    else
                    {
                        // Returning here leaves the items read so far in the list and the stream
                        // stopped mid-table.
                        return false;
                    }

                }
                // The two money ints come after the whole item table, so they are only reached
                // once every item has loaded.
                m_nMoney = file.ReadInt();
                m_nBindMoney = file.ReadInt();
                return true;
            }
            return false;
        }
    }
}
