using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// One item a role owns: its static info from the item table, where it lies (column, index),
    /// how many and how long it stays (m_nMatune seconds, -1 permanent).
    /// Body on the wire: count (ushort), valid seconds (int); equipment adds its effect id (uint).
    /// </summary>
    public class CItemBase
    {
        public CItemInfo m_ItemInfo = null;
        public ushort m_nColumn = 0;
        public ushort m_nIndex = 0;
        public ushort m_nCount = 1;
        public int m_nMatune = -1;

        public CItemInfo ItemInfo
        {
            get { return m_ItemInfo; }
        }

        public ushort Count
        {
            get { return m_nCount; }
        }

        public int Matune
        {
            get { return m_nMatune; }
        }

        public static CItemBase CreateItem(uint itemType)
        {
            return CreateItem(PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(itemType));
        }

        /// <summary>
        /// Equipment becomes a CEquipItem, anything else a CItemBase; null when no info is given.
        /// </summary>
        public static CItemBase CreateItem(CItemInfo info)
        {
            if (info == null)
            {
                return null;
            }
            CItemBase item = info.IsEquip() ? new CEquipItem() : new CItemBase();
            item.m_ItemInfo = info;
            return item;
        }

        public static CItemBase Create(CItemInfo info, ushort count, object geneData)
        {
            CItemBase item = CreateItem(info);
            if (item != null)
            {
                item.m_nCount = count;
            }
            return item;
        }

        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_nCount = DataIn.GetUShort();
            m_nMatune = DataIn.GetInt();
        }

        public bool IsEquip()
        {
            return m_ItemInfo != null && m_ItemInfo.IsEquip();
        }

        public bool IsExpandable()
        {
            return m_ItemInfo != null && m_ItemInfo.IsExpendable();
        }

        public bool IsCloth()
        {
            return m_ItemInfo != null && m_ItemInfo.IsCloth();
        }

        public bool IsBadge()
        {
            return m_ItemInfo != null && m_ItemInfo.IsBadge();
        }

        public bool IsWeddingRing()
        {
            return m_ItemInfo != null && m_ItemInfo.IsWeddingRing();
        }

        public bool IsVehicle()
        {
            return m_ItemInfo != null && m_ItemInfo.IsVehicle();
        }

        /// <summary>
        /// An item is usable while it has info, a count, and time left (or is permanent).
        /// </summary>
        public bool IsValid()
        {
            return m_ItemInfo != null && m_nCount > 0 && m_nMatune != 0;
        }

        /// <summary>
        /// The bag column an item of this info lies in.
        /// </summary>
        public static Item_Column GetColumn(CItemInfo info)
        {
            if (info == null || info.IsExpendable())
            {
                return Item_Column.ItemBagColumn_Expandable;
            }
            if (info.IsBadge())
            {
                return Item_Column.ItemBagColumn_Badge;
            }
            if (info.IsWeddingRing())
            {
                return Item_Column.ItemPlayerColumn_WeddingRing;
            }
            if (info.IsVehicle())
            {
                return Item_Column.ItemBagColumn_Vehicle;
            }
            return Item_Column.ItemBagColumn_ClothCapsule;
        }
    }
}
