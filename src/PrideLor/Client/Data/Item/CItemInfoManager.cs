using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// The item table, keyed by item type id. Extra rows sent by the server are added on top.
    /// </summary>
    public class CItemInfoManager : StaticDataMgrBase
    {
        private Dictionary<uint, CItemInfo> m_Items = new Dictionary<uint, CItemInfo>();

        /// <summary>
        /// Replaces the table with the rows in file; false when the data ran short.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<CItemInfo>(file, m_Items);
            return !file.IsFailed;
        }

        /// <summary>
        /// Adds or replaces rows without clearing the table.
        /// </summary>
        public bool AddData(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            ushort num = file.ReadUShort();
            for (ushort i = 0; i < num && !file.IsFailed; ++i)
            {
                CItemInfo info = new CItemInfo();
                if (info.Load(file) && info.ID != 0)
                {
                    m_Items[info.ID] = info;
                }
            }
            return !file.IsFailed;
        }

        public CItemInfo GetByID(uint nType)
        {
            CItemInfo info;
            return m_Items.TryGetValue(nType, out info) ? info : null;
        }

        /// <summary>
        /// "name xcount"; the name alone for a count of 1 or less. The valid time is not shown.
        /// </summary>
        public string GetItemNameAndCount(uint nType, int nCount, int nMatune)
        {
            string name = GetItemName(nType);
            return nCount > 1 ? name + " x" + nCount : name;
        }

        /// <summary>
        /// The names of the given items, in order, each with its count.
        /// </summary>
        public string[] GetItemsNameList(List<CItemReward> items)
        {
            List<string> names = new List<string>();
            foreach (CItemReward item in items)
            {
                names.Add(GetItemNameAndCount(item.ItemId, item.Count, item.Matune));
            }
            return names.ToArray();
        }

        /// <summary>
        /// The item row that stands for a currency or value (item ids 1 to 9 are kept for them, by
        /// ItemNumerical_Type value), or null.
        /// </summary>
        public CItemInfo GetByNumType(ItemNumerical_Type numType)
        {
            return GetByID((uint)numType);
        }

        public string GetItemName(uint nType)
        {
            CItemInfo info = GetByID(nType);
            return info != null ? info.m_strName : string.Empty;
        }
    }
}
