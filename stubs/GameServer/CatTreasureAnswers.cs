// Stand-in for the game server's cat treasure: the pools' information and the draws.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

namespace GameServer
{
    /// <summary>
    /// The gold pool is open, the bound-coin pool is not (it opens only by a trigger or an activity,
    /// neither of which runs here). A role has one free draw of the gold pool, which gives it gold;
    /// the paid draws cost M coins, which come only from recharge (never paid here), so they are
    /// refused. The lucky list is the last draws of all roles.
    /// </summary>
    public class CatTreasureAnswers
    {
        public const ushort MaxRockTimes = 50;
        public const uint MBPerDraw = 10;
        public const int LuckyListLength = 10;
        public static readonly int[] FreeDrawGold = { 100, 200, 300 };

        public const byte RockNotEnoughMB = 1;
        public const byte RockNoFreeDraw = 2;
        public const byte RockPoolClosed = 3;

        private class RolePools
        {
            public Dictionary<byte, ushort> m_RockTimes = new Dictionary<byte, ushort>();
            public HashSet<byte> m_FreeTaken = new HashSet<byte>();
        }

        private class Lucky
        {
            public string m_strName;
            public byte m_nCoinType;
            public uint m_nCoins;
        }

        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, RolePools> m_Roles = new Dictionary<uint, RolePools>();
        private readonly List<Lucky> m_Lucky = new List<Lucky>();
        private readonly Random m_Random = new Random();

        public CatTreasureAnswers(ItemAnswers items)
        {
            m_Items = items;
        }

        public static CatTreasureAnswers Attach(GameServer server, ItemAnswers items)
        {
            CatTreasureAnswers a = new CatTreasureAnswers(items);
            server.Register(GameMsgType.MSG_C2S_GetCatTreasureInfo, a.OnGetInfo);
            server.Register(GameMsgType.MSG_C2S_RequestTreasureTimes, a.OnDraw);
            return a;
        }

        private RolePools Of(Session session)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return null;
            }
            lock (m_Roles)
            {
                RolePools role;
                if (!m_Roles.TryGetValue(session.m_Account.m_Role.m_nRoleID, out role))
                {
                    role = new RolePools();
                    m_Roles[session.m_Account.m_Role.m_nRoleID] = role;
                }
                return role;
            }
        }

        private static ushort RockTimes(RolePools role, byte pool)
        {
            ushort times;
            return role.m_RockTimes.TryGetValue(pool, out times) ? times : (ushort)0;
        }

        private static bool IsOpen(byte pool)
        {
            return pool == (byte)CatTreasureType.MoneyTreasure;
        }

        private void OnGetInfo(Session session, GameMsgType msgType, byte[] body)
        {
            RolePools role = Of(session);
            if (role == null)
            {
                return;
            }
            byte pool = new NetReadBuffer(body).GetByte();
            List<Lucky> lucky;
            lock (m_Lucky)
            {
                lucky = new List<Lucky>(m_Lucky);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc, w =>
            {
                w.PutString("One free draw of the gold pool; further draws cost M coins.");
                w.PutUShort(RockTimes(role, pool));
                w.PutUShort(MaxRockTimes);
                w.PutBool(IsOpen(pool) && !role.m_FreeTaken.Contains(pool));
                w.PutUShort((ushort)lucky.Count);
                foreach (Lucky l in lucky)
                {
                    w.PutString(l.m_strName);
                    w.PutByte(l.m_nCoinType);
                    w.PutUInt(l.m_nCoins);
                    w.PutByte(0);
                }
                w.PutUShort(1);
                w.PutUInt(1);
                w.PutUShort(1);
                w.PutUShort(MaxRockTimes);
                w.PutUInt(MBPerDraw);
            }));
        }

        /// <summary>
        /// The pool and the draw (0 free, 1 once, 2 five times): the free draw's gold, else the
        /// reason it is refused.
        /// </summary>
        private void OnDraw(Session session, GameMsgType msgType, byte[] body)
        {
            RolePools role = Of(session);
            if (role == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            byte pool = r.GetByte();
            byte draw = r.GetByte();
            byte error = !IsOpen(pool) ? RockPoolClosed
                : draw != (byte)DrawTimeType.CallFree ? RockNotEnoughMB
                : role.m_FreeTaken.Contains(pool) ? RockNoFreeDraw : (byte)0;
            ushort times = RockTimes(role, pool);
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestTreasureTimesSuc, w =>
                {
                    w.PutByte(pool);
                    w.PutByte(error);
                    w.PutUShort(times);
                    w.PutUShort(0);
                    w.PutUShort(0);
                    w.PutInt(0);
                    w.PutInt(0);
                }));
                return;
            }
            role.m_FreeTaken.Add(pool);
            role.m_RockTimes[pool] = ++times;
            int gold = FreeDrawGold[m_Random.Next(FreeDrawGold.Length)];
            m_Items.Mall.Pay(session, -gold);
            lock (m_Lucky)
            {
                m_Lucky.Insert(0, new Lucky() { m_strName = session.m_Account.m_Role.m_strName, m_nCoinType = pool, m_nCoins = (uint)gold });
                if (m_Lucky.Count > LuckyListLength)
                {
                    m_Lucky.RemoveAt(LuckyListLength);
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestTreasureTimesSuc, w =>
            {
                w.PutByte(pool);
                w.PutByte(0);
                w.PutUShort(times);
                w.PutUShort(1);
                w.PutByte(pool);
                w.PutUInt((uint)gold);
                w.PutByte(0);
                w.PutUShort(0);
                w.PutInt(0);
                w.PutInt(0);
            }));
        }
    }
}
