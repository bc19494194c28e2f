// Stand-in for the game server's activity centre, announcements, sign-in, activeness, fresher quest and reward, and month card requests.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.MonthCard;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Network.SignIn;

namespace GameServer
{
    /// <summary>
    /// The activity state of each role: the days it signed in, its fresher-reward days and fresher
    /// quests, the activeness and recharge rewards it took, the activities and announcements it read.
    /// The announcements are the server's; the activity centre shows the latest
    /// as its text activity, and a recharge reward whose tiers count only paid recharges (none here:
    /// payment stays unpaid, so only a tier of 0 is reached); the month card is never opened.
    /// </summary>
    public class ActivityAnswers
    {
        public const int SignDays = 7;
        public const int SignMoney = 100;
        public const int FresherDays = 7;
        public const int FresherDayMoney = 50;
        public const uint CheckInFailAlreadySigned = 1;
        public const uint ActivenessPerCheckIn = 20;
        public static readonly uint[] ActivenessTiers = { 20, 60 };
        public static readonly uint[] ChargeTiers = { 0, 100, 500 };
        public static readonly int[] ChargeTierMoney = { 100, 10, 50 };
        public const string ChargeTierNotReached = "The recharge total has not reached this tier.";

        private class Announcement
        {
            public int m_nID;
            public string m_strTitle;
            public string m_strContent;
            public DateTime m_Date = DateTime.Now;
        }

        private class FresherQuest
        {
            public ushort m_nID;
            public byte m_nDay;
            public byte m_nTargetType;
            public int m_nRequire;
            public int m_nMoney;
            public string m_strDes;

            /// <summary>
            /// The money a VIP gets besides (the list's second reward).
            /// </summary>
            public int VipMoney
            {
                get { return m_nMoney * 2; }
            }
        }

        /// <summary>
        /// Fresher quests: the first (sign in once) is done by signing in.
        /// </summary>
        private static readonly FresherQuest[] s_FresherQuests =
        {
            new FresherQuest() { m_nID = 1, m_nDay = 1, m_nTargetType = (byte)EActivenessCondition.CheckIn, m_nRequire = 1, m_nMoney = 100, m_strDes = "Sign in once" },
            new FresherQuest() { m_nID = 2, m_nDay = 1, m_nTargetType = (byte)EActivenessCondition.MatchMusic, m_nRequire = 3, m_nMoney = 200, m_strDes = "Finish 3 dances" },
            new FresherQuest() { m_nID = 3, m_nDay = 2, m_nTargetType = (byte)EActivenessCondition.DiffModeMusic, m_nRequire = 2, m_nMoney = 300, m_strDes = "Dance in 2 modes" },
        };

        public class RoleActivity
        {
            public DateTime m_Created = DateTime.Now;
            public int m_nSigned;
            public DateTime m_LastSign = DateTime.MinValue;
            public HashSet<int> m_FresherTaken = new HashSet<int>();
            public HashSet<ushort> m_QuestsTaken = new HashSet<ushort>();
            public HashSet<ushort> m_ActivenessTaken = new HashSet<ushort>();
            public HashSet<byte> m_ChargeTaken = new HashSet<byte>();
            public HashSet<byte> m_ActivitiesRead = new HashSet<byte>();
            public HashSet<int> m_AnnouncementsRead = new HashSet<int>();
            public uint m_nPaidRecharge;

            public bool SignedToday
            {
                get { return m_LastSign.Date == DateTime.Now.Date; }
            }
        }

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, RoleActivity> m_Roles = new Dictionary<uint, RoleActivity>();
        private readonly List<Announcement> m_Announcements = new List<Announcement>();

        /// <summary>
        /// The exchange seal section for the role, made before the activities are sent
        /// (ExchangeSealAnswers); null, or a null writer: closed.
        /// </summary>
        public Func<Session, Action<NetWriteBuffer>> ExchangeSeal;

        public ActivityAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
            Announce("Welcome", "Welcome to the stand-in server.");
        }

        public static ActivityAnswers Attach(GameServer server, ItemAnswers items)
        {
            ActivityAnswers a = new ActivityAnswers(server, items);
            server.Register(GameMsgType.MSG_C2S_ReadActivity, a.OnReadActivity);
            server.Register(GameMsgType.MSG_C2S_GetCumulativeRechargeReward, a.OnGetChargeReward);
            server.Register(GameMsgType.MSG_C2S_GetAnnouncement, a.OnGetAnnouncement);
            server.Register(GameMsgType.MSG_C2S_ReadAnnouncement, a.OnReadAnnouncement);
            server.Register(GameMsgType.MSG_C2S_GetAllActivitiesInfo, a.OnGetAllActivities);
            server.Register(GameMsgType.MSG_C2S_GetFresherReward, a.OnGetFresherReward);
            server.Register(GameMsgType.MSG_C2S_GetCheckInInfo, a.OnGetCheckInInfo);
            server.Register(GameMsgType.MSG_C2S_Check, a.OnCheck);
            server.Register(GameMsgType.MSG_C2S_GetActivenessData, a.OnGetActiveness);
            server.Register(GameMsgType.MSG_C2S_GetActivenessReward, a.OnGetActivenessReward);
            server.Register(GameMsgType.MSG_C2S_SendFresherQuest, a.OnSendFresherQuest);
            server.Register(GameMsgType.MSG_C2S_GetFresherQuestReward, a.OnGetFresherQuestReward);
            server.Register(GameMsgType.MSG_C2S_RequestMonthCard, a.OnRequestMonthCard);
            return a;
        }

        /// <summary>
        /// Adds an announcement; the list's version is the number of announcements.
        /// </summary>
        private void Announce(string title, string content)
        {
            lock (m_Announcements)
            {
                m_Announcements.Add(new Announcement() { m_nID = m_Announcements.Count + 1, m_strTitle = title, m_strContent = content });
            }
        }

        private Announcement LatestAnnouncement
        {
            get { lock (m_Announcements) { return m_Announcements[m_Announcements.Count - 1]; } }
        }

        /// <summary>
        /// The state of the session's role; null before a role is entered.
        /// </summary>
        public RoleActivity Of(Session session)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return null;
            }
            RoleActivity role;
            if (!m_Roles.TryGetValue(session.m_Account.m_Role.m_nRoleID, out role))
            {
                role = new RoleActivity();
                m_Roles[session.m_Account.m_Role.m_nRoleID] = role;
            }
            return role;
        }

        /// <summary>
        /// Puts count of the item into the role's bag and tells the client the place (false: no such item).
        /// </summary>
        public static bool GiveItem(ItemAnswers items, Session session, uint itemType, ushort count)
        {
            CItemInfo info = items.GetInfo(itemType);
            if (info == null)
            {
                return false;
            }
            ushort index = items.AddItem(session.m_Account.m_Role, info, count);
            items.SendPlace(session, (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info), index);
            return true;
        }

        /// <summary>
        /// How many of the item the role's bag holds.
        /// </summary>
        public static int CountItem(ItemAnswers items, Session session, uint itemType)
        {
            int count = 0;
            foreach (ItemAnswers.ServerItem item in items.GetItems(session.m_Account.m_Role).Values)
            {
                count += item.m_Info.m_nType == itemType ? item.m_nCount : 0;
            }
            return count;
        }

        /// <summary>
        /// Takes count of the item from the role's bag, place by place, telling the client each
        /// place; false (nothing taken) when the bag holds fewer.
        /// </summary>
        public static bool TakeItem(ItemAnswers items, Session session, uint itemType, int count)
        {
            if (CountItem(items, session, itemType) < count)
            {
                return false;
            }
            SortedDictionary<uint, ItemAnswers.ServerItem> bag = items.GetItems(session.m_Account.m_Role);
            foreach (uint key in new List<uint>(bag.Keys))
            {
                ItemAnswers.ServerItem item = bag[key];
                if (count == 0 || item.m_Info.m_nType != itemType)
                {
                    continue;
                }
                int taken = Math.Min(count, item.m_nCount);
                item.m_nCount -= (ushort)taken;
                count -= taken;
                if (item.m_nCount == 0)
                {
                    bag.Remove(key);
                }
                items.SendPlace(session, (ushort)(key >> 16), (ushort)(key & 0xFFFF));
            }
            return true;
        }

        private static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// A RewardItemAndMoney with money only (no items, reward type 0).
        /// </summary>
        private static void PutMoneyReward(NetWriteBuffer w, int money)
        {
            w.PutUShort(0);
            w.PutInt(money);
            w.PutInt(0);
            w.PutByte(0);
        }

        private static void PutCommonHeader(NetWriteBuffer w, RoleActivity role, ActivityType type, int weight)
        {
            w.PutByte((byte)type);
            w.PutBool(false);
            w.PutBool(role.m_ActivitiesRead.Contains((byte)type));
            w.PutInt(weight);
            w.PutString(string.Empty);
            w.PutString(string.Empty);
        }

        private static void PutShareClosed(NetWriteBuffer w, ActivityType type)
        {
            w.PutByte((byte)type);
            w.PutBool(false);
            w.PutBool(false);
            w.PutInt(0);
            w.PutUInt(0);
            w.PutUInt(0);
            for (int i = 0; i < 5; i++)
            {
                w.PutString(string.Empty);
            }
            w.PutUShort(0);
            w.PutBool(false);
            w.PutBool(false);
            w.PutBool(false);
            if (type == ActivityType.GoldMallClothShare)
            {
                w.PutString(string.Empty);
                w.PutUShort(0);
            }
        }

        /// <summary>
        /// Fresher reward day (1-based) state: days after the role's current day cannot be taken yet.
        /// </summary>
        private static FresherRewardState FresherState(RoleActivity role, int day)
        {
            if (role.m_FresherTaken.Contains(day))
            {
                return FresherRewardState.Received;
            }
            return day <= FresherDay(role) ? FresherRewardState.UnReceived : FresherRewardState.CannotReceive;
        }

        private static int FresherDay(RoleActivity role)
        {
            return Math.Min(FresherDays, (DateTime.Now.Date - role.m_Created.Date).Days + 1);
        }

        /// <summary>
        /// The sections in the order GameMsg_S2C_GetAllActivitiesInfoSuc.doDecode reads them.
        /// </summary>
        private void OnGetAllActivities(Session session, GameMsgType msgType, byte[] body)
        {
            RoleActivity role = Of(session);
            if (m_Server.Read<GameMsg_C2S_GetAllActivitiesInfo>(session, body) == null || role == null)
            {
                return;
            }
            uint now = Now();
            Action<NetWriteBuffer> seal = ExchangeSeal != null ? ExchangeSeal(session) : null;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, w =>
            {
                // Recharge reward: tiers are reached by paid recharges only.
                PutCommonHeader(w, role, ActivityType.ChargeRewardActivity, 10);
                w.PutUInt(now - 86400);
                w.PutUInt(now + 7 * 86400);
                w.PutString("Recharge reward");
                w.PutString("Recharge to reach a tier and take its reward.");
                w.PutInt((int)role.m_nPaidRecharge);
                w.PutUShort((ushort)ChargeTiers.Length);
                for (int i = 0; i < ChargeTiers.Length; i++)
                {
                    w.PutByte((byte)i);
                    w.PutInt((int)ChargeTiers[i]);
                    w.PutUShort(0);
                    w.PutInt(ChargeTierMoney[i]);
                    w.PutInt(0);
                    w.PutBool(role.m_ChargeTaken.Contains((byte)i));
                }
                w.PutByte(0);   // item reward: closed
                w.PutByte(0);   // hourly online: closed
                // The latest announcement.
                Announcement latest = LatestAnnouncement;
                PutCommonHeader(w, role, ActivityType.PlainTextActivity, 5);
                w.PutString(latest.m_strTitle);
                w.PutString(latest.m_strContent);
                w.PutUShort(0);
                w.PutByte(0);   // online time reward: closed
                // Fresher sign reward.
                w.PutBool(true);
                w.PutByte((byte)FresherDay(role));
                w.PutString("Fresher rewards");
                w.PutString("A reward for each of your first days.");
                w.PutInt(0);
                w.PutUShort(FresherDays);
                for (int day = 1; day <= FresherDays; day++)
                {
                    w.PutByte((byte)day);
                    w.PutByte((byte)FresherState(role, day));
                    w.PutUShort(1);
                    PutMoneyReward(w, FresherDayMoney * day);
                }
                w.PutByte(0);   // spend reward: closed
                PutShareClosed(w, ActivityType.GoldMallClothShare);
                PutShareClosed(w, ActivityType.StudioShare);
                w.PutByte(0);   // spend for medal: closed
                w.PutByte(0);   // buy item got medal: closed
                w.PutByte(0);   // proprietary: closed
                w.PutByte(0);   // red envelope: closed
                if (seal != null)
                {
                    seal(w);
                }
                else
                {
                    w.PutByte(0);   // exchange seal: closed
                }
                w.PutByte(0);   // expense and recharge day: closed
            }));
        }

        private void OnGetFresherReward(Session session, GameMsgType msgType, byte[] body)
        {
            FresherRewardIn req = m_Server.Read<FresherRewardIn>(session, body);
            RoleActivity role = Of(session);
            if (req == null || role == null)
            {
                return;
            }
            if (req.m_nID < 1 || req.m_nID > FresherDays || FresherState(role, req.m_nID) != FresherRewardState.UnReceived)
            {
                return;
            }
            role.m_FresherTaken.Add(req.m_nID);
            m_Items.Mall.Pay(session, -FresherDayMoney * req.m_nID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFresherRewardSuc, w => w.PutByte(req.m_nID)));
        }

        /// <summary>
        /// The activity type read; the list marks it read from then on (no answer).
        /// </summary>
        private void OnReadActivity(Session session, GameMsgType msgType, byte[] body)
        {
            RoleActivity role = Of(session);
            if (role == null)
            {
                return;
            }
            role.m_ActivitiesRead.Add(new NetReadBuffer(body).GetByte());
        }

        /// <summary>
        /// The tier: its money once the paid recharges reach it, else the refusal the screen shows.
        /// </summary>
        private void OnGetChargeReward(Session session, GameMsgType msgType, byte[] body)
        {
            RoleActivity role = Of(session);
            if (role == null)
            {
                return;
            }
            byte tier = new NetReadBuffer(body).GetByte();
            if (tier >= ChargeTiers.Length || role.m_nPaidRecharge < ChargeTiers[tier] || role.m_ChargeTaken.Contains(tier))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail, w => w.PutString(ChargeTierNotReached)));
                return;
            }
            role.m_ChargeTaken.Add(tier);
            m_Items.Mall.Pay(session, -ChargeTierMoney[tier]);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, w => w.PutByte(tier)));
        }

        /// <summary>
        /// The version the client holds: the list when it is older, else the notice that it is current.
        /// </summary>
        private void OnGetAnnouncement(Session session, GameMsgType msgType, byte[] body)
        {
            RoleActivity role = Of(session);
            if (role == null)
            {
                return;
            }
            int version = new NetReadBuffer(body).GetInt();
            List<Announcement> list;
            lock (m_Announcements)
            {
                list = new List<Announcement>(m_Announcements);
            }
            if (version == list.Count)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AnnoucementUpdated, w => { }));
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateAnnouncement, w =>
            {
                w.PutInt(list.Count);
                w.PutUShort((ushort)list.Count);
                foreach (Announcement a in list)
                {
                    w.PutInt(a.m_nID);
                    w.PutByte(0);
                    w.PutString(a.m_strTitle);
                    w.PutString(a.m_strContent);
                    w.PutString(a.m_Date.ToString("yyyy-MM-dd"));
                    w.PutBool(role.m_AnnouncementsRead.Contains(a.m_nID));
                    w.PutByte((byte)ActivityStyle.Hot);
                    w.PutUShort(0);
                    w.PutByte(0);
                }
            }));
        }

        private void OnReadAnnouncement(Session session, GameMsgType msgType, byte[] body)
        {
            RoleActivity role = Of(session);
            if (role == null)
            {
                return;
            }
            role.m_AnnouncementsRead.Add(new NetReadBuffer(body).GetInt());
        }

        private void OnGetCheckInInfo(Session session, GameMsgType msgType, byte[] body)
        {
            RoleActivity role = Of(session);
            if (m_Server.Read<GameMsg_C2S_GetCheckInfo>(session, body) == null || role == null)
            {
                return;
            }
            uint last = role.m_LastSign == DateTime.MinValue ? 0 : (uint)new DateTimeOffset(role.m_LastSign).ToUnixTimeSeconds();
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCheckInInfoResult, w =>
            {
                w.PutString("Sign in once a day to take that day's reward.");
                w.PutUInt(Now());
                w.PutUInt((uint)role.m_nSigned);
                w.PutUInt(last);
                w.PutUShort(SignDays);
                for (int day = 0; day < SignDays; day++)
                {
                    w.PutUInt((uint)day);
                    w.PutUInt(0);
                    w.PutUShort(0);
                    w.PutInt(0);
                    w.PutUInt((uint)(SignMoney * (day + 1)));
                    w.PutUInt(0);
                    w.PutUInt(0);
                    w.PutUInt(0);
                }
            }));
        }

        /// <summary>
        /// Only the next day may be signed, once a calendar day; the day's gold is paid.
        /// </summary>
        private void OnCheck(Session session, GameMsgType msgType, byte[] body)
        {
            CheckIn req = m_Server.Read<CheckIn>(session, body);
            RoleActivity role = Of(session);
            if (req == null || role == null)
            {
                return;
            }
            if (role.SignedToday || req.m_nDayId != role.m_nSigned || role.m_nSigned >= SignDays)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CheckInFail, w => w.PutUInt(CheckInFailAlreadySigned)));
                return;
            }
            role.m_nSigned++;
            role.m_LastSign = DateTime.Now;
            int money = SignMoney * (int)(req.m_nDayId + 1);
            m_Items.Mall.Pay(session, -money);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CheckInSuc, w =>
            {
                w.PutUInt(req.m_nDayId);
                w.PutUInt(0);
                w.PutUShort(0);
                w.PutInt(0);
                w.PutUInt((uint)money);
                w.PutUInt(0);
            }));
        }

        private uint DayActiveness(RoleActivity role)
        {
            return role.SignedToday ? ActivenessPerCheckIn : 0;
        }

        private void OnGetActiveness(Session session, GameMsgType msgType, byte[] body)
        {
            RoleActivity role = Of(session);
            if (m_Server.Read<GameMsg_C2S_GetActivenessData>(session, body) == null || role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetActivenessDataRes, w =>
            {
                w.PutUShort((ushort)DayActiveness(role));
                w.PutUShort((ushort)ActivenessTiers.Length);
                for (int i = 0; i < ActivenessTiers.Length; i++)
                {
                    w.PutUShort((ushort)i);
                    w.PutUInt(ActivenessTiers[i]);
                    w.PutBool(role.m_ActivenessTaken.Contains((ushort)i));
                    w.PutUShort(0);
                    w.PutUInt(0);
                    w.PutUInt(ActivenessTiers[i] * 5);
                }
                w.PutUShort(1);
                w.PutByte((byte)EActivenessCondition.CheckIn);
                w.PutUInt(1);
                w.PutUInt(role.SignedToday ? 1u : 0u);
                w.PutUInt(ActivenessPerCheckIn);
                w.PutString("Sign in");
            }));
        }

        private void OnGetActivenessReward(Session session, GameMsgType msgType, byte[] body)
        {
            ActivenessRewardIn req = m_Server.Read<ActivenessRewardIn>(session, body);
            RoleActivity role = Of(session);
            if (req == null || role == null)
            {
                return;
            }
            bool ok = req.Index < ActivenessTiers.Length && !role.m_ActivenessTaken.Contains(req.Index) && DayActiveness(role) >= ActivenessTiers[req.Index];
            if (ok)
            {
                role.m_ActivenessTaken.Add(req.Index);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetActivenessRewardRes, w =>
            {
                w.PutUShort(req.Index);
                w.PutBool(ok);
                w.PutString(ok ? string.Empty : "Activeness_RewardNotReached");
            }));
        }

        private QuestState FresherQuestState(RoleActivity role, FresherQuest quest, out int done)
        {
            done = quest.m_nTargetType == (byte)EActivenessCondition.CheckIn ? Math.Min(role.m_nSigned, quest.m_nRequire) : 0;
            if (role.m_QuestsTaken.Contains(quest.m_nID))
            {
                return QuestState.HaveAward;
            }
            return done >= quest.m_nRequire ? QuestState.UnAward : QuestState.Doing;
        }

        /// <summary>
        /// The quest states (one target each), then the quest descriptions.
        /// </summary>
        private void OnSendFresherQuest(Session session, GameMsgType msgType, byte[] body)
        {
            RoleActivity role = Of(session);
            if (m_Server.Read<GameMsg_C2S_SendFresherQuest>(session, body) == null || role == null)
            {
                return;
            }
            ushort current = 0;
            foreach (FresherQuest q in s_FresherQuests)
            {
                int done;
                if (current == 0 && FresherQuestState(role, q, out done) != QuestState.HaveAward)
                {
                    current = q.m_nID;
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendFresherQuest, w =>
            {
                w.PutBool(true);
                w.PutString(string.Empty);
                w.PutUShort(current);
                w.PutUShort((ushort)s_FresherQuests.Length);
                foreach (FresherQuest q in s_FresherQuests)
                {
                    int done;
                    QuestState state = FresherQuestState(role, q, out done);
                    w.PutUShort(q.m_nID);
                    w.PutByte((byte)state);
                    w.PutByte(1);
                    w.PutByte(q.m_nTargetType);
                    w.PutUInt(0);
                    w.PutUInt((uint)q.m_nRequire);
                    w.PutUInt((uint)done);
                    w.PutString(string.Empty);
                }
                w.PutUShort((ushort)s_FresherQuests.Length);
                foreach (FresherQuest q in s_FresherQuests)
                {
                    w.PutByte(q.m_nDay);
                    w.PutUShort(q.m_nID);
                    w.PutByte(q.m_nTargetType);
                    w.PutInt(q.m_nRequire);
                    w.PutString(q.m_strDes);
                    PutMoneyReward(w, q.m_nMoney);
                    PutMoneyReward(w, q.VipMoney);
                }
            }));
        }

        /// <summary>
        /// A done quest's reward is paid once: its money, and its VIP money to a VIP (the two
        /// rewards the list shows).
        /// </summary>
        private void OnGetFresherQuestReward(Session session, GameMsgType msgType, byte[] body)
        {
            FresherQuestRewardIn req = m_Server.Read<FresherQuestRewardIn>(session, body);
            RoleActivity role = Of(session);
            if (req == null || role == null)
            {
                return;
            }
            foreach (FresherQuest q in s_FresherQuests)
            {
                int done;
                if (q.m_nID == req.m_nQuestID && FresherQuestState(role, q, out done) == QuestState.UnAward)
                {
                    role.m_QuestsTaken.Add(q.m_nID);
                    VipAnswers vip = m_Items.Profiles != null ? m_Items.Profiles.Vip : null;
                    m_Items.Mall.Pay(session, -(q.m_nMoney + (vip != null && vip.IsVip(session.Role) ? q.VipMoney : 0)));
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, w => w.PutUShort(q.m_nID)));
                    return;
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFresherQuestRewardFail, w => w.PutString("FresherQuest_NotComplete")));
        }

        /// <summary>
        /// The card is not opened (state 0): opening it is a payment, which stays unpaid.
        /// </summary>
        private void OnRequestMonthCard(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_RequestMonthCard>(session, body) == null || Of(session) == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestMonthCardRes, w =>
            {
                w.PutByte(0);
                w.PutInt(0);
                w.PutInt(0);
                w.PutByte(0);
                w.PutUShort(0);
                w.PutInt(0);
                w.PutInt(0);
                w.PutString("Open the month card to take a gift each day.");
                w.PutInt(300);
                w.PutInt(0);
            }));
        }
        #region the requests as the server reads them

        public class FresherRewardIn : GameMsg_C2S_GetFresherReward
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nID = DataIn.GetByte();
                return true;
            }
        }

        public class CheckIn : GameMsg_C2S_Check
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nDayId = DataIn.GetUInt();
                return true;
            }
        }

        public class ActivenessRewardIn : GameMsg_C2S_GetActivenessReward
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                Index = DataIn.GetUShort();
                return true;
            }
        }

        public class FresherQuestRewardIn : GameMsg_C2S_GetFresherQuestReward
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nQuestID = DataIn.GetUShort();
                return true;
            }
        }

        #endregion
    }
}
