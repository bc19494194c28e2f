// Stand-in for the game server's items: each role's bag (a few items from the item table for a new role), wearing clothes,
// using items, cool-downs and the storage.
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace GameServer
{
    /// <summary>
    /// The roles' items by column and index. A new role gets the clothes of the item table that
    /// fit its sex (in the cloth bag) and the table's expendables (a few of each). The item packet
    /// sent with the role lists them in the layout PlayerItem.SerializeItem reads; a worn cloth is
    /// in the equip column (its slot) and stays at its place in the bag, and the client gets each
    /// changed place as a RefreshItem. Using an item acts by its kind in the item
    /// table (see UseItems); the storage holds what the role moves there, up to the capacity it
    /// bought with gold.
    /// </summary>
    public class ItemAnswers
    {
        public const ushort UnequipColumn = 5;
        public const uint FirstTableItem = 100;
        public const int BadgeCapacity = 1;
        public const int StorageCapacityStart = 10;
        public const int StorageCapacityStep = 10;
        public const int StorageCapacityPrice = 100;
        public const ushort ExpGene = 1;
        public const ushort TransformGene = 101;
        public const int ExpPercent = 100;
        public const byte UseItemNoItem = 1;
        public const byte UseItemNoUse = 2;
        public const byte ChangeEquipNotFit = 2;
        public const uint EqualizeGold = 100;

        public class ServerItem
        {
            public CItemInfo m_Info;
            public ushort m_nCount = 1;
            public int m_nMatune = -1;
            public uint m_nEffectId;
        }

        private readonly GameServer m_Server;
        private readonly Dictionary<uint, SortedDictionary<uint, ServerItem>> m_RoleItems = new Dictionary<uint, SortedDictionary<uint, ServerItem>>();
        private readonly List<CItemInfo> m_Table = new List<CItemInfo>();
        private readonly Dictionary<uint, int> m_StorageCapacity = new Dictionary<uint, int>();
        private readonly Random m_Random = new Random();

        /// <summary>
        /// The buffs that items give are kept with the role's profile.
        /// </summary>
        public ProfileAnswers Profiles;

        /// <summary>
        /// The role's gold (set by MallAnswers.Attach).
        /// </summary>
        public MallAnswers Mall;

        /// <summary>
        /// Uses of items that other answers own (count of the item at the place, as used): true when
        /// one took the item.
        /// </summary>
        public List<Func<Session, CItemInfo, int, bool>> ItemUses = new List<Func<Session, CItemInfo, int, bool>>();

        /// <summary>
        /// Items of the table that a new role does not get (other answers give them).
        /// </summary>
        public HashSet<uint> NotForNewRoles = new HashSet<uint>();

        /// <summary>
        /// The folder holding StaticData/item.bytes; by default the working folder's StreamingAssets.
        /// </summary>
        public string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        public ItemAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static ItemAnswers Attach(GameServer server, ProfileAnswers profiles)
        {
            ItemAnswers items = new ItemAnswers(server);
            items.Profiles = profiles;
            server.ItemPacketWriter = items.WriteItemPacket;
            server.RoleEntered.Add(items.SendBagConfig);
            server.Register(GameMsgType.MSG_C2S_ChangeEquipItem, items.OnChangeEquip);
            server.Register(GameMsgType.MSG_C2S_UseItem, items.OnUseItem);
            server.Register(GameMsgType.MSG_C2S_UseMutipleItem, items.OnUseMutipleItem);
            server.Register(GameMsgType.MSG_C2S_GetCoolDown, items.OnGetCoolDown);
            server.Register(GameMsgType.MSG_C2S_AddStorageCapacity, items.OnAddStorageCapacity);
            server.Register(GameMsgType.MSG_C2S_MoveItem, items.OnMoveItem);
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
                    if (info.m_nType < FirstTableItem || NotForNewRoles.Contains(info.m_nType))
                    {
                        continue;
                    }
                    if ((info.IsCloth() && (info.m_SexNeed == Sex_Type.None || (byte)info.m_SexNeed == role.m_nSex)) || info.IsVehicle())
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
        /// Puts count of an item on a place of its bag column that holds the same item and has room
        /// for them, else at the first free index; returns the index.
        /// </summary>
        public ushort AddItem(Role role, CItemInfo info, ushort count)
        {
            return AddItem(role, info, count, (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info));
        }

        private ushort AddItem(Role role, CItemInfo info, ushort count, ushort column)
        {
            SortedDictionary<uint, ServerItem> items = GetItems(role);
            ServerItem same;
            ushort index = 0;
            while (items.TryGetValue(Key(column, index), out same))
            {
                if (same.m_Info == info && same.m_nCount + count <= info.m_nMaxStackCount)
                {
                    same.m_nCount += count;
                    return index;
                }
                index++;
            }
            items[Key(column, index)] = new ServerItem() { m_Info = info, m_nCount = count, m_nMatune = info.m_nMatune, m_nEffectId = info.m_nClothEffect };
            return index;
        }

        private static void WriteBody(NetWriteBuffer w, ServerItem item)
        {
            w.PutUShort(item.m_nCount);
            w.PutInt(item.m_nMatune);
            if (item.m_Info.IsEquip())
            {
                w.PutUInt(item.m_nEffectId);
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
        /// One place of the role's items as the client's RefreshItem reads it (empty or not); a worn
        /// cloth's other place (its bag place, or its slot) goes with it.
        /// </summary>
        public void SendPlace(Session session, ushort column, ushort index)
        {
            ServerItem item;
            SortedDictionary<uint, ServerItem> items = GetItems(session.m_Account.m_Role);
            items.TryGetValue(Key(column, index), out item);
            SendOnePlace(session, column, index, item);
            foreach (uint key in PlacesOf(items, item))
            {
                if (key != Key(column, index))
                {
                    SendOnePlace(session, (ushort)(key >> 16), (ushort)(key & 0xFFFF), item);
                }
            }
        }

        /// <summary>
        /// The places that hold the item: a worn cloth is at its slot and at its place in the bag.
        /// </summary>
        private static List<uint> PlacesOf(SortedDictionary<uint, ServerItem> items, ServerItem item)
        {
            List<uint> places = new List<uint>();
            foreach (KeyValuePair<uint, ServerItem> kv in items)
            {
                if (item != null && kv.Value == item)
                {
                    places.Add(kv.Key);
                }
            }
            return places;
        }

        private static void SendOnePlace(Session session, ushort column, ushort index, ServerItem item)
        {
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
        /// slot, or take the slot off (column 5, index the slot). A worn cloth stays at its place in
        /// the bag (the bag lists it, marked as worn, and takes it off from there).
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
                        SendPlace(session, equip, slot);
                        SendPlaces(session, items, worn);
                    }
                    continue;
                }
                ServerItem item;
                if (!items.TryGetValue(Key(column, index), out item) || !item.m_Info.IsCloth() || item.m_Info.GetClothPos() != slot)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeEquipItemFail, w => { w.PutByte(ChangeEquipNotFit); w.PutUShort(column); w.PutUShort(index); }));
                    return;
                }
                items[Key(equip, slot)] = item;
                SendPlace(session, equip, slot);
                if (worn != null && worn != item)
                {
                    SendPlaces(session, items, worn);
                }
            }
        }

        private static void SendPlaces(Session session, SortedDictionary<uint, ServerItem> items, ServerItem item)
        {
            foreach (uint key in PlacesOf(items, item))
            {
                SendOnePlace(session, (ushort)(key >> 16), (ushort)(key & 0xFFFF), item);
            }
        }

        /// <summary>
        /// The bag's settings, after the role data: badge and storage capacity and what a storage
        /// step costs (gold).
        /// </summary>
        private void SendBagConfig(Session session, Account account)
        {
            int capacity = StorageCapacity(account.m_Role);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncBagConfig, w =>
            {
                w.PutInt(BadgeCapacity);
                w.PutInt(capacity);
                w.PutString("Keep items in the storage to free the bag.");
                w.PutInt((int)Money_Type.GoldCoin);
                w.PutInt(StorageCapacityPrice);
            }));
        }

        private int StorageCapacity(Role role)
        {
            int capacity;
            return m_StorageCapacity.TryGetValue(role.m_nRoleID, out capacity) ? capacity : StorageCapacityStart;
        }

        /// <summary>
        /// No item of the table has a cool-down tag, so no cool-down runs.
        /// </summary>
        private void OnGetCoolDown(Session session, GameMsgType msgType, byte[] body)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCoolDown, w => w.PutUShort(0)));
        }

        /// <summary>
        /// One storage step for its price in gold.
        /// </summary>
        private void OnAddStorageCapacity(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Role role = session.m_Account.m_Role;
            if (!Mall.Pay(session, StorageCapacityPrice))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AddStorageFail, w => w.PutInt((int)ItemMessage_EAddStorageResult.ItemMessageAddStorageResult_NoEnoughMoney)));
                return;
            }
            int capacity = StorageCapacity(role) + StorageCapacityStep;
            m_StorageCapacity[role.m_nRoleID] = capacity;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AddStorageSuccess, w => w.PutInt(capacity)));
        }

        /// <summary>
        /// A count, then (column, index) places: bag places go to free storage places, storage
        /// places back to their item's own column. All or none: a storage without room for every
        /// item refuses.
        /// </summary>
        private void OnMoveItem(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Role role = session.m_Account.m_Role;
            SortedDictionary<uint, ServerItem> items = GetItems(role);
            ushort storage = (ushort)Item_Column.ItemBagColumn_Storage;
            NetReadBuffer r = new NetReadBuffer(body);
            ushort count = r.GetUShort();
            List<MoveItemInfo> from = new List<MoveItemInfo>();
            int toStorage = 0;
            for (int i = 0; i < count; i++)
            {
                MoveItemInfo place = new MoveItemInfo();
                place.doDecode(r);
                if (!r.ReadError && items.ContainsKey(Key(place.mColumn, place.mIndex)) && place.mColumn != (ushort)Item_Column.ItemRoleColumn_Equip)
                {
                    from.Add(place);
                    toStorage += place.mColumn != storage ? 1 : 0;
                }
            }
            int stored = 0;
            foreach (uint key in items.Keys)
            {
                stored += (key >> 16) == storage ? 1 : 0;
            }
            if (stored + toStorage > StorageCapacity(role))
            {
                int left = StorageCapacity(role) - stored;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MoveItemFail, w => { w.PutInt((int)ItemMessage_EMoveItemResult.ItemMessageMoveItemResult_StorageMax); w.PutInt(left); }));
                return;
            }
            List<MoveItemInfo> to = new List<MoveItemInfo>();
            foreach (MoveItemInfo place in from)
            {
                ServerItem item = items[Key(place.mColumn, place.mIndex)];
                items.Remove(Key(place.mColumn, place.mIndex));
                // A worn cloth put in the storage is taken off.
                foreach (uint worn in PlacesOf(items, item))
                {
                    items.Remove(worn);
                    SendPlace(session, (ushort)(worn >> 16), (ushort)(worn & 0xFFFF));
                }
                ushort column = place.mColumn == storage ? (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(item.m_Info) : storage;
                ushort index = 0;
                while (items.ContainsKey(Key(column, index)))
                {
                    index++;
                }
                items[Key(column, index)] = item;
                to.Add(new MoveItemInfo() { mColumn = column, mIndex = index });
                SendPlace(session, place.mColumn, place.mIndex);
                SendPlace(session, column, index);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_MoveItemSuccess, w =>
            {
                w.PutUShort((ushort)to.Count);
                foreach (MoveItemInfo place in to)
                {
                    place.doEncode(w);
                }
            }));
        }

        /// <summary>
        /// Column, index, then the role it is used on (0: the user).
        /// </summary>
        private void OnUseItem(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            ushort column = r.GetUShort();
            ushort index = r.GetUShort();
            UseItems(session, column, index, 0, 1, false);
        }

        /// <summary>
        /// Column, index, the item type and how many of it.
        /// </summary>
        private void OnUseMutipleItem(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            ushort column = r.GetUShort();
            ushort index = r.GetUShort();
            uint itemType = r.GetUInt();
            int count = r.GetInt();
            UseItems(session, column, index, itemType, count, true);
        }

        /// <summary>
        /// Uses count of the item at the place, by its kind in the item table: a packet opens into
        /// gold and one of each horn of the table (OpenPackageResult), a box into one
        /// cloth of the role's sex chosen at random (OpenBoxResult; a cloth the role already owns for
        /// good becomes EqualizeGold instead, told by EqualizeResult), a transform item gives the
        /// removable transform buff, a plain expendable with a valid time an experience buff for
        /// that time; other answers take their own items (ItemUses). Each use takes one from the
        /// place. The user hears OpenBoxResult / OpenPackageResult for those kinds, else the place
        /// (RefreshItem) and, for a use of several, UseMutipleItemSuc; an item that is not there in
        /// that count, or has no use, answers UseItemFailed.
        /// </summary>
        private void UseItems(Session session, ushort column, ushort index, uint itemType, int count, bool mutiple)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Role role = session.m_Account.m_Role;
            ServerItem item;
            if (!GetItems(role).TryGetValue(Key(column, index), out item) || (mutiple && item.m_Info.m_nType != itemType) || count < 1 || count > item.m_nCount)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UseItemFailed, w => w.PutByte(UseItemNoItem)));
                return;
            }
            CItemInfo info = item.m_Info;
            List<RewardItemElem> rewards = new List<RewardItemElem>();
            uint money = 0;
            bool used = true;
            if (info.IsPacketExpandable())
            {
                money = (uint)(100 * count);
                foreach (CItemInfo other in Table)
                {
                    if (other.m_nType >= FirstTableItem && other.IsExpendable() && other.m_anType[1] == CItemInfo.Expendable_Horn)
                    {
                        rewards.Add(new RewardItemElem() { m_nItemID = other.m_nType, m_nCount = (ushort)count, m_nMatune = other.m_nMatune });
                    }
                }
            }
            else if (info.IsBoxExpandable())
            {
                List<CItemInfo> clothes = Table.FindAll(c => c.IsCloth() && (c.m_SexNeed == Sex_Type.None || (byte)c.m_SexNeed == role.m_nSex));
                for (int i = 0; i < count && clothes.Count > 0; i++)
                {
                    CItemInfo cloth = clothes[m_Random.Next(clothes.Count)];
                    rewards.Add(new RewardItemElem() { m_nItemID = cloth.m_nType, m_nCount = 1, m_nMatune = cloth.m_nMatune });
                }
            }
            else if (info.IsTransformExpandable())
            {
                Profiles.AddBuff(session, new BuffInfo() { m_nGeneID = TransformGene, m_nBuffType = (byte)BuffType.Transform, m_nBuffSrcType = (byte)BuffSrcType.Gene, m_strItemType = info.m_nType, m_bCanRemove = true, m_nLeftTime = -1 });
            }
            else if (info.IsExpendable() && info.m_anType[1] == 0 && info.m_nMatune > 0)
            {
                Profiles.AddBuff(session, new BuffInfo() { m_nGeneID = ExpGene, m_nBuffType = (byte)BuffType.Exp, m_nBuffSrcType = (byte)BuffSrcType.Gene, m_nPercent = ExpPercent, m_strItemType = info.m_nType, m_nLeftTime = info.m_nMatune * count });
            }
            else
            {
                used = ItemUses.Exists(use => use(session, info, count));
            }
            if (!used)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UseItemFailed, w => w.PutByte(UseItemNoUse)));
                return;
            }
            item.m_nCount -= (ushort)count;
            if (item.m_nCount == 0)
            {
                GetItems(role).Remove(Key(column, index));
            }
            SendPlace(session, column, index);
            List<RewardItemElem> equalized = new List<RewardItemElem>();
            foreach (RewardItemElem reward in rewards)
            {
                CItemInfo got = GetInfo(reward.m_nItemID);
                if (got.IsCloth() && reward.m_nMatune == -1 && new List<ServerItem>(GetItems(role).Values).Exists(i => i.m_Info == got && i.m_nMatune == -1))
                {
                    equalized.Add(reward);
                    continue;
                }
                ushort at = AddItem(role, got, reward.m_nCount);
                SendPlace(session, (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(got), at);
            }
            if (info.IsPacketExpandable())
            {
                Mall.Pay(session, -(int)money);
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_OpenPackageResult, w => { w.PutInt(count); w.PutUInt(info.m_nType); w.PutInt((int)money); w.PutInt(0); WriteRewards(w, rewards); }));
            }
            else if (info.IsBoxExpandable())
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_OpenBoxResult, w => { w.PutInt(count); w.PutUInt(info.m_nType); WriteRewards(w, rewards); }));
                if (equalized.Count > 0)
                {
                    Mall.Pay(session, -(int)EqualizeGold * equalized.Count);
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2G_EqualizeResult, w =>
                    {
                        w.PutUShort((ushort)equalized.Count);
                        foreach (RewardItemElem cloth in equalized)
                        {
                            w.PutByte((byte)ItemNumerical_Type.Money);
                            w.PutUInt(EqualizeGold);
                            w.PutUInt(cloth.m_nItemID);
                            w.PutUShort(cloth.m_nCount);
                            w.PutInt(cloth.m_nMatune);
                        }
                    }));
                }
            }
            else if (mutiple)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UseMutipleItemSuc, w => { w.PutUInt(info.m_nType); w.PutInt(count); w.PutString(string.Empty); }));
            }
        }

        public static void WriteRewards(NetWriteBuffer w, List<RewardItemElem> rewards)
        {
            w.PutUShort((ushort)rewards.Count);
            foreach (RewardItemElem reward in rewards)
            {
                w.PutUInt(reward.m_nItemID);
                w.PutUShort(reward.m_nCount);
                w.PutInt(reward.m_nMatune);
            }
        }
    }
}
