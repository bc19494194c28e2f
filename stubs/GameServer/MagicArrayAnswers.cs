// Stand-in for the game server's magic array: its arrays, draws, reward preview and coin exchange.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;

namespace GameServer
{
    /// <summary>
    /// Two arrays: 1 paid in gold, 2 in bound M coins (which come from recharge, never paid here).
    /// Each has a free single draw once per cool-down. A draw gives items of the table from the
    /// array's pool (an advanced one now and then) and a magic coin per item, all into the bag; a
    /// paid draw takes its price from the role's gold first. Magic coins buy the goods of the role's
    /// exchange list, which a refresh (paid in gold) draws anew from the exchange goods.
    /// </summary>
    public class MagicArrayAnswers
    {
        public const float FreeCallSeconds = 3600f;
        public const uint MagicCoin = 31040;
        public const byte ExchangeMoneyType = (byte)MoneyType.MONEY_GOLD;
        public const int ExchangeRefreshPrice = 100;
        public const int ExchangeListLength = 4;
        public const int AdvancedOneIn = 10;

        public const byte CallNoArray = 1;
        public const byte CallNotEnoughMoney = 2;
        public const byte ExchangeNotEnoughCoins = 1;
        public const byte ExchangeNoGood = 2;

        private class MagicArray
        {
            public ushort m_nIndex;
            public byte m_nMoneyType;
            public int m_nOnce;
            public int m_nTen;
        }

        private class Good
        {
            public uint m_nItem;
            public int m_nCoins;
        }

        private static readonly MagicArray[] s_Arrays =
        {
            new MagicArray() { m_nIndex = 1, m_nMoneyType = (byte)PrideLor.Client.Logic.MagicArray.MagicArrayMoneyType.MAMT_Money, m_nOnce = 1000, m_nTen = 9000 },
            new MagicArray() { m_nIndex = 2, m_nMoneyType = (byte)PrideLor.Client.Logic.MagicArray.MagicArrayMoneyType.MAMT_MBindCoin, m_nOnce = 100, m_nTen = 900 },
        };

        /// <summary>
        /// The rewards by level (MagicArrayRewardLevel: 0 advanced, 1 the others).
        /// </summary>
        private static readonly uint[][] s_Pool =
        {
            new uint[] { 20001 },
            new uint[] { 10801, 10901, 11201 },
        };

        private static readonly Good[] s_Goods =
        {
            new Good() { m_nItem = 50002, m_nCoins = 1 },
            new Good() { m_nItem = 50005, m_nCoins = 2 },
            new Good() { m_nItem = 50003, m_nCoins = 3 },
            new Good() { m_nItem = 20001, m_nCoins = 10 },
            new Good() { m_nItem = 40001, m_nCoins = 20 },
        };

        private class RoleArrays
        {
            public Dictionary<ushort, DateTime> m_NextFreeCall = new Dictionary<ushort, DateTime>();
            public HashSet<ushort> m_MoneyCalled = new HashSet<ushort>();
            public List<Good> m_Exchange;
        }

        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, RoleArrays> m_Roles = new Dictionary<uint, RoleArrays>();
        private readonly Random m_Random = new Random();

        public MagicArrayAnswers(ItemAnswers items)
        {
            m_Items = items;
        }

        public static MagicArrayAnswers Attach(GameServer server, ItemAnswers items)
        {
            MagicArrayAnswers a = new MagicArrayAnswers(items);
            server.Register(GameMsgType.MSG_C2S_RequestMagicArrayConfig, a.OnConfig);
            server.Register(GameMsgType.MSG_C2S_RequestCallMagicArray, a.OnCall);
            server.Register(GameMsgType.MSG_C2S_RequestPreviewReward, a.OnPreview);
            server.Register(GameMsgType.MSG_C2S_RequestExchangeList, a.OnExchangeList);
            server.Register(GameMsgType.MSG_C2S_RequestRefreshExchangeList, a.OnRefreshExchangeList);
            server.Register(GameMsgType.MSG_C2S_RequestDoExchangeItem, a.OnExchange);
            return a;
        }

        private RoleArrays Of(Session session)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return null;
            }
            lock (m_Roles)
            {
                RoleArrays role;
                if (!m_Roles.TryGetValue(session.m_Account.m_Role.m_nRoleID, out role))
                {
                    role = new RoleArrays();
                    m_Roles[session.m_Account.m_Role.m_nRoleID] = role;
                }
                return role;
            }
        }

        private static MagicArray ArrayOf(ushort index)
        {
            return Array.Find(s_Arrays, a => a.m_nIndex == index);
        }

        private static float FreeCallCD(RoleArrays role, ushort index)
        {
            DateTime next;
            if (!role.m_NextFreeCall.TryGetValue(index, out next))
            {
                return 0f;
            }
            return (float)Math.Max(0.0, (next - DateTime.Now).TotalSeconds);
        }

        private void OnConfig(Session session, GameMsgType msgType, byte[] body)
        {
            RoleArrays role = Of(session);
            if (role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SyncMagicArrayConfig, w =>
            {
                w.PutByte(ExchangeMoneyType);
                w.PutInt(ExchangeRefreshPrice);
                w.PutUShort((ushort)s_Arrays.Length);
                foreach (MagicArray a in s_Arrays)
                {
                    w.PutUShort(a.m_nIndex);
                    w.PutUShort(0);             // no call items
                    w.PutByte(a.m_nMoneyType);
                    w.PutInt(a.m_nOnce);
                    w.PutInt(a.m_nTen);
                    w.PutFloat(FreeCallCD(role, a.m_nIndex));
                    w.PutBool(role.m_MoneyCalled.Contains(a.m_nIndex));
                }
            }));
        }

        /// <summary>
        /// The array and the call (0 once, 1 ten times): a free single call when its cool-down is
        /// over, else paid from the role's gold (an array of bound M coins cannot be paid here).
        /// </summary>
        private void OnCall(Session session, GameMsgType msgType, byte[] body)
        {
            RoleArrays role = Of(session);
            if (role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            ushort index = r.GetUShort();
            byte callType = r.GetByte();
            MagicArray array = ArrayOf(index);
            bool ten = callType == (byte)PrideLor.Client.Logic.MagicArray.MagicArrayCallType.Ten;
            bool free = array != null && !ten && FreeCallCD(role, index) <= 0f;
            byte error = array == null ? CallNoArray : (byte)0;
            if (error == 0 && !free)
            {
                bool paid = array.m_nMoneyType == (byte)PrideLor.Client.Logic.MagicArray.MagicArrayMoneyType.MAMT_Money
                    && m_Items.Mall.Pay(session, ten ? array.m_nTen : array.m_nOnce);
                error = paid ? (byte)0 : CallNotEnoughMoney;
            }
            if (error != 0)
            {
                float left = FreeCallCD(role, index);
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, w =>
                {
                    w.PutByte(error);
                    w.PutUShort(index);
                    w.PutFloat(left);
                    w.PutUInt(0);
                    w.PutInt(0);
                    w.PutUShort(0);
                }));
                return;
            }
            if (free)
            {
                role.m_NextFreeCall[index] = DateTime.Now.AddSeconds(FreeCallSeconds);
            }
            else
            {
                role.m_MoneyCalled.Add(index);
            }
            List<KeyValuePair<byte, uint>> rewards = new List<KeyValuePair<byte, uint>>();
            for (int i = 0; i < (ten ? 10 : 1); i++)
            {
                byte level = m_Random.Next(AdvancedOneIn) == 0 ? (byte)MagicArrayRewardLevel.Advance : (byte)MagicArrayRewardLevel.Preview;
                uint item = s_Pool[level][m_Random.Next(s_Pool[level].Length)];
                ActivityAnswers.GiveItem(m_Items, session, item, 1);
                rewards.Add(new KeyValuePair<byte, uint>(level, item));
            }
            ActivityAnswers.GiveItem(m_Items, session, MagicCoin, (ushort)rewards.Count);
            float cd = FreeCallCD(role, index);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, w =>
            {
                w.PutByte(0);
                w.PutUShort(index);
                w.PutFloat(cd);
                w.PutUInt(MagicCoin);
                w.PutInt(rewards.Count);
                w.PutUShort((ushort)rewards.Count);
                foreach (KeyValuePair<byte, uint> reward in rewards)
                {
                    w.PutBool(reward.Key == (byte)MagicArrayRewardLevel.Advance);
                    w.PutByte(reward.Key);
                    w.PutUInt(reward.Value);
                    w.PutUShort(1);
                    w.PutInt(-1);
                }
            }));
        }

        /// <summary>
        /// A page of an array's pool of one level, with the items' icons.
        /// </summary>
        private void OnPreview(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            ushort index = r.GetUShort();
            byte level = r.GetByte();
            int page = r.GetInt();
            int count = r.GetInt();
            uint[] pool = level < s_Pool.Length ? s_Pool[level] : new uint[0];
            List<uint> shown = new List<uint>();
            for (int i = Math.Max(0, page) * Math.Max(0, count); i < pool.Length && shown.Count < count; i++)
            {
                shown.Add(pool[i]);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestPreviewRewardRes, w =>
            {
                w.PutUShort(index);
                w.PutByte(level);
                w.PutInt(page);
                w.PutInt(pool.Length);
                w.PutUShort((ushort)shown.Count);
                foreach (uint item in shown)
                {
                    w.PutUInt(item);
                    w.PutUShort(1);
                    w.PutInt(-1);
                }
                w.PutUShort((ushort)shown.Count);
                foreach (uint item in shown)
                {
                    PrideLor.Client.Data.Item.CItemInfo info = m_Items.GetInfo(item);
                    w.PutString(info != null ? info.m_strIcon : string.Empty);
                }
            }));
        }

        private List<Good> ExchangeOf(RoleArrays role, bool refresh)
        {
            if (role.m_Exchange == null || refresh)
            {
                List<Good> goods = new List<Good>(s_Goods);
                role.m_Exchange = new List<Good>();
                while (role.m_Exchange.Count < ExchangeListLength && goods.Count > 0)
                {
                    int i = m_Random.Next(goods.Count);
                    role.m_Exchange.Add(goods[i]);
                    goods.RemoveAt(i);
                }
            }
            return role.m_Exchange;
        }

        private void SendExchangeList(Session session, List<Good> goods)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestExchangeListRes, w =>
            {
                w.PutUInt(MagicCoin);
                w.PutUShort((ushort)goods.Count);
                for (int i = 0; i < goods.Count; i++)
                {
                    w.PutUShort((ushort)i);
                    w.PutInt(goods[i].m_nCoins);
                    w.PutUInt(goods[i].m_nItem);
                    w.PutUShort(1);
                    w.PutInt(-1);
                }
            }));
        }

        private void OnExchangeList(Session session, GameMsgType msgType, byte[] body)
        {
            RoleArrays role = Of(session);
            if (role != null)
            {
                SendExchangeList(session, ExchangeOf(role, false));
            }
        }

        /// <summary>
        /// A new list for the refresh price in gold; without the gold the refusal names the money
        /// type lacking.
        /// </summary>
        private void OnRefreshExchangeList(Session session, GameMsgType msgType, byte[] body)
        {
            RoleArrays role = Of(session);
            if (role == null)
            {
                return;
            }
            if (!m_Items.Mall.Pay(session, ExchangeRefreshPrice))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestRefreshExchangeListFail, w => w.PutByte(ExchangeMoneyType)));
                return;
            }
            SendExchangeList(session, ExchangeOf(role, true));
        }

        /// <summary>
        /// The good's index in the role's list: its magic coins taken, the item given.
        /// </summary>
        private void OnExchange(Session session, GameMsgType msgType, byte[] body)
        {
            RoleArrays role = Of(session);
            if (role == null)
            {
                return;
            }
            int index = new NetReadBuffer(body).GetInt();
            List<Good> goods = ExchangeOf(role, false);
            byte error = index < 0 || index >= goods.Count ? ExchangeNoGood
                : !ActivityAnswers.TakeItem(m_Items, session, MagicCoin, goods[index].m_nCoins) ? ExchangeNotEnoughCoins : (byte)0;
            if (error == 0)
            {
                ActivityAnswers.GiveItem(m_Items, session, goods[index].m_nItem, 1);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestDoExchangeItemRes, w => w.PutByte(error)));
        }
    }
}
