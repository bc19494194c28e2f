// Stand-in for the game server's items: each role's bag (a few items from the item table for a new role) and wearing clothes.
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;

namespace GameServer
{
    /// <summary>
    /// The roles' items by column and index. A new role gets the clothes of the item table that
    /// fit its sex (in the cloth bag) and the table's expendables (a few of each). The item packet
    /// sent with the role lists them in the layout PlayerItem.SerializeItem reads; wearing a cloth
    /// moves it to the equip column (its slot) and what the slot held back to its place, and the
    /// client gets each changed place as a RefreshItem.
    /// </summary>
    public class ItemAnswers
    {
        public const ushort UnequipColumn = 5;
        public const uint FirstTableItem = 100;

        public class ServerItem
        {
            public CItemInfo m_Info;
            public ushort m_nCount = 1;
            public int m_nMatune = -1;
        }

        private readonly GameServer m_Server;
        private readonly Dictionary<uint, SortedDictionary<uint, ServerItem>> m_RoleItems = new Dictionary<uint, SortedDictionary<uint, ServerItem>>();
        private readonly List<CItemInfo> m_Table = new List<CItemInfo>();

        /// <summary>
        /// The folder holding StaticData/item.bytes; by default the working folder's StreamingAssets.
        /// </summary>
        public string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        public ItemAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static ItemAnswers Attach(GameServer server)
        {
            ItemAnswers items = new ItemAnswers(server);
            server.ItemPacketWriter = items.WriteItemPacket;
            server.Register(GameMsgType.MSG_C2S_ChangeEquipItem, items.OnChangeEquip);
            return items;
        }

        public List<CItemInfo> Table
        {
            get
            {
                if (m_Table.Count == 0)
                {
                    string path = Path.Combine(Path.Combine(DataFolder, "StaticData"), "item.bytes");
                    XQFileStream file = new XQFileStream();
                    if (File.Exists(path) && file.Open(File.ReadAllBytes(path)))
                    {
                        ushort count = 0;
                        file.ReadUShort(ref count);
                        for (int i = 0; i < count; i++)
                        {
                            CItemInfo info = new CItemInfo();
                            if (!info.Load(file))
                            {
                                break;
                            }
                            m_Table.Add(info);
                        }
                    }
                }
                return m_Table;
            }
        }

        public CItemInfo GetInfo(uint itemType)
        {
            foreach (CItemInfo info in Table)
            {
                if (info.m_nType == itemType)
                {
                    return info;
                }
            }
            return null;
        }

        private static uint Key(ushort column, ushort index)
        {
            return ((uint)column << 16) | index;
        }

        /// <summary>
        /// The role's items (key: column &lt;&lt; 16 | index), given out on first use.
        /// </summary>
        public SortedDictionary<uint, ServerItem> GetItems(Role role)
        {
            SortedDictionary<uint, ServerItem> items;
            if (!m_RoleItems.TryGetValue(role.m_nRoleID, out items))
            {
                items = new SortedDictionary<uint, ServerItem>();
                m_RoleItems[role.m_nRoleID] = items;
                foreach (CItemInfo info in Table)
                {
                    if (info.m_nType < FirstTableItem)
                    {
                        continue;
                    }
                    if (info.IsCloth() && (info.m_SexNeed == Sex_Type.None || (byte)info.m_SexNeed == role.m_nSex))
                    {
                        AddItem(role, info, 1);
                    }
                    else if (info.IsExpendable())
                    {
                        AddItem(role, info, (ushort)Math.Min(3, (int)info.m_nMaxStackCount));
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Puts count of an item at the first free index of its bag column; returns the index.
        /// </summary>
        public ushort AddItem(Role role, CItemInfo info, ushort count)
        {
            SortedDictionary<uint, ServerItem> items = GetItems(role);
            ushort column = (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info);
            ushort index = 0;
            while (items.ContainsKey(Key(column, index)))
            {
                index++;
            }
            items[Key(column, index)] = new ServerItem() { m_Info = info, m_nCount = count, m_nMatune = info.m_nMatune };
            return index;
        }

        private static void WriteBody(NetWriteBuffer w, ServerItem item)
        {
            w.PutUShort(item.m_nCount);
            w.PutInt(item.m_nMatune);
            if (item.m_Info.IsEquip())
            {
                w.PutUInt(0);
            }
        }

        /// <summary>
        /// The item packet: a count, then per item its column, index, type and body.
        /// </summary>
        public byte[] WriteItemPacket(Account account)
        {
            SortedDictionary<uint, ServerItem> items = GetItems(account.m_Role);
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutUShort((ushort)items.Count);
            foreach (KeyValuePair<uint, ServerItem> kv in items)
            {
                w.PutUShort((ushort)(kv.Key >> 16));
                w.PutUShort((ushort)(kv.Key & 0xFFFF));
                w.PutUInt(kv.Value.m_Info.m_nType);
                WriteBody(w, kv.Value);
            }
            return w.ToArray();
        }

        /// <summary>
        /// One place of the role's items as the client's RefreshItem reads it (empty or not).
        /// </summary>
        public void SendPlace(Session session, ushort column, ushort index)
        {
            ServerItem item;
            GetItems(session.m_Account.m_Role).TryGetValue(Key(column, index), out item);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefreshItem, w =>
            {
                w.PutUInt(item != null ? item.m_Info.m_nType : 0);
                w.PutUShort(column);
                w.PutUShort(1);
                w.PutUShort(index);
                w.PutByte((byte)(item != null ? 1 : 0));
                if (item != null)
                {
                    WriteBody(w, item);
                }
            }));
        }

        /// <summary>
        /// Entries of (slot, column, index), each three shorts: wear the item at the place in the
        /// slot, or take the slot off (column 5, index the slot).
        /// </summary>
        private void OnChangeEquip(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            SortedDictionary<uint, ServerItem> items = GetItems(session.m_Account.m_Role);
            ushort equip = (ushort)Item_Column.ItemRoleColumn_Equip;
            NetReadBuffer r = new NetReadBuffer(body);
            while (r.Remaining >= 6)
            {
                ushort slot = (ushort)r.GetShort();
                ushort column = (ushort)r.GetShort();
                ushort index = (ushort)r.GetShort();
                ServerItem worn;
                items.TryGetValue(Key(equip, slot), out worn);
                if (column == UnequipColumn && index == slot)
                {
                    if (worn != null)
                    {
                        items.Remove(Key(equip, slot));
                        ushort free = AddItem(session.m_Account.m_Role, worn.m_Info, worn.m_nCount);
                        SendPlace(session, equip, slot);
                        SendPlace(session, (ushort)Item_Column.ItemBagColumn_ClothCapsule, free);
                    }
                    continue;
                }
                ServerItem item;
                if (!items.TryGetValue(Key(column, index), out item) || !item.m_Info.IsCloth() || item.m_Info.GetClothPos() != slot)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeEquipItemFail, w => { w.PutByte(1); w.PutUShort(column); w.PutUShort(index); }));
                    return;
                }
                items[Key(equip, slot)] = item;
                if (worn != null)
                {
                    items[Key(column, index)] = worn;
                }
                else
                {
                    items.Remove(Key(column, index));
                }
                SendPlace(session, column, index);
                SendPlace(session, equip, slot);
            }
        }
    }
}
