// Stand-in for the game server's festival: free gifts, wishes and blessings between roles.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace GameServer
{
    /// <summary>
    /// The festival runs (the role data's activity time is 0). Each role may take each free gift
    /// once (its gold); it has a few wishes, each paid with a wish card from the bag and giving the
    /// gold the wish info showed; it blesses a role in the world with a bless card from the bag, and
    /// takes a blessing tier's gold once it was blessed that many times.
    /// </summary>
    public class FestivalAnswers
    {
        public const uint WishCard = 31024;
        public const uint BlessCard = 31025;
        public const ushort WishCardsPerWish = 1;
        public const ushort Wishes = 3;
        public const int WishMoney = 50;
        public static readonly int[] FreeGiftMoney = { 100, 300 };
        public static readonly int[] BlessTierNeeded = { 1, 3 };
        public static readonly int[] BlessTierMoney = { 100, 300 };
        public static readonly string[] BlessWords = { "Happy festival!", "Best wishes!", "Dance on!" };

        public const byte FreeGiftTaken = 1;
        public const byte WishNoneLeft = 1;
        public const byte WishNoCard = 3;
        public const byte BlessNoRole = 1;
        public const byte BlessNoCard = 4;
        public const byte BlessRewardNotReached = 1;
        public const byte BlessRewardTaken = 2;

        private class Blessing
        {
            public string m_strFrom;
            public byte m_nWord;
        }

        private class RoleFestival
        {
            public HashSet<byte> m_GiftsTaken = new HashSet<byte>();
            public ushort m_nWishesLeft = Wishes;
            public List<Blessing> m_Blessings = new List<Blessing>();
            public HashSet<byte> m_BlessTiersTaken = new HashSet<byte>();
        }

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, RoleFestival> m_Roles = new Dictionary<uint, RoleFestival>();

        public FestivalAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static FestivalAnswers Attach(GameServer server, ItemAnswers items)
        {
            FestivalAnswers a = new FestivalAnswers(server, items);
            server.RolePacketWriters.Add(a.WriteActivityTime);
            server.Register(GameMsgType.MSG_C2S_GetFestivalFreeGiftInfo, a.OnGetFreeGiftInfo);
            server.Register(GameMsgType.MSG_C2S_GetFestivalWishInfo, a.OnGetWishInfo);
            server.Register(GameMsgType.MSG_C2S_GetFestivalBlessInfo, a.OnGetBlessInfo);
            server.Register(GameMsgType.MSG_C2S_GetFestivalGift, a.OnGetGift);
            server.Register(GameMsgType.MSG_C2S_FestivalWish, a.OnWish);
            server.Register(GameMsgType.MSG_C2S_GetFestivalBlessReward, a.OnGetBlessReward);
            server.Register(GameMsgType.MSG_C2S_BlessFriend, a.OnBlessFriend);
            return a;
        }

        private RoleFestival Of(uint roleID)
        {
            lock (m_Roles)
            {
                RoleFestival role;
                if (!m_Roles.TryGetValue(roleID, out role))
                {
                    role = new RoleFestival();
                    m_Roles[roleID] = role;
                }
                return role;
            }
        }

        private RoleFestival Of(Session session)
        {
            return session.Role != null ? Of(session.Role.m_nRoleID) : null;
        }

        /// <summary>
        /// The festival's time (FestivalData reads it): 0, running.
        /// </summary>
        private void WriteActivityTime(Account account, PrideLor.Client.Network.Login.GameMsg_S2C_CreateRoleSuc msg)
        {
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutInt(0);
            msg.m_Packets["AllActivitiesConfig"] = w.ToArray();
        }

        private void OnGetFreeGiftInfo(Session session, GameMsgType msgType, byte[] body)
        {
            RoleFestival role = Of(session);
            if (role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoSuc, w =>
            {
                w.PutByte((byte)ActivityType.FestivalFreeReward);
                w.PutUShort((ushort)FreeGiftMoney.Length);
                for (byte i = 0; i < FreeGiftMoney.Length; i++)
                {
                    w.PutByte(i);
                    w.PutByte(role.m_GiftsTaken.Contains(i) ? (byte)1 : (byte)0);
                }
            }));
        }

        private static void PutWish(NetWriteBuffer w, RoleFestival role)
        {
            w.PutUShort(0);
            w.PutInt(WishMoney * (Wishes - role.m_nWishesLeft + 1));
        }

        private void OnGetWishInfo(Session session, GameMsgType msgType, byte[] body)
        {
            RoleFestival role = Of(session);
            if (role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFestivalWishInfoSuc, w =>
            {
                w.PutByte((byte)ActivityType.FestivalWish);
                w.PutUShort(role.m_nWishesLeft);
                w.PutUShort(WishCardsPerWish);
                PutWish(w, role);
                w.PutBool(false);
            }));
        }

        private void OnGetBlessInfo(Session session, GameMsgType msgType, byte[] body)
        {
            RoleFestival role = Of(session);
            if (role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFestivalBlessInfoSuc, w =>
            {
                w.PutByte((byte)ActivityType.FestivalBless);
                lock (role)
                {
                    w.PutInt(role.m_Blessings.Count);
                    w.PutUShort((ushort)role.m_Blessings.Count);
                    foreach (Blessing b in role.m_Blessings)
                    {
                        w.PutString(b.m_strFrom);
                        w.PutByte(b.m_nWord);
                    }
                }
                w.PutUShort((ushort)BlessTierNeeded.Length);
                for (byte i = 0; i < BlessTierNeeded.Length; i++)
                {
                    w.PutByte(i);
                    w.PutInt(BlessTierNeeded[i]);
                    w.PutUShort(0);
                    w.PutInt(BlessTierMoney[i]);
                    w.PutBool(role.m_BlessTiersTaken.Contains(i));
                }
                w.PutUShort((ushort)BlessWords.Length);
                for (byte i = 0; i < BlessWords.Length; i++)
                {
                    w.PutByte(i);
                    w.PutString(BlessWords[i]);
                }
            }));
        }

        private void OnGetGift(Session session, GameMsgType msgType, byte[] body)
        {
            RoleFestival role = Of(session);
            if (role == null)
            {
                return;
            }
            byte index = new NetReadBuffer(body).GetByte();
            if (index >= FreeGiftMoney.Length || role.m_GiftsTaken.Contains(index))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFestivalGiftFail, w => w.PutByte(FreeGiftTaken)));
                return;
            }
            role.m_GiftsTaken.Add(index);
            m_Items.Mall.Pay(session, -FreeGiftMoney[index]);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFestivalGiftSuc, w =>
            {
                w.PutByte(index);
                w.PutUShort(0);
                w.PutInt(FreeGiftMoney[index]);
            }));
        }

        /// <summary>
        /// The wish's gold, paid with the wish cards; then the next wish as the info shows it.
        /// </summary>
        private void OnWish(Session session, GameMsgType msgType, byte[] body)
        {
            RoleFestival role = Of(session);
            if (role == null)
            {
                return;
            }
            if (role.m_nWishesLeft == 0 || !ActivityAnswers.TakeItem(m_Items, session, WishCard, WishCardsPerWish))
            {
                byte error = role.m_nWishesLeft == 0 ? WishNoneLeft : WishNoCard;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FestivalWishFail, w => w.PutByte(error)));
                return;
            }
            int money = WishMoney * (Wishes - role.m_nWishesLeft + 1);
            role.m_nWishesLeft--;
            m_Items.Mall.Pay(session, -money);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FestivalWishSuc, w =>
            {
                w.PutUShort(0);
                w.PutInt(money);
                PutWish(w, role);
                w.PutBool(false);
                w.PutUShort(role.m_nWishesLeft);
                w.PutUShort(WishCardsPerWish);
            }));
        }

        private void OnGetBlessReward(Session session, GameMsgType msgType, byte[] body)
        {
            RoleFestival role = Of(session);
            if (role == null)
            {
                return;
            }
            byte tier = new NetReadBuffer(body).GetByte();
            byte error = tier >= BlessTierNeeded.Length || role.m_Blessings.Count < BlessTierNeeded[tier] ? BlessRewardNotReached
                : role.m_BlessTiersTaken.Contains(tier) ? BlessRewardTaken : (byte)0;
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFestivalBlessRewardFail, w => w.PutByte(error)));
                return;
            }
            role.m_BlessTiersTaken.Add(tier);
            m_Items.Mall.Pay(session, -BlessTierMoney[tier]);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFestivalBlessRewardSuc, w => w.PutByte(tier)));
        }

        /// <summary>
        /// The role blessed (in the world) and the word: a bless card is taken, the blessed role
        /// keeps the blessing and hears it.
        /// </summary>
        private void OnBlessFriend(Session session, GameMsgType msgType, byte[] body)
        {
            if (Of(session) == null)
            {
                return;
            }
            NetReadBuffer r = new NetReadBuffer(body);
            uint friendID = r.GetUInt();
            byte word = r.GetByte();
            Session friend = m_Server.SessionOfRole(friendID);
            byte error = friend == null || friendID == session.m_Account.m_Role.m_nRoleID || word >= BlessWords.Length ? BlessNoRole
                : !ActivityAnswers.TakeItem(m_Items, session, BlessCard, 1) ? BlessNoCard : (byte)0;
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BlessFriendFail, w => w.PutByte(error)));
                return;
            }
            string name = session.m_Account.m_Role.m_strName;
            RoleFestival blessed = Of(friendID);
            lock (blessed)
            {
                blessed.m_Blessings.Insert(0, new Blessing() { m_strFrom = name, m_nWord = word });
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BlessFriendSuc, w =>
            {
                w.PutUShort(0);
                w.PutInt(0);
            }));
            friend.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetBlessFromFriend, w =>
            {
                w.PutString(name);
                w.PutByte(word);
            }));
        }
    }
}
