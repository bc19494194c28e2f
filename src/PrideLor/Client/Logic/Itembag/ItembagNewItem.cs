/*
 * Keeps a list of item-bag slots, as column and grid pairs, that count as new, and saves it to a
 * file. Load reads the file line by line, decrypts and trims each line, and parses it into an
 * entry. AddItem, RemoveItem and IsNew change or query that list in memory, and Save writes it
 * back encrypted to the path last given to Load. Item types recorded by AddUnEquipItem are held
 * until RemoveUnEquipItemFromNew finds them in the player's items and clears their slots.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Logic.Itembag
{
    public class ItembagNewItem
    {
        public ItembagNewItem()
        {
        }

        public List<PrideLor.Client.Network.Item.MoveItemInfo> ListNewItem
        {
            get
            {
                return mListNewItem;
            }
        }

        public void Load(string path)
        {
            // Both lists are reset before reading. The path is stored even when the file does not
            // exist, so a later Save creates it there.
            mListNewItem.Clear();
            mListEquipItem.Clear();
            mFilePath = path;
            if (System.IO.File.Exists(path))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(path, PrideLor.Client.Common.CommonFunc.GetCharsetEncoding()))
                {
                    char[] trimStart = new char[]
                    {
                        ' ',
                        '\t'
                    };
                    char[] trimEnd = new char[]
                    {
                        ' ',
                        '\r',
                        '\n',
                        '\t'
                    };
                    string storedLine;
                    while ((storedLine = reader.ReadLine()) != null)
                    {
                        // Whitespace is trimmed only after decryption, because the padding is part
                        // of the decrypted text and not the stored line.
                        string line = PrideLor.Client.Common.XQConvert.Decrypt(storedLine);
                        line = line.TrimStart(trimStart);
                        line = line.TrimEnd(trimEnd);
                        PrideLor.Client.Network.Item.MoveItemInfo moveItemInfo = this.ParseLine(line);
                        if (moveItemInfo != null)
                        {
                            this.mListNewItem.Add(moveItemInfo);
                        }
                    }
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// The path and the equip-type list are kept. A Save after this writes an empty file again
        /// at the same path.
        /// </summary>
        public void Delete()
        {
            if (System.IO.File.Exists(this.mFilePath))
            {
                System.IO.File.Delete(this.mFilePath);
            }
            this.mListNewItem.Clear();
        }

        /// <summary>
        /// Columns other than the three accepted by CheckValidColumn are ignored without notice.
        /// Duplicates are not checked, so adding the same slot twice stores it twice.
        /// </summary>
        public void AddItem(PrideLor.Client.Common.Item_Column column, ushort grid)
        {
            if (this.CheckValidColumn(column))
            {
                PrideLor.Client.Network.Item.MoveItemInfo moveItemInfo = new PrideLor.Client.Network.Item.MoveItemInfo();
                moveItemInfo.mColumn = (ushort)column;
                moveItemInfo.mIndex = grid;
                this.mListNewItem.Add(moveItemInfo);
            }
        }

        /// <summary>
        /// Only the first matching entry is removed. If a slot was added twice, IsNew still returns
        /// true after one call.
        /// </summary>
        public void RemoveItem(ushort column, ushort grid)
        {
            PrideLor.Client.Network.Item.MoveItemInfo item = this.GetItem(column, grid);
            if (item != null)
            {
                this.mListNewItem.Remove(item);
            }
        }

        /// <summary>
        /// Does nothing until Load has set a path. The file is opened for overwrite before the
        /// count check, so an empty list leaves an empty file.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(this.mFilePath))
            {
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(this.mFilePath, false, PrideLor.Client.Common.CommonFunc.GetCharsetEncoding()))
                {
                    PrideLor.Client.Network.Item.MoveItemInfo moveItemInfo;
                    string value;
                    if (this.mListNewItem.Count > 0)
                    {
                        for (int i = 0; i < this.mListNewItem.Count; i++)
                        {
                            moveItemInfo = this.mListNewItem[i];
                            if (moveItemInfo != null)
                            {
                                // Each entry is stored as "column,grid", for example column 1 and
                                // grid 7 give "1,7", which ParseLine reads back.
                                value = moveItemInfo.mColumn.ToString() + "," + moveItemInfo.mIndex.ToString();
                                writer.WriteLine(PrideLor.Client.Common.XQConvert.Encrypt(value));
                            }
                        }
                    }
                }
            }
        }

        public bool IsNew(ushort column, ushort grid)
        {
            PrideLor.Client.Network.Item.MoveItemInfo item = this.GetItem(column, grid);
            return item != null;
        }

        public void AddUnEquipItem(uint itemType)
        {
            this.mListEquipItem.Add(itemType);
        }

        /// <summary>
        /// For each recorded item type now found in a column other than ItemBagColumn_Expandable, its
        /// slot stops being new and the type is dropped. Types not yet found stay for a later call.
        /// </summary>
        public void RemoveUnEquipItemFromNew(PrideLor.Client.Logic.Role.PlayerItem item)
        {
            List<uint> mRem = new List<uint>();
            PrideLor.Client.Network.Item.CItemBase cItemBase = null;
            int i;
            for (i = 0; i < this.mListEquipItem.Count; i++)
            {
                cItemBase = item.GetItemByType(this.mListEquipItem[i]);
                if (cItemBase != null && cItemBase.m_nColumn != (ushort)PrideLor.Client.Common.Item_Column.ItemBagColumn_Expandable)
                {
                    this.RemoveItem(cItemBase.m_nColumn, cItemBase.m_nIndex);
                    mRem.Add(this.mListEquipItem[i]);
                }
            }

            // Types are removed after the scan, because removing them inside the first loop would
            // shift the indices it walks.
            for (i = 0; i < mRem.Count; i++)
            {
                if (this.mListEquipItem.Contains(mRem[i]))
                {
                    this.mListEquipItem.Remove(mRem[i]);
                }
            }
        }

        /// <summary>
        /// Accepts only ItemBagColumn, ItemBagColumn_Expandable and ItemBagColumn_Badge.
        /// </summary>
        private bool CheckValidColumn(PrideLor.Client.Common.Item_Column column)
        {
            return column == PrideLor.Client.Common.Item_Column.ItemBagColumn ||
                column == PrideLor.Client.Common.Item_Column.ItemBagColumn_Expandable ||
                column == PrideLor.Client.Common.Item_Column.ItemBagColumn_Badge;
        }

        /// <summary>
        /// Linear scan that returns the first entry matching both column and grid, or null.
        /// </summary>
        private PrideLor.Client.Network.Item.MoveItemInfo GetItem(ushort column, ushort grid)
        {
            PrideLor.Client.Network.Item.MoveItemInfo result = null;
            PrideLor.Client.Network.Item.MoveItemInfo moveItemInfo = null;
            for (int i = 0; i < this.mListNewItem.Count; i++)
            {
                moveItemInfo = this.mListNewItem[i];
                if (moveItemInfo != null && moveItemInfo.mColumn == column && moveItemInfo.mIndex == grid)
                {
                    result = moveItemInfo;
                    break;
                }
            }
            return result;
        }

        private PrideLor.Client.Network.Item.MoveItemInfo ParseLine(string line)
        {
            string[] fields = line.Split(new char[]
            {
                ','
            });
            PrideLor.Client.Network.Item.MoveItemInfo result = null;
            // A line with fewer than two fields, such as an empty line, gives null and is skipped
            // by Load. Fields after the second are ignored.
            if (fields.Length >= 2)
            {
                ushort column = 0;
                // A field that fails to parse leaves 0. "x,5" therefore gives column 0, grid 5 and
                // is still added.
                ushort.TryParse(fields[0], out column);
                ushort index = 0;
                ushort.TryParse(fields[1], out index);
                result = new PrideLor.Client.Network.Item.MoveItemInfo();
                result.mColumn = column;
                result.mIndex = index;
            }
            return result;
        }

        private List<PrideLor.Client.Network.Item.MoveItemInfo> mListNewItem = new List<PrideLor.Client.Network.Item.MoveItemInfo>();

        /// <summary>
        /// Item types waiting for RemoveUnEquipItemFromNew. They are not saved to the file.
        /// </summary>
        private List<uint> mListEquipItem = new List<uint>();

        private string mFilePath = string.Empty;
    }
}
