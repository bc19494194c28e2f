// Stand-in for the game server's wedding requests: the wedding hall's lists, wedding rooms, the wedding, blessings and the bless card.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;

namespace GameServer
{
    /// <summary>
    /// Wedding rooms of the run, one per couple: a partner creates it as host and enters, the other
    /// partner enters their own room, other roles enter from the hall's list (with the password when
    /// it has one). The host starts the wedding once both partners are in: they are married and
    /// everyone in the room goes to the ceremony; while the room stays open the wedding is running
    /// and other roles may bless it. The hall lists the rooms, the weddings (records) and the
    /// married couples by blessings (ranks).
    /// </summary>
    public class WeddingAnswers
    {
        public const int RoomSeconds = 30 * 60;
        public const int MaxGuests = 8;
        public const byte ErrorNoCouple = 1;
        public const byte ErrorHasRoom = 2;
        public const byte ErrorNoRoom = 1;
        public const byte ErrorRoomFull = 2;
        public const byte ErrorNeedPwd = 3;
        public const byte ErrorWrongPwd = 4;
        public const byte ErrorNotHost = 1;
        public const byte ErrorCoupleAway = 2;

        private class Room
        {
            public uint m_nID;
            public Pair m_Pair;
            public string m_strName = string.Empty;
            public string m_strPwd = string.Empty;
            public byte m_nType;
            public uint m_nHostID;
            public int m_nLineID;
            public DateTime m_Created;
            public bool m_bStarted;
            public List<Account> m_Players = new List<Account>();
        }

        private readonly GameServer m_Server;
        private readonly SocialAnswers m_Social;
        private readonly List<Room> m_Rooms = new List<Room>();
        private uint m_nNextRoomID = 1;

        public WeddingAnswers(GameServer server, SocialAnswers social)
        {
            m_Server = server;
            m_Social = social;
        }

        public static WeddingAnswers Attach(GameServer server, SocialAnswers social)
        {
            WeddingAnswers wedding = new WeddingAnswers(server, social);
            server.Register(GameMsgType.MSG_C2S_GetWeddingRecordList, wedding.OnGetWeddingRecordList);
            server.Register(GameMsgType.MSG_C2S_RequestWeddingRoomList, wedding.OnRequestWeddingRoomList);
            server.Register(GameMsgType.MSG_C2S_GetBlessingRankList, wedding.OnGetBlessingRankList);
            server.Register(GameMsgType.MSG_C2S_RequestCreateWeddingRoom, wedding.OnCreateRoom);
            server.Register(GameMsgType.MSG_C2S_RequestEnterMyOwnWeddingRoom, wedding.OnEnterMyOwnRoom);
            server.Register(GameMsgType.MSG_C2S_TryEnterWeddingRoom, wedding.OnTryEnterRoom);
            server.Register(GameMsgType.MSG_C2S_RequestEnterWeddingRoom, wedding.OnEnterRoom);
            server.Register(GameMsgType.MSG_C2S_RequestStartWedding, wedding.OnStartWedding);
            server.Register(GameMsgType.MSG_C2S_QuitWeddingRoom, wedding.OnQuitRoom);
            server.Register(GameMsgType.MSG_C2S_BlessingPair, wedding.OnBlessingPair);
            server.Register(GameMsgType.MSG_C2S_GetBlessingValue, wedding.OnGetBlessingValue);
            server.Register(GameMsgType.MSG_C2S_GetCoupleInfo, wedding.OnGetCoupleInfo);
            server.Register(GameMsgType.MSG_C2S_GetPersonInfo, wedding.OnGetPersonInfo);
            server.RoomMates.Add(wedding.MatesOf);
            return wedding;
        }

        private Room RoomOfPair(Pair pair)
        {
            return pair != null ? m_Rooms.Find(r => r.m_Pair == pair) : null;
        }

        private Room RoomOfPlayer(uint roleId)
        {
            return m_Rooms.Find(r => r.m_Players.Exists(a => a.m_Role.m_nRoleID == roleId));
        }

        /// <summary>
        /// The roles in the wedding room the role is in (none when it is in none).
        /// </summary>
        public List<Account> PlayersWith(uint roleId)
        {
            Room room = RoomOfPlayer(roleId);
            return room != null ? new List<Account>(room.m_Players) : new List<Account>();
        }

        /// <summary>
        /// The roles in the wedding room the role walks in; null when it is in none.
        /// </summary>
        private IEnumerable<uint> MatesOf(Session session, SceneMove scene)
        {
            Room room = scene == SceneMove.WeddingHall && session.Role != null ? RoomOfPlayer(session.Role.m_nRoleID) : null;
            return room != null ? room.m_Players.ConvertAll(a => a.m_Role.m_nRoleID) : null;
        }

        #region the hall's lists

        /// <summary>
        /// The weddings that have started: running while their room is open, and whether the asker
        /// has blessed the couple.
        /// </summary>
        private void OnGetWeddingRecordList(Session session, GameMsgType msgType, byte[] body)
        {
            Role me = session.Role;
            if (m_Server.Read<GameMsg_C2S_GetWeddingRecordList>(session, body) == null || me == null)
            {
                return;
            }
            List<Pair> married = m_Social.Pairs.FindAll(p => p.Married);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetWeddingRecordListResult, w =>
            {
                w.PutInt(married.Count);
                foreach (Pair pair in married)
                {
                    Room room = RoomOfPair(pair);
                    w.PutUInt(pair.m_nID);
                    w.PutBool(room != null && room.m_bStarted);
                    w.PutUInt(pair.Groom.m_Role.m_nRoleID);
                    w.PutString(pair.Groom.m_Role.m_strName);
                    w.PutUInt(pair.Bride.m_Role.m_nRoleID);
                    w.PutString(pair.Bride.m_Role.m_strName);
                    w.PutBool(pair.m_Blessers.Contains(me.m_nRoleID));
                }
            }));
        }

        /// <summary>
        /// One page of the open rooms (pages from 0).
        /// </summary>
        private void OnRequestWeddingRoomList(Session session, GameMsgType msgType, byte[] body)
        {
            RoomListIn req = m_Server.Read<RoomListIn>(session, body);
            if (req == null)
            {
                return;
            }
            List<Room> page = Page(m_Rooms, req.m_RequestPage, req.m_nRequestCount);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestWeddingRoomListRes, w =>
            {
                w.PutUShort(req.m_RequestPage);
                w.PutUShort((ushort)m_Rooms.Count);
                w.PutUShort((ushort)page.Count);
                foreach (Room room in page)
                {
                    w.PutUInt(room.m_nID);
                    w.PutString(room.m_strName);
                    w.PutBool(room.m_strPwd.Length > 0);
                    w.PutByte(room.m_nType);
                    for (int i = 0; i < 8; i++)
                    {
                        w.PutByte(i < room.m_Players.Count ? room.m_Players[i].m_Role.m_nSex : (byte)0);
                    }
                    w.PutUInt(room.m_Pair.Groom.m_Role.m_nRoleID);
                    w.PutString(room.m_Pair.Groom.m_Role.m_strName);
                    w.PutUInt(room.m_Pair.Bride.m_Role.m_nRoleID);
                    w.PutString(room.m_Pair.Bride.m_Role.m_strName);
                }
            }));
        }

        private static List<T> Page<T>(List<T> all, int page, int count)
        {
            List<T> result = new List<T>();
            for (int i = page * count; i < all.Count && i < (page + 1) * count; i++)
            {
                result.Add(all[i]);
            }
            return result;
        }

        /// <summary>
        /// The married couples with the most blessings first (ranks from 1; pages from 0).
        /// </summary>
        private void OnGetBlessingRankList(Session session, GameMsgType msgType, byte[] body)
        {
            RankListIn req = m_Server.Read<RankListIn>(session, body);
            if (req == null)
            {
                return;
            }
            List<Pair> ranked = Ranked();
            int first = req.m_pageIndex * req.m_everyPageCount;
            List<Pair> page = Page(ranked, req.m_pageIndex, req.m_everyPageCount);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetBlessingRankListResult, w =>
            {
                w.PutUShort(req.m_pageIndex);
                w.PutUShort((ushort)ranked.Count);
                w.PutUShort((ushort)page.Count);
                for (int i = 0; i < page.Count; i++)
                {
                    w.PutUInt((uint)(first + i + 1));
                    w.PutUInt(page[i].m_nID);
                    w.PutUInt(page[i].Groom.m_Role.m_nRoleID);
                    w.PutString(page[i].Groom.m_Role.m_strName);
                    w.PutUInt(page[i].Bride.m_Role.m_nRoleID);
                    w.PutString(page[i].Bride.m_Role.m_strName);
                    w.PutUInt(page[i].m_nBlessing);
                }
            }));
        }

        private List<Pair> Ranked()
        {
            List<Pair> ranked = m_Social.Pairs.FindAll(p => p.Married);
            ranked.Sort((a, b) => b.m_nBlessing != a.m_nBlessing ? b.m_nBlessing.CompareTo(a.m_nBlessing) : a.m_nID.CompareTo(b.m_nID));
            return ranked;
        }

        #endregion

        #region rooms

        /// <summary>
        /// A partner opens the couple's room as host and enters it.
        /// </summary>
        private void OnCreateRoom(Session session, GameMsgType msgType, byte[] body)
        {
            CreateIn req = m_Server.Read<CreateIn>(session, body);
            Role me = session.Role;
            if (req == null || me == null)
            {
                return;
            }
            Pair pair = m_Social.PairOf(me.m_nRoleID);
            byte error = pair == null ? ErrorNoCouple : RoomOfPair(pair) != null ? ErrorHasRoom : (byte)0;
            if (error != 0)
            {
                string text = error == ErrorNoCouple ? "Wedding_CreateNoCouple" : "Wedding_CreateHasRoom";
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail, w => { w.PutByte(error); w.PutString(text); w.PutInt(0); }));
                return;
            }
            Room room = new Room() { m_nID = m_nNextRoomID++, m_Pair = pair, m_strName = req.m_RoomName, m_strPwd = req.m_Password, m_nType = req.m_WeddingType, m_nHostID = me.m_nRoleID, m_nLineID = me.m_nLineID, m_Created = DateTime.UtcNow };
            m_Rooms.Add(room);
            Enter(session, room);
        }

        /// <summary>
        /// A partner enters the couple's open room.
        /// </summary>
        private void OnEnterMyOwnRoom(Session session, GameMsgType msgType, byte[] body)
        {
            Role me = session.Role;
            if (m_Server.Read<GameMsg_C2S_RequestEnterMyOwnWeddingRoom>(session, body) == null || me == null)
            {
                return;
            }
            Room room = RoomOfPair(m_Social.PairOf(me.m_nRoleID));
            if (room == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterMyOwnWeddingRoomFail, w => { w.PutByte(ErrorNoRoom); w.PutString("Wedding_NoOwnRoom"); }));
                return;
            }
            Enter(session, room);
        }

        /// <summary>
        /// Entering from the list: straight in, or asked for the room's password.
        /// </summary>
        private void OnTryEnterRoom(Session session, GameMsgType msgType, byte[] body)
        {
            TryEnterIn req = m_Server.Read<TryEnterIn>(session, body);
            Role me = session.Role;
            if (req == null || me == null)
            {
                return;
            }
            Room room = m_Rooms.Find(r => r.m_nID == req.m_RoomId);
            byte error = EnterError(room, me);
            if (error == 0 && room.m_strPwd.Length > 0 && !room.m_Pair.Has(me.m_nRoleID))
            {
                error = ErrorNeedPwd;
            }
            if (error != 0)
            {
                string text = error == ErrorNeedPwd ? string.Empty : ErrorText(error);
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_TryEnterWeddingRoomFail, w => { w.PutUInt(req.m_RoomId); w.PutByte(error); w.PutString(text); }));
                return;
            }
            Enter(session, room);
        }

        private void OnEnterRoom(Session session, GameMsgType msgType, byte[] body)
        {
            EnterIn req = m_Server.Read<EnterIn>(session, body);
            Role me = session.Role;
            if (req == null || me == null)
            {
                return;
            }
            Room room = m_Rooms.Find(r => r.m_nID == req.m_RoomId);
            byte error = EnterError(room, me);
            if (error == 0 && room.m_strPwd != req.m_RoomPwd && !room.m_Pair.Has(me.m_nRoleID))
            {
                error = ErrorWrongPwd;
            }
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterWeddingRoomFail, w => { w.PutByte(error); w.PutString(ErrorText(error)); }));
                return;
            }
            Enter(session, room);
        }

        private static byte EnterError(Room room, Role me)
        {
            if (room == null)
            {
                return ErrorNoRoom;
            }
            int guests = room.m_Players.FindAll(a => !room.m_Pair.Has(a.m_Role.m_nRoleID)).Count;
            return guests >= MaxGuests && !room.m_Pair.Has(me.m_nRoleID) ? ErrorRoomFull : (byte)0;
        }

        private static string ErrorText(byte error)
        {
            return error == ErrorNoRoom ? "Wedding_RoomNotExist" : error == ErrorRoomFull ? "Wedding_RoomFull" : "Wedding_WrongPwd";
        }

        /// <summary>
        /// The role gets the whole room; those already in it get the new player.
        /// </summary>
        private void Enter(Session session, Room room)
        {
            Account me = session.m_Account;
            if (!room.m_Players.Contains(me))
            {
                room.m_Players.Add(me);
            }
            int left = Math.Max(0, RoomSeconds - (int)(DateTime.UtcNow - room.m_Created).TotalSeconds);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterWeddingRoomSuc, w =>
            {
                w.PutUInt(room.m_nID);
                w.PutUInt(room.m_Pair.m_nID);
                w.PutString(room.m_strName);
                w.PutUInt(room.m_Pair.Groom.m_Role.m_nRoleID);
                w.PutUInt(room.m_Pair.Bride.m_Role.m_nRoleID);
                w.PutBool(room.m_strPwd.Length > 0);
                w.PutString(room.m_strPwd);
                w.PutBool(room.m_nHostID == me.m_Role.m_nRoleID);
                w.PutByte(room.m_nType);
                w.PutUInt((uint)left);
                w.PutUShort((ushort)room.m_Players.Count);
                foreach (Account player in room.m_Players)
                {
                    WritePlayer(w, room, player);
                }
            }));
            SendToRoom(room, me.m_Role.m_nRoleID, new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterWeddingPlayer, w => WritePlayer(w, room, me)));
        }

        private void SendToRoom(Room room, uint exceptRoleId, GameMsgBase msg)
        {
            m_Server.SendToRoles(room.m_Players.ConvertAll(a => a.m_Role.m_nRoleID), exceptRoleId, msg);
        }

        /// <summary>
        /// A player of the room (WeddingRoomPlayer's layout): the couple as groom and bride, the
        /// others as guests, standing at the entrance with no pet, medals or vehicle.
        /// </summary>
        private void WritePlayer(NetWriteBuffer w, Room room, Account account)
        {
            Role role = account.m_Role;
            WeddingPlayerType type = room.m_Pair.Groom == account ? WeddingPlayerType.Groom : room.m_Pair.Bride == account ? WeddingPlayerType.Bride : WeddingPlayerType.Guest;
            RoleOut.PutHead(w, role);
            w.PutBool(room.m_nHostID == role.m_nRoleID);
            w.PutByte((byte)type);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutByte((byte)PlayerMoveType.Walk);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutUShort(0);
            RoleOut.PutLooks(w, m_Server, account);
            w.PutUShort(0);
            w.PutUInt(0);
            w.PutUInt(0);
            w.PutInt(0);
        }

        /// <summary>
        /// The host starts (or, once married, replays) the wedding with both partners in the room:
        /// the couple is married from the first start, and everyone in the room hears it.
        /// </summary>
        private void OnStartWedding(Session session, GameMsgType msgType, byte[] body)
        {
            Role me = session.Role;
            if (m_Server.Read<GameMsg_C2S_RequestStartWedding>(session, body) == null || me == null)
            {
                return;
            }
            Room room = RoomOfPlayer(me.m_nRoleID);
            byte error = room == null || room.m_nHostID != me.m_nRoleID ? ErrorNotHost
                : !room.m_Players.Contains(room.m_Pair.m_A) || !room.m_Players.Contains(room.m_Pair.m_B) ? ErrorCoupleAway : (byte)0;
            if (error != 0)
            {
                string text = error == ErrorNotHost ? "Wedding_StartNotHost" : "Wedding_StartCoupleAway";
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestStartWeddingFail, w => { w.PutByte(error); w.PutString(text); }));
                return;
            }
            Pair pair = room.m_Pair;
            if (!pair.Married)
            {
                pair.m_nWeddingDate = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            room.m_bStarted = true;
            SendToRoom(room, 0, new GameServer.BodyOut(GameMsgType.MSG_S2C_NotifyWeddingStart, w =>
            {
                w.PutUInt(pair.m_nBlessing);
                w.PutUInt(pair.Groom.m_Role.m_nRoleID);
                w.PutUInt(pair.Bride.m_Role.m_nRoleID);
                w.PutUInt(pair.m_nWeddingDate);
            }));
        }

        /// <summary>
        /// The role leaves for where it asked; the others hear it; the last one out closes the room.
        /// </summary>
        private void OnQuitRoom(Session session, GameMsgType msgType, byte[] body)
        {
            QuitIn req = m_Server.Read<QuitIn>(session, body);
            Role me = session.Role;
            if (req == null || me == null)
            {
                return;
            }
            Room room = RoomOfPlayer(me.m_nRoleID);
            if (room == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitWeddingRoomFail, w => { w.PutByte(ErrorNoRoom); w.PutString("Wedding_NotInRoom"); }));
                return;
            }
            room.m_Players.Remove(session.m_Account);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitWeddingRoomSuc, w => w.PutByte((byte)req.m_HallId)));
            SendToRoom(room, me.m_nRoleID, new GameServer.BodyOut(GameMsgType.MSG_S2C_QuitWeddingPlayer, w => w.PutUInt(me.m_nRoleID)));
            if (room.m_Players.Count == 0)
            {
                m_Rooms.Remove(room);
            }
        }

        #endregion

        #region blessings and the bless card

        /// <summary>
        /// A role outside the couple blesses a running wedding once.
        /// </summary>
        private void OnBlessingPair(Session session, GameMsgType msgType, byte[] body)
        {
            BlessIn req = m_Server.Read<BlessIn>(session, body);
            Role me = session.Role;
            if (req == null || me == null)
            {
                return;
            }
            Pair pair = m_Social.PairByID(req.coupleID);
            Room room = RoomOfPair(pair);
            string error = room == null || !room.m_bStarted ? "Blessing_NotRunning"
                : pair.Has(me.m_nRoleID) ? "Blessing_Self"
                : pair.m_Blessers.Contains(me.m_nRoleID) ? "Blessing_Already" : null;
            if (error != null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BlessingError, w => w.PutString(error)));
                return;
            }
            pair.m_Blessers.Add(me.m_nRoleID);
            pair.m_nBlessing++;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BlessingPairSuc, w => { }));
        }

        /// <summary>
        /// The blessings of a running wedding and the line its room is on.
        /// </summary>
        private void OnGetBlessingValue(Session session, GameMsgType msgType, byte[] body)
        {
            ValueIn req = m_Server.Read<ValueIn>(session, body);
            if (req == null)
            {
                return;
            }
            Pair pair = m_Social.PairByID(req.coupleID);
            Room room = RoomOfPair(pair);
            if (room == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BlessingError, w => w.PutString("Blessing_NotRunning")));
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetBlessingValueResult, w =>
            {
                w.PutInt((int)pair.m_nBlessing);
                w.PutUShort((ushort)room.m_nLineID);
                w.PutString(string.Format(GameServer.LineNameFormat, room.m_nLineID));
            }));
        }

        /// <summary>
        /// The bless card of a married couple (WeddingBlessCardInfo's layout).
        /// </summary>
        private void OnGetCoupleInfo(Session session, GameMsgType msgType, byte[] body)
        {
            CoupleIn req = m_Server.Read<CoupleIn>(session, body);
            if (req == null)
            {
                return;
            }
            Pair pair = m_Social.PairByID(req.coupleID);
            if (pair == null || !pair.Married)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BlessingError, w => w.PutString("Blessing_NoCouple")));
                return;
            }
            uint rank = (uint)(Ranked().IndexOf(pair) + 1);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetCoupleInfoResult, w =>
            {
                w.PutUInt(rank);
                w.PutUInt(pair.m_nID);
                w.PutUInt(pair.Groom.m_Role.m_nRoleID);
                w.PutString(pair.Groom.m_Role.m_strName);
                w.PutUInt(pair.Bride.m_Role.m_nRoleID);
                w.PutString(pair.Bride.m_Role.m_strName);
                w.PutUInt(0);
                w.PutUInt(pair.m_nCoupleDate);
                w.PutUInt(pair.m_nWeddingDate);
                w.PutString(string.Empty);
                w.PutUInt(pair.m_nBlessing);
                w.PutUInt(pair.m_nSmallRoleID);
            }));
        }

        /// <summary>
        /// One partner of a couple as the bless card shows it: name, looks and clothes, no pet.
        /// </summary>
        private void OnGetPersonInfo(Session session, GameMsgType msgType, byte[] body)
        {
            PersonIn req = m_Server.Read<PersonIn>(session, body);
            if (req == null)
            {
                return;
            }
            Pair pair = m_Social.PairOf(req.m_RoleID);
            if (pair == null)
            {
                return;
            }
            Account account = pair.Other(req.m_RoleID) == pair.m_A ? pair.m_B : pair.m_A;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetPersonInfoResult, w =>
            {
                w.PutUInt(account.m_Role.m_nRoleID);
                w.PutString(account.m_Role.m_strName);
                w.PutByte(account.m_Role.m_nSex);
                w.PutByte(account.m_Role.m_nSkin);
                RoleOut.PutLooks(w, m_Server, account);
            }));
        }

        #endregion

        #region the requests as the server reads them

        public class RoomListIn : GameMsg_C2S_RequestWeddingRoomList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RequestPage = DataIn.GetUShort();
                m_nRequestCount = DataIn.GetUShort();
                return true;
            }
        }

        public class RankListIn : GameMsg_C2S_GetBlessingRankList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_pageIndex = DataIn.GetUShort();
                m_everyPageCount = DataIn.GetUShort();
                return true;
            }
        }

        public class CreateIn : GameMsg_C2S_RequestCreateWeddingRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_WeddingType = DataIn.GetByte();
                m_RoomName = DataIn.GetPerfixString();
                m_Password = DataIn.GetPerfixString();
                return true;
            }
        }

        public class TryEnterIn : GameMsg_C2S_TryEnterWeddingRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RoomId = DataIn.GetUInt();
                return true;
            }
        }

        public class EnterIn : GameMsg_C2S_RequestEnterWeddingRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RoomId = DataIn.GetUInt();
                m_RoomPwd = DataIn.GetPerfixString();
                return true;
            }
        }

        public class QuitIn : GameMsg_C2S_QuitWeddingRoom
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_HallId = (EWeddingRoomQuitTo)DataIn.GetByte();
                return true;
            }
        }

        public class CoupleIn : GameMsg_C2S_GetCoupleInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                coupleID = DataIn.GetUInt();
                return true;
            }
        }

        public class BlessIn : GameMsg_C2S_BlessingPair
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                coupleID = DataIn.GetUInt();
                return true;
            }
        }

        public class ValueIn : GameMsg_C2S_GetBlessingValue
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                coupleID = DataIn.GetUInt();
                return true;
            }
        }

        public class PersonIn : GameMsg_C2S_GetPersonInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_RoleID = DataIn.GetUInt();
                return true;
            }
        }

        #endregion
    }
}
