// Stand-in for the game server's rankings: the ranking types, each ranking's pages and the reward rules of a ranking.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

namespace GameServer
{
    /// <summary>
    /// Two rankings of the roles that entered the world in this run: by level (then experience), and
    /// by the marks of the matches they ended this week (RoomAnswers.Ended), whose places earn the
    /// rewards its rules list. A ranking is always computed (ready); last week's marks are kept when
    /// a new week starts, and the rankings have no active board.
    /// </summary>
    public class RankingAnswers
    {
        public const byte LevelType = 1;
        public const byte MarkType = 5;

        /// <summary>
        /// The marks ranking's reward tiers: first place, second, third, then fourth to tenth.
        /// </summary>
        public static readonly ushort[,] MarkRewardPlaces = { { 1, 1 }, { 2, 2 }, { 3, 3 }, { 4, 10 } };
        public static readonly int[] MarkRewardGold = { 3000, 2000, 1000, 500 };

        private class Entry
        {
            public Account m_Account;
            public string m_strValue;
        }

        private readonly GameServer m_Server;
        private readonly List<Account> m_Roles = new List<Account>();
        private readonly Dictionary<uint, uint> m_WeekMarks = new Dictionary<uint, uint>();
        private Dictionary<uint, uint> m_LastWeekMarks = new Dictionary<uint, uint>();
        private DateTime m_Week = WeekOf(DateTime.Now);

        public RankingAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static RankingAnswers Attach(GameServer server, RoomAnswers rooms)
        {
            RankingAnswers ranking = new RankingAnswers(server);
            server.RoleEntered.Add(ranking.OnRoleEntered);
            rooms.Ended += ranking.OnMatchEnded;
            server.Register(GameMsgType.MSG_C2S_GetRankingTypes, ranking.OnGetRankingTypes);
            server.Register(GameMsgType.MSG_C2S_GetRankingDatas, ranking.OnGetRankingDatas);
            server.Register(GameMsgType.MSG_C2S_GetRankingRewardInfo, ranking.OnGetRewardInfo);
            return ranking;
        }

        private static DateTime WeekOf(DateTime time)
        {
            return time.Date.AddDays(-(((int)time.DayOfWeek + 6) % 7));
        }

        private void OnRoleEntered(Session session, Account account)
        {
            if (!m_Roles.Contains(account))
            {
                m_Roles.Add(account);
            }
        }

        private void CheckWeek()
        {
            DateTime week = WeekOf(DateTime.Now);
            if (week != m_Week)
            {
                m_LastWeekMarks = week == m_Week.AddDays(7) ? new Dictionary<uint, uint>(m_WeekMarks) : new Dictionary<uint, uint>();
                m_WeekMarks.Clear();
                m_Week = week;
            }
        }

        private void OnMatchEnded(RoomAnswers.ServerRoom room, GameMsg_S2C_EndRoomSuc end)
        {
            CheckWeek();
            foreach (KeyValuePair<Session, uint> mark in room.m_Marks)
            {
                Role role = mark.Key.Role;
                if (role != null)
                {
                    uint marks;
                    m_WeekMarks.TryGetValue(role.m_nRoleID, out marks);
                    m_WeekMarks[role.m_nRoleID] = marks + mark.Value;
                }
            }
        }

        /// <summary>
        /// The ranking's entries, first place first; an unknown type or detail has none.
        /// </summary>
        private List<Entry> Ranking(byte type, byte detail)
        {
            CheckWeek();
            List<Entry> entries = new List<Entry>();
            if (type == LevelType && detail == (byte)ERankingDetailType.CurrentWeek)
            {
                List<Account> roles = new List<Account>(m_Roles);
                roles.Sort((a, b) => a.m_Role.m_nLevel != b.m_Role.m_nLevel ? b.m_Role.m_nLevel.CompareTo(a.m_Role.m_nLevel)
                    : a.m_Role.m_nExp != b.m_Role.m_nExp ? b.m_Role.m_nExp.CompareTo(a.m_Role.m_nExp) : a.m_Role.m_nRoleID.CompareTo(b.m_Role.m_nRoleID));
                foreach (Account account in roles)
                {
                    entries.Add(new Entry() { m_Account = account, m_strValue = account.m_Role.m_nLevel.ToString() });
                }
            }
            else if (type == MarkType && detail != (byte)ERankingDetailType.Active)
            {
                List<KeyValuePair<uint, uint>> marks = new List<KeyValuePair<uint, uint>>(detail == (byte)ERankingDetailType.CurrentWeek ? m_WeekMarks : m_LastWeekMarks);
                marks.Sort((a, b) => a.Value != b.Value ? b.Value.CompareTo(a.Value) : a.Key.CompareTo(b.Key));
                foreach (KeyValuePair<uint, uint> mark in marks)
                {
                    Account account = m_Server.AccountOfRole(mark.Key);
                    if (account != null)
                    {
                        entries.Add(new Entry() { m_Account = account, m_strValue = mark.Value.ToString() });
                    }
                }
            }
            return entries;
        }

        /// <summary>
        /// A type: id, title sprite, active board, its column names, the first place's name and
        /// value, ready.
        /// </summary>
        private void WriteType(NetWriteBuffer w, byte type, string title, string valueName)
        {
            List<Entry> first = Ranking(type, (byte)ERankingDetailType.CurrentWeek);
            w.PutByte(type);
            w.PutString(title);
            w.PutBool(false);
            w.PutByte(3);
            w.PutString("Rank");
            w.PutString("Name");
            w.PutString(valueName);
            w.PutString(first.Count > 0 ? first[0].m_Account.m_Role.m_strName : string.Empty);
            w.PutString(first.Count > 0 ? first[0].m_strValue : string.Empty);
            w.PutBool(true);
        }

        /// <summary>
        /// The page of the types asked for: page, total, then the page's types.
        /// </summary>
        private void OnGetRankingTypes(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            ushort page = r.GetUShort();
            byte pageSize = r.GetByte();
            if (r.ReadError || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            byte[] types = { LevelType, MarkType };
            int first = pageSize > 0 ? Math.Min(page * pageSize, (types.Length - 1) / pageSize * pageSize) : 0;
            int count = Math.Max(0, Math.Min(pageSize, types.Length - first));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRankingTypesSuc, w =>
            {
                w.PutUShort((ushort)(pageSize > 0 ? first / pageSize : 0));
                w.PutUShort((ushort)types.Length);
                w.PutByte((byte)count);
                for (int i = first; i < first + count; i++)
                {
                    if (types[i] == LevelType)
                    {
                        WriteType(w, LevelType, "ranking_level", "Level");
                    }
                    else
                    {
                        WriteType(w, MarkType, "ranking_mark", "Marks");
                    }
                }
            }));
        }

        /// <summary>
        /// Type, detail, page and page size; the answer: the asker's place (0: not ranked), page,
        /// total, then the page's places, each with its shown values and its role's look.
        /// </summary>
        private void OnGetRankingDatas(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            byte type = r.GetByte();
            byte detail = r.GetByte();
            ushort page = r.GetUShort();
            byte pageSize = r.GetByte();
            if (r.ReadError || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            List<Entry> entries = Ranking(type, detail);
            int myPlace = entries.FindIndex(e => e.m_Account == session.m_Account) + 1;
            int first = pageSize > 0 && entries.Count > 0 ? Math.Min(page * pageSize, (entries.Count - 1) / pageSize * pageSize) : 0;
            int count = Math.Max(0, Math.Min(pageSize, entries.Count - first));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRankingDatasSuc, w =>
            {
                w.PutUShort((ushort)myPlace);
                w.PutUShort((ushort)(pageSize > 0 ? first / pageSize : 0));
                w.PutUShort((ushort)entries.Count);
                w.PutByte((byte)count);
                for (int i = first; i < first + count; i++)
                {
                    Role role = entries[i].m_Account.m_Role;
                    w.PutUShort((ushort)(i + 1));
                    w.PutByte(3);
                    w.PutString((i + 1).ToString());
                    w.PutString(role.m_strName);
                    w.PutString(entries[i].m_strValue);
                    w.PutUInt(0);
                    w.PutByte(1);
                    w.PutUInt(role.m_nRoleID);
                    w.PutByte(role.m_nSex);
                    w.PutByte(role.m_nSkin);
                    w.PutBool(false);
                    w.PutUShort(0);
                    w.PutUShort(0);
                    RoleOut.PutLooks(w, m_Server, entries[i].m_Account);
                }
            }));
        }

        /// <summary>
        /// The rules of the type: its reward and marks rules, then the reward tiers (bound M
        /// coins, gold, first and last place, items); a ranking without rewards has none.
        /// </summary>
        private void OnGetRewardInfo(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            byte type = r.GetByte();
            if (r.ReadError)
            {
                return;
            }
            bool rewarded = type == MarkType;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRankingRewardInfoSuc, w =>
            {
                w.PutString(rewarded ? "The top ten of the week get gold." : string.Empty);
                w.PutString(rewarded ? "Each ended match adds its marks." : string.Empty);
                w.PutUShort((ushort)(rewarded ? MarkRewardGold.Length : 0));
                for (int i = 0; rewarded && i < MarkRewardGold.Length; i++)
                {
                    w.PutInt(0);
                    w.PutInt(MarkRewardGold[i]);
                    w.PutUShort(MarkRewardPlaces[i, 0]);
                    w.PutUShort(MarkRewardPlaces[i, 1]);
                    w.PutUShort(0);
                }
            }));
        }
    }
}
