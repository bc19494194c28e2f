/*
 * Keeps one role's items in sparse columns, each a sorted map from index to item, so iterating a
 * column yields its items in index order. SerializeItem rebuilds every column from the server
 * packet, and SetItem is the single path that places an item and stamps its column and index onto
 * it. EquipCloth and UnequipCloth move cloths between their bag places and the equip column, where
 * the index is the cloth slot. Type lookups scan the stored items; default equips and cloth effect
 * progress are kept apart from the columns and never counted by them.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The items of one role, by column and index. The equip column holds the worn equipment, its
    /// index being the cloth slot (ItemCloth_Type).
    /// </summary>
    public class PlayerItem
    {
        /// <summary>
        /// Columns are created lazily by GetColumn, and a column stays in this map even after all
        /// its items are removed.
        /// </summary>
        private Dictionary<ushort, SortedDictionary<ushort, CItemBase>> m_Columns = new Dictionary<ushort, SortedDictionary<ushort, CItemBase>>();
        /// <summary>
        /// Default cloths per slot live outside the columns, so GetItemByType, GetAllItemTotalCount
        /// and GetVehicleList never see them.
        /// </summary>
        private Dictionary<ItemCloth_Type, CEquipItem> m_DefaultEquips = new Dictionary<ItemCloth_Type, CEquipItem>();

        /// <summary>
        /// Both progress maps are keyed by the suit id read from the record itself when it is set.
        /// </summary>
        private Dictionary<uint, ClothEffectHandbookProgress> m_HandbookProgress = new Dictionary<uint, ClothEffectHandbookProgress>();
        private Dictionary<uint, ClothEffectSevenColorProgress> m_SevenColorProgress = new Dictionary<uint, ClothEffectSevenColorProgress>();

        public bool NeedArrangeItem { get; set; }

        /// <summary>
        /// The role's handbook progress of a cloth effect suit (null while it has none).
        /// </summary>
        public ClothEffectHandbookProgress GetClothEffectHandbookcProgress(uint suitID)
        {
            ClothEffectHandbookProgress progress;
            // TryGetValue leaves progress null when the suit has no record.
            m_HandbookProgress.TryGetValue(suitID, out progress);
            return progress;
        }

        public void SetClothEffectHandbookProgress(ClothEffectHandbookProgress progress)
        {
            if (progress != null)
            {
                // A later record for the same suit replaces the earlier one; a null record is
                // ignored.
                m_HandbookProgress[progress.m_SuitID] = progress;
            }
        }

        public ClothEffectSevenColorProgress GetClothEffectSevenColorProgress(uint suitID)
        {
            ClothEffectSevenColorProgress progress;
            m_SevenColorProgress.TryGetValue(suitID, out progress);
            return progress;
        }

        public void SetClothEffectSevenColorProgress(ClothEffectSevenColorProgress progress)
        {
            if (progress != null)
            {
                m_SevenColorProgress[progress.m_SuitId] = progress;
            }
        }

        private SortedDictionary<ushort, CItemBase> GetColumn(Item_Column column)
        {
            SortedDictionary<ushort, CItemBase> items;
            // Any lookup of a column that does not exist yet adds an empty one, so read calls such
            // as GetItemByPos also grow m_Columns.
            if (!m_Columns.TryGetValue((ushort)column, out items))
            {
                items = new SortedDictionary<ushort, CItemBase>();
                m_Columns[(ushort)column] = items;
            }
            return items;
        }

        /// <summary>
        /// Puts an item at a place (null empties it); the item takes the place's column and index.
        /// </summary>
        public void SetItem(Item_Column column, ushort index, CItemBase item)
        {
            SortedDictionary<ushort, CItemBase> items = GetColumn(column);
            if (item == null)
            {
                // Removing an index that holds nothing does nothing.
                items.Remove(index);
            }
            else
            {
                // Stamping the place onto the item keeps its own column and index equal to where
                // it is stored; EquipCloth reads them back to find where a cloth came from.
                item.m_nColumn = (ushort)column;
                item.m_nIndex = index;
                // Whatever was at this index is overwritten and dropped, not moved elsewhere.
                items[index] = item;
            }
        }

        /// <summary>
        /// Reads the item packet the server sends with the role: a count (ushort), then per item
        /// its column (ushort), index (ushort), item type (uint) and body.
        /// </summary>
        public void SerializeItem(NetReadBuffer DataIn)
        {
            // Cleared before the null check, so a null buffer leaves the role with no items;
            // default equips and progress records are untouched.
            m_Columns.Clear();
            if (DataIn == null)
            {
                return;
            }
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ushort column = DataIn.GetUShort();
                ushort index = DataIn.GetUShort();
                uint itemType = DataIn.GetUInt();
                CItemBase item = CItemBase.CreateItem(itemType);
                // An unknown item type has no body decoder, so the rest of the packet cannot be
                // read; reading stops and the items already placed are kept.
                if (item == null)
                {
                    break;
                }
                item.doDecode(DataIn);
                // If two entries share a place, the later one wins.
                SetItem((Item_Column)column, index, item);
            }
        }

        public CItemBase GetItemByPos(Item_Column column, ushort index)
        {
            CItemBase item;
            // An empty place gives null.
            GetColumn(column).TryGetValue(index, out item);
            return item;
        }

        public List<CItemBase> GetItemList(Item_Column column)
        {
            // The list is a copy in index order; changing it does not change the column.
            return new List<CItemBase>(GetColumn(column).Values);
        }

        public CEquipItem GetCurrentEquip(ItemCloth_Type clothType)
        {
            // The as cast gives null when the slot holds an item that is not a CEquipItem.
            return GetItemByPos(Item_Column.ItemRoleColumn_Equip, (ushort)clothType) as CEquipItem;
        }

        /// <summary>
        /// What the slot shows: the worn item, or the default cloth of the slot when none is worn.
        /// </summary>
        public CEquipItem GetRelatedEquip(ItemCloth_Type clothType)
        {
            CEquipItem equip = GetCurrentEquip(clothType);
            if (equip == null)
            {
                // Still null when no default cloth was set for the slot.
                equip = GetDefaultEquip(clothType);
            }
            return equip;
        }

        public CEquipItem GetDefaultEquip(ItemCloth_Type clothType)
        {
            CEquipItem equip;
            m_DefaultEquips.TryGetValue(clothType, out equip);
            return equip;
        }

        public void SetDefaultEquip(ItemCloth_Type clothType, CEquipItem equip)
        {
            m_DefaultEquips[clothType] = equip;
        }

        /// <summary>
        /// Wears a cloth from the bag: it goes to its slot, and what the slot held goes back to the
        /// place the new cloth came from. Returns the item taken off, or null.
        /// </summary>
        public CEquipItem EquipCloth(CEquipItem item)
        {
            if (item == null || !item.IsCloth())
            {
                return null;
            }
            ItemCloth_Type slot = (ItemCloth_Type)item.GetClothPos();
            Item_Column fromColumn = (Item_Column)item.m_nColumn;
            ushort fromIndex = item.m_nIndex;
            // True only when the item really is stored at its recorded place; an item that is not
            // gets no place cleared and cannot take the old cloth in a swap.
            bool inBag = GetItemByPos(fromColumn, fromIndex) == item;
            CEquipItem old = GetCurrentEquip(slot);
            // A cloth that is already worn changes nothing and returns null.
            if (old == item)
            {
                return null;
            }
            if (inBag)
            {
                // The source place is freed first so the swap below can reuse it.
                SetItem(fromColumn, fromIndex, null);
            }
            if (old != null)
            {
                if (inBag)
                {
                    // Swap example: a new hat at cloth bag index 3 replaces a worn hat, and the
                    // old hat ends up at index 3 of that same column.
                    SetItem(fromColumn, fromIndex, old);
                }
                else
                {
                    // With no freed place, the old cloth goes to the lowest free index of the
                    // cloth bag.
                    SetItem(Item_Column.ItemBagColumn_ClothCapsule, GetFreeIndex(Item_Column.ItemBagColumn_ClothCapsule), old);
                }
            }
            // SetItem overwrites the slot and restamps the item's column as the equip column and
            // its index as the slot.
            SetItem(Item_Column.ItemRoleColumn_Equip, (ushort)slot, item);
            return old;
        }

        /// <summary>
        /// Takes off the cloth of a slot into the cloth bag. Returns it, or null when none was worn.
        /// </summary>
        public CEquipItem UnequipCloth(ItemCloth_Type slot)
        {
            CEquipItem old = GetCurrentEquip(slot);
            if (old != null)
            {
                SetItem(Item_Column.ItemRoleColumn_Equip, (ushort)slot, null);
                // The cloth goes to the lowest free cloth bag index, as in EquipCloth.
                SetItem(Item_Column.ItemBagColumn_ClothCapsule, GetFreeIndex(Item_Column.ItemBagColumn_ClothCapsule), old);
            }
            return old;
        }

        private ushort GetFreeIndex(Item_Column column)
        {
            SortedDictionary<ushort, CItemBase> items = GetColumn(column);
            // Lowest unused index: with 0, 1 and 3 taken, this returns 2.
            ushort index = 0;
            while (items.ContainsKey(index))
            {
                index++;
            }
            return index;
        }

        /// <summary>
        /// The first item of a type in one column.
        /// </summary>
        public CItemBase GetItemByType(Item_Column column, uint itemType)
        {
            foreach (CItemBase item in GetColumn(column).Values)
            {
                // Items without item info are skipped, since their type cannot be told.
                if (item != null && item.ItemInfo != null && item.ItemInfo.m_nType == itemType)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The first owned item of a type, searching the columns in order.
        /// </summary>
        public CItemBase GetItemByType(uint itemType)
        {
            foreach (KeyValuePair<ushort, SortedDictionary<ushort, CItemBase>> column in m_Columns)
            {
                foreach (CItemBase item in column.Value.Values)
                {
                    if (item != null && item.ItemInfo != null && item.ItemInfo.m_nType == itemType)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public uint GetAllItemTotalCount(uint itemType)
        {
            uint total = 0;
            foreach (KeyValuePair<ushort, SortedDictionary<ushort, CItemBase>> column in m_Columns)
            {
                foreach (CItemBase item in column.Value.Values)
                {
                    if (item != null && item.ItemInfo != null && item.ItemInfo.m_nType == itemType)
                    {
                        // Adds each matching stack's Count, so two stacks of 5 and 3 give 8.
                        total += item.Count;
                    }
                }
            }
            return total;
        }

        public ushort GetItemColumn(uint itemType)
        {
            CItemBase item = GetItemByType(itemType);
            // When the role owns none, this falls back to the column CItemBase.GetColumn gives for
            // the type's table entry.
            return item != null ? item.m_nColumn : (ushort)CItemBase.GetColumn(PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(itemType));
        }

        public ushort GetItemSlot(uint itemType)
        {
            CItemBase item = GetItemByType(itemType);
            // 0 is returned when the role owns none, which is also a real first index.
            return item != null ? item.m_nIndex : (ushort)0;
        }

        public bool HasTransformCloth()
        {
            // True only when the transform slot holds a CEquipItem; default cloths do not count.
            return GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Transform) != null;
        }

        public List<CItemBase> GetVehicleList()
        {
            List<CItemBase> list = new List<CItemBase>();
            foreach (KeyValuePair<ushort, SortedDictionary<ushort, CItemBase>> column in m_Columns)
            {
                foreach (CItemBase item in column.Value.Values)
                {
                    // Vehicles are gathered from every column, equip column included.
                    if (item != null && item.IsVehicle())
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }
    }
}
