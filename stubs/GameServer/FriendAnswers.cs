// Stand-in for the game server's friends: the friend list, finding a role, applying, accepting, refusing and removing; the black list, notes, chat mates, recommendations and nearby roles.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;

namespace GameServer
{
    /// <summary>
    /// The roles that entered the world in this run and their friendships. A friendship is kept
    /// from each side: the friend's title (call-to) and the own title (call-by). An application
    /// reaches only a role that is online; it waits on the server until the receiver accepts or
    /// refuses it. A role put on the black list leaves the own friend list only: while the other
    /// still keeps the role as a friend, the black list entry reads relation Friend and the role
    /// may take it back as a friend without applying (AddBlackFriend); taking it off the black
    /// list ends the other side's friendship too. Whispers make chat mates; recommendations are
    /// roles that are neither friends nor black listed; nearby roles are those that sent an LBS
    /// position.
    /// </summary>
    public class FriendAnswers
    {
        public const int MaxFriendCount = 100;
        public const byte FindByRoleID = 0;

        public const byte RelationFriend = 1;
        public const byte RecommendSuccess = 0;
        public const byte RecommendInvalidType = 2;
        public const byte RecommendAll = 0;
        public const byte RecommendBoy = 1;
        public const byte RecommendGirl = 2;
        public const byte SexMale = 1;
        public const byte ChatMateList = 1;

        public class Relation
        {
            public byte m_nCallTo;
            public byte m_nCallBy;
            public string m_strNotes = string.Empty;
        }

        private readonly GameServer m_Server;
        private readonly Dictionary<uint, Role> m_Roles = new Dictionary<uint, Role>();
        // role -> (friend -> the relation as the role sees it)
        private readonly Dictionary<uint, Dictionary<uint, Relation>> m_Friends = new Dictionary<uint, Dictionary<uint, Relation>>();
        // receiver -> (applicant -> the relation as the applicant asked for it)
        private readonly Dictionary<uint, Dictionary<uint, Relation>> m_Applications = new Dictionary<uint, Dictionary<uint, Relation>>();
        // role -> the roles it put on its black list, in order
        private readonly Dictionary<uint, List<uint>> m_Black = new Dictionary<uint, List<uint>>();
        // role -> the roles it whispered with, in order
        private readonly Dictionary<uint, List<uint>> m_ChatMates = new Dictionary<uint, List<uint>>();
        // role -> its last LBS position
        private readonly Dictionary<uint, float[]> m_Positions = new Dictionary<uint, float[]>();

        public FriendAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static FriendAnswers Attach(GameServer server)
        {
            FriendAnswers friends = new FriendAnswers(server);
            server.RoleEntered.Add(friends.OnRoleEnter);
            server.Register(GameMsgType.MSG_C2S_FindPlayer, friends.OnFindPlayer);
            server.Register(GameMsgType.MSG_C2S_FriendApplication, friends.OnFriendApplication);
            server.Register(GameMsgType.MSG_C2S_AcceptApplication, friends.OnAcceptApplication);
            server.Register(GameMsgType.MSG_C2S_RefuseApplication, friends.OnRefuseApplication);
            server.Register(GameMsgType.MSG_C2S_RemoveFriend, friends.OnRemoveFriend);
            server.Register(GameMsgType.MSG_C2S_AddBlackList, friends.OnAddBlackList);
            server.Register(GameMsgType.MSG_C2S_RemoveBlackList, friends.OnRemoveBlackList);
            server.Register(GameMsgType.MSG_C2S_AddBlackFriend, friends.OnAddBlackFriend);
            server.Register(GameMsgType.MSG_C2S_GetBlackListOnlineInfo, friends.OnGetBlackListOnlineInfo);
            server.Register(GameMsgType.MSG_C2S_ReworkFriendNotes, friends.OnReworkFriendNotes);
            server.Register(GameMsgType.MSG_C2S_GetTempListPlayerOnlineInfo, friends.OnGetTempList);
            server.Register(GameMsgType.MSG_C2S_GetRecommendFriends, friends.OnGetRecommendFriends);
            server.Register(GameMsgType.MSG_C2S_UpdateLBSPositon, friends.OnUpdateLBSPosition);
            server.Register(GameMsgType.MSG_C2S_GetNearbyPlayers, friends.OnGetNearbyPlayers);
            server.BlackListWriter = friends.WriteBlackList;
            return friends;
        }

        public Role GetRole(uint roleID)
        {
            Role role;
            m_Roles.TryGetValue(roleID, out role);
            return role;
        }

        public Role FindRole(string name)
        {
            foreach (Role role in m_Roles.Values)
            {
                if (role.m_strName == name)
                {
                    return role;
                }
            }
            return null;
        }

        /// <summary>
        /// The session a role is playing in, the latest when it logged in twice; null while it is
        /// offline.
        /// </summary>
        public Session SessionOf(uint roleID)
        {
            Session found = null;
            foreach (Session session in m_Server.Sessions)
            {
                if (session.Role != null && session.Role.m_nRoleID == roleID)
                {
                    found = session;
                }
            }
            return found;
        }

        public bool AreFriends(uint roleID, uint otherID)
        {
            return FriendsOf(roleID).ContainsKey(otherID);
        }

        private Dictionary<uint, Relation> FriendsOf(uint roleID)
        {
            Dictionary<uint, Relation> friends;
            if (!m_Friends.TryGetValue(roleID, out friends))
            {
                friends = new Dictionary<uint, Relation>();
                m_Friends[roleID] = friends;
            }
            return friends;
        }

        private Dictionary<uint, Relation> ApplicationsTo(uint roleID)
        {
            Dictionary<uint, Relation> applications;
            if (!m_Applications.TryGetValue(roleID, out applications))
            {
                applications = new Dictionary<uint, Relation>();
                m_Applications[roleID] = applications;
            }
            return applications;
        }

        private static List<uint> ListOf(Dictionary<uint, List<uint>> lists, uint roleID)
        {
            List<uint> list;
            if (!lists.TryGetValue(roleID, out list))
            {
                list = new List<uint>();
                lists[roleID] = list;
            }
            return list;
        }

        public bool IsBlack(uint roleID, uint otherID)
        {
            return ListOf(m_Black, roleID).Contains(otherID);
        }

        /// <summary>
        /// The black list entry as the role sees it: relation Friend while the other keeps the role
        /// as a friend.
        /// </summary>
        private byte BlackRelation(uint roleID, uint blackID)
        {
            return AreFriends(blackID, roleID) ? RelationFriend : (byte)0;
        }

        /// <summary>
        /// The black list the client reads after the role data (GameMsg_S2C_BlackList).
        /// </summary>
        private void WriteBlackList(Account account, NetWriteBuffer w)
        {
            uint roleID = account.m_Role.m_nRoleID;
            List<uint> black = ListOf(m_Black, roleID);
            w.PutUShort((ushort)black.Count);
            foreach (uint blackID in black)
            {
                PutFriendInfo(w, GetRole(blackID), new Relation(), BlackRelation(roleID, blackID));
            }
        }

        public void AddChatMates(uint roleID, uint otherID)
        {
            if (!ListOf(m_ChatMates, roleID).Contains(otherID))
            {
                ListOf(m_ChatMates, roleID).Add(otherID);
            }
            if (!ListOf(m_ChatMates, otherID).Contains(roleID))
            {
                ListOf(m_ChatMates, otherID).Add(roleID);
            }
        }

        /// <summary>
        /// A role entering the world is known from now on; after its role data it gets its
        /// friend limit and its friends with their online state.
        /// </summary>
        private void OnRoleEnter(Session session, Account account)
        {
            Role role = account.m_Role;
            m_Roles[role.m_nRoleID] = role;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ResultFriendNum, w => w.PutInt(MaxFriendCount)));
            Dictionary<uint, Relation> friends = FriendsOf(role.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetFriendOnlineInfoReuslt, w =>
            {
                w.PutUShort((ushort)friends.Count);
                foreach (KeyValuePair<uint, Relation> friend in friends)
                {
                    PutFriendOnlineInfo(w, GetRole(friend.Key), friend.Value);
                }
            }));
            // Friends that are online see the role come online.
            foreach (uint friendID in friends.Keys)
            {
                Session other = SessionOf(friendID);
                if (other != null)
                {
                    Relation seen = FriendsOf(friendID)[role.m_nRoleID];
                    other.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateFriendInfo, w => PutFriendOnlineInfo(w, role, seen)));
                }
            }
        }

        /// <summary>
        /// FriendMsgInfo's layout.
        /// </summary>
        private static void PutFriendInfo(NetWriteBuffer w, Role role, Relation relation, byte relationType = 0)
        {
            w.PutUInt(role.m_nRoleID);
            w.PutString(role.m_strName);
            w.PutString(relation.m_strNotes);
            w.PutByte(role.m_nSex);
            w.PutUShort(1);
            w.PutByte(relationType);
            w.PutByte(relation.m_nCallBy);
            w.PutByte(relation.m_nCallTo);
            w.PutBool(false);
            w.PutUShort(0);
        }

        /// <summary>
        /// FriendMsgOnlineInfo's layout; an offline role has line -1 and an offline time.
        /// </summary>
        private void PutFriendOnlineInfo(NetWriteBuffer w, Role role, Relation relation, byte relationType = 0)
        {
            bool online = SessionOf(role.m_nRoleID) != null;
            w.PutUInt(role.m_nRoleID);
            w.PutString(role.m_strName);
            w.PutString(relation.m_strNotes);
            w.PutByte(role.m_nSex);
            w.PutUShort(1);
            w.PutInt(online ? role.m_nLineID : -1);
            w.PutString(online ? string.Format(GameServer.LineNameFormat, role.m_nLineID) : string.Empty);
            w.PutUInt(0);
            w.PutByte(0);
            w.PutByte(relationType);
            w.PutByte(relation.m_nCallBy);
            w.PutByte(relation.m_nCallTo);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutUInt(online ? 0 : (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            w.PutByte(0);
        }

        /// <summary>
        /// By role id or by name; no match is an empty result.
        /// </summary>
        private void OnFindPlayer(Session session, GameMsgType msgType, byte[] body)
        {
            FindPlayerIn req = m_Server.Read<FindPlayerIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            List<Role> found = new List<Role>();
            foreach (Role role in m_Roles.Values)
            {
                bool match = req.m_nFindFriendTypeIndex == FindByRoleID ? role.m_nRoleID == req.m_nFindRoleID : role.m_strName.Contains(req.m_strFindRoleName);
                if (match && role.m_nRoleID != self.m_nRoleID)
                {
                    found.Add(role);
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FindPlayerResult, w =>
            {
                w.PutUShort((ushort)found.Count);
                foreach (Role role in found)
                {
                    w.PutUInt(role.m_nRoleID);
                    w.PutString(role.m_strName);
                    w.PutUShort(1);
                    w.PutByte(role.m_nSex);
                    w.PutByte(0);
                    w.PutUShort(0);
                }
            }));
        }

        private void ApplyFail(Session session, string error, int line)
        {
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FriendApplicationFail, w => { w.PutString(error); w.PutInt(line); }));
        }

        /// <summary>
        /// The applicant hears that the application went out; the receiver gets it with the
        /// applicant's card and the titles as the receiver sees them.
        /// </summary>
        private void OnFriendApplication(Session session, GameMsgType msgType, byte[] body)
        {
            FriendApplicationIn req = m_Server.Read<FriendApplicationIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            Role target = GetRole(req.m_nRoleID);
            Session targetSession = target != null ? SessionOf(target.m_nRoleID) : null;
            if (target == null || target.m_nRoleID == self.m_nRoleID)
            {
                ApplyFail(session, "Friend_ApplyFai_NoRole", -1);
                return;
            }
            if (AreFriends(self.m_nRoleID, target.m_nRoleID))
            {
                ApplyFail(session, "Fri_ExitFriend", -1);
                return;
            }
            if (FriendsOf(self.m_nRoleID).Count >= MaxFriendCount || FriendsOf(target.m_nRoleID).Count >= MaxFriendCount)
            {
                ApplyFail(session, "Friend_ApplyFai_Full", -1);
                return;
            }
            if (targetSession == null)
            {
                ApplyFail(session, "Friend_ApplyFai_Offline", -1);
                return;
            }
            ApplicationsTo(target.m_nRoleID)[self.m_nRoleID] = new Relation() { m_nCallTo = req.m_callTo, m_nCallBy = req.m_callBy };
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FriendApplicationSuc, w => w.PutString(target.m_strName)));
            Relation seen = new Relation() { m_nCallTo = req.m_callBy, m_nCallBy = req.m_callTo };
            targetSession.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_FriendApplication, w => { PutFriendInfo(w, self, seen); w.PutBool(req.m_bInsertMsgBox); }));
        }

        /// <summary>
        /// The receiver accepts an application that waits for it: both become friends; the
        /// receiver gets the new friend and the applicant, if online, hears it was accepted.
        /// </summary>
        private void OnAcceptApplication(Session session, GameMsgType msgType, byte[] body)
        {
            AcceptApplicationIn req = m_Server.Read<AcceptApplicationIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            Dictionary<uint, Relation> applications = ApplicationsTo(self.m_nRoleID);
            Relation asked;
            Role applicant = GetRole(req.m_nRoleID);
            if (applicant == null || !applications.TryGetValue(applicant.m_nRoleID, out asked))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AcceptApplicationFail, w => w.PutString("Friend_AcceptFai_NoApplication")));
                return;
            }
            applications.Remove(applicant.m_nRoleID);
            if (FriendsOf(self.m_nRoleID).Count >= MaxFriendCount || FriendsOf(applicant.m_nRoleID).Count >= MaxFriendCount)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AcceptApplicationFail, w => w.PutString("Friend_ApplyFai_Full")));
                return;
            }
            Relation applicantView = new Relation() { m_nCallTo = asked.m_nCallTo, m_nCallBy = asked.m_nCallBy };
            Relation selfView = new Relation() { m_nCallTo = asked.m_nCallBy, m_nCallBy = asked.m_nCallTo };
            FriendsOf(applicant.m_nRoleID)[self.m_nRoleID] = applicantView;
            FriendsOf(self.m_nRoleID)[applicant.m_nRoleID] = selfView;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AcceptApplicationSuc, w => PutFriendInfo(w, applicant, selfView)));
            Session applicantSession = SessionOf(applicant.m_nRoleID);
            if (applicantSession != null)
            {
                applicantSession.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_NotityHasBeenAccepted, w => PutFriendInfo(w, self, applicantView)));
            }
        }

        private void OnRefuseApplication(Session session, GameMsgType msgType, byte[] body)
        {
            AcceptApplicationIn req = m_Server.Read<AcceptApplicationIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            if (!ApplicationsTo(self.m_nRoleID).Remove(req.m_nRoleID))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefuseApplicationFail, w => w.PutString("Friend_AcceptFai_NoApplication")));
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefuseApplicationSuc, w => w.PutUInt(req.m_nRoleID)));
        }

        /// <summary>
        /// Ends the friendship on both sides; the other side hears it when online.
        /// </summary>
        private void OnRemoveFriend(Session session, GameMsgType msgType, byte[] body)
        {
            RemoveFriendIn req = m_Server.Read<RemoveFriendIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            if (!FriendsOf(self.m_nRoleID).Remove(req.m_nRoleId))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RemoveFriendFail, w => w.PutString("Friend_RemoveFai_NotFriend")));
                return;
            }
            FriendsOf(req.m_nRoleId).Remove(self.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RemoveFriendSuc, w => w.PutUInt(req.m_nRoleId)));
            Session other = SessionOf(req.m_nRoleId);
            if (other != null)
            {
                other.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_HasBeenRemovedFriend, w => w.PutUInt(self.m_nRoleID)));
            }
        }

        /// <summary>
        /// The role leaves the own friend list (the other keeps its side) and goes on the black
        /// list; the entry comes back with its relation.
        /// </summary>
        private void OnAddBlackList(Session session, GameMsgType msgType, byte[] body)
        {
            RoleIn req = m_Server.Read<RoleIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            Role target = GetRole(req.m_nRoleId);
            if (target == null || target.m_nRoleID == self.m_nRoleID)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AddBlackListFail, w => w.PutString("Friend_ApplyFai_NoRole")));
                return;
            }
            if (IsBlack(self.m_nRoleID, target.m_nRoleID))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AddBlackListFail, w => w.PutString("Friend_BlackFai_InBlackList")));
                return;
            }
            Relation relation;
            if (!FriendsOf(self.m_nRoleID).TryGetValue(target.m_nRoleID, out relation))
            {
                relation = new Relation();
            }
            FriendsOf(self.m_nRoleID).Remove(target.m_nRoleID);
            ListOf(m_Black, self.m_nRoleID).Add(target.m_nRoleID);
            byte relationType = BlackRelation(self.m_nRoleID, target.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AddBlackListSuc, w => PutFriendInfo(w, target, relation, relationType)));
        }

        /// <summary>
        /// Off the black list; the other's friendship ends with it and the other hears it.
        /// </summary>
        private void OnRemoveBlackList(Session session, GameMsgType msgType, byte[] body)
        {
            RoleIn req = m_Server.Read<RoleIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            if (!ListOf(m_Black, self.m_nRoleID).Remove(req.m_nRoleId))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RemoveBlackListFail, w => w.PutString("Friend_BlackFai_NotInBlackList")));
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RemoveBlackListSuc, w => w.PutUInt(req.m_nRoleId)));
            if (FriendsOf(req.m_nRoleId).Remove(self.m_nRoleID))
            {
                Session other = SessionOf(req.m_nRoleId);
                if (other != null)
                {
                    other.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_HasBeenRemovedBlackList, w => w.PutUInt(self.m_nRoleID)));
                }
            }
        }

        /// <summary>
        /// A black listed role that still keeps the role as a friend becomes its friend again.
        /// </summary>
        private void OnAddBlackFriend(Session session, GameMsgType msgType, byte[] body)
        {
            RoleIn req = m_Server.Read<RoleIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            Role target = GetRole(req.m_nRoleId);
            Relation kept;
            if (target == null || !IsBlack(self.m_nRoleID, target.m_nRoleID) || !FriendsOf(target.m_nRoleID).TryGetValue(self.m_nRoleID, out kept))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AddBlackFriendFail, w => w.PutString("Friend_BlackFai_NotFriend")));
                return;
            }
            if (FriendsOf(self.m_nRoleID).Count >= MaxFriendCount)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AddBlackFriendFail, w => w.PutString("Friend_ApplyFai_Full")));
                return;
            }
            ListOf(m_Black, self.m_nRoleID).Remove(target.m_nRoleID);
            Relation selfView = new Relation() { m_nCallTo = kept.m_nCallBy, m_nCallBy = kept.m_nCallTo };
            FriendsOf(self.m_nRoleID)[target.m_nRoleID] = selfView;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AcceptApplicationSuc, w => PutFriendInfo(w, target, selfView)));
        }

        private void OnGetBlackListOnlineInfo(Session session, GameMsgType msgType, byte[] body)
        {
            Role self = session.Role;
            if (m_Server.Read<GameMsg_C2S_GetBlackListOnlineInfo>(session, body) == null || self == null)
            {
                return;
            }
            List<uint> black = ListOf(m_Black, self.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc, w =>
            {
                w.PutUShort((ushort)black.Count);
                foreach (uint blackID in black)
                {
                    PutFriendOnlineInfo(w, GetRole(blackID), new Relation(), BlackRelation(self.m_nRoleID, blackID));
                }
            }));
        }

        /// <summary>
        /// Kept with the friendship; the client shows the new notes at once and waits for nothing.
        /// </summary>
        private void OnReworkFriendNotes(Session session, GameMsgType msgType, byte[] body)
        {
            NotesIn req = m_Server.Read<NotesIn>(session, body);
            Role self = session.Role;
            Relation relation;
            if (req != null && self != null && FriendsOf(self.m_nRoleID).TryGetValue(req.m_nSelectRoleID, out relation))
            {
                relation.m_strNotes = req.m_strNotes;
            }
        }

        /// <summary>
        /// The chat mates (list type 1) with their online state; play mates are not kept.
        /// </summary>
        private void OnGetTempList(Session session, GameMsgType msgType, byte[] body)
        {
            TempListIn req = m_Server.Read<TempListIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            List<uint> mates = req.m_nListType == ChatMateList ? ListOf(m_ChatMates, self.m_nRoleID) : new List<uint>();
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, w =>
            {
                w.PutByte(req.m_nListType);
                w.PutUShort((ushort)mates.Count);
                foreach (uint mateID in mates)
                {
                    Relation relation;
                    FriendsOf(self.m_nRoleID).TryGetValue(mateID, out relation);
                    PutFriendOnlineInfo(w, GetRole(mateID), relation ?? new Relation());
                }
            }));
        }

        /// <summary>
        /// Up to the asked count of roles, of the asked sex, that are neither the role, its friends
        /// nor on its black list; no refresh cool-down.
        /// </summary>
        private void OnGetRecommendFriends(Session session, GameMsgType msgType, byte[] body)
        {
            RecommendIn req = m_Server.Read<RecommendIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            List<Role> found = new List<Role>();
            if (req.m_nRefreshType <= RecommendGirl)
            {
                foreach (Role role in m_Roles.Values)
                {
                    bool sexFits = req.m_nRefreshType == RecommendAll || (req.m_nRefreshType == RecommendBoy) == (role.m_nSex == SexMale);
                    if (found.Count < req.m_nRefreshCount && sexFits && role.m_nRoleID != self.m_nRoleID
                        && !AreFriends(self.m_nRoleID, role.m_nRoleID) && !IsBlack(self.m_nRoleID, role.m_nRoleID))
                    {
                        found.Add(role);
                    }
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRecommendFriendsResult, w =>
            {
                w.PutByte(req.m_nRefreshType <= RecommendGirl ? RecommendSuccess : RecommendInvalidType);
                w.PutInt(0);
                w.PutByte(1);
                w.PutUShort((ushort)found.Count);
                foreach (Role role in found)
                {
                    w.PutUInt(role.m_nRoleID);
                    w.PutString(role.m_strName);
                    w.PutUShort(1);
                    w.PutByte(role.m_nSex);
                    w.PutByte(0);
                    w.PutUShort(0);
                }
            }));
        }

        private void OnUpdateLBSPosition(Session session, GameMsgType msgType, byte[] body)
        {
            PositionIn req = m_Server.Read<PositionIn>(session, body);
            Role self = session.Role;
            if (req != null && self != null)
            {
                m_Positions[self.m_nRoleID] = new float[] { req.m_fX, req.m_fY };
            }
        }

        /// <summary>
        /// The online roles that sent a position, with their distance from the role's own.
        /// </summary>
        private void OnGetNearbyPlayers(Session session, GameMsgType msgType, byte[] body)
        {
            NearbyIn req = m_Server.Read<NearbyIn>(session, body);
            Role self = session.Role;
            if (req == null || self == null)
            {
                return;
            }
            float[] own;
            m_Positions.TryGetValue(self.m_nRoleID, out own);
            List<Role> near = new List<Role>();
            foreach (KeyValuePair<uint, float[]> position in m_Positions)
            {
                if (own != null && position.Key != self.m_nRoleID && SessionOf(position.Key) != null)
                {
                    near.Add(GetRole(position.Key));
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_NearbyPlayers, w =>
            {
                w.PutByte(req.m_LBSGetInfoType);
                w.PutUShort((ushort)near.Count);
                foreach (Role role in near)
                {
                    float[] at = m_Positions[role.m_nRoleID];
                    Relation relation;
                    FriendsOf(self.m_nRoleID).TryGetValue(role.m_nRoleID, out relation);
                    w.PutUInt(role.m_nRoleID);
                    w.PutString(role.m_strName);
                    w.PutByte(role.m_nSex);
                    w.PutUShort(1);
                    w.PutUShort(0);
                    w.PutByte(relation != null ? relation.m_nCallTo : (byte)0);
                    w.PutBool(relation == null);
                    w.PutInt(role.m_nLineID);
                    w.PutFloat((float)Math.Sqrt((at[0] - own[0]) * (at[0] - own[0]) + (at[1] - own[1]) * (at[1] - own[1])));
                    w.PutFloat(at[0]);
                    w.PutFloat(at[1]);
                }
            }));
        }

        #region the friend requests as the server reads them

        /// <summary>
        /// The black list requests share one layout: the role id.
        /// </summary>
        public class RoleIn : GameMsg_C2S_RemoveBlackList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleId = DataIn.GetUInt();
                return true;
            }
        }

        public class NotesIn : GameMsg_C2S_ReworkFriendNotes
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nSelectRoleID = DataIn.GetUInt();
                m_strNotes = DataIn.GetPerfixString();
                return true;
            }
        }

        public class TempListIn : GameMsg_C2S_GetTempListPlayerOnlineInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nListType = DataIn.GetByte();
                return true;
            }
        }

        public class RecommendIn : GameMsg_C2S_GetRecommendFriends
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRefreshType = DataIn.GetByte();
                m_nRefreshCount = DataIn.GetInt();
                return true;
            }
        }

        public class PositionIn : GameMsg_C2S_UpdateLBSPositon
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_fX = DataIn.GetFloat();
                m_fY = DataIn.GetFloat();
                return true;
            }
        }

        public class NearbyIn : GameMsg_C2S_GetNearbyPlayers
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_LBSGetInfoType = DataIn.GetByte();
                return true;
            }
        }

        public class FindPlayerIn : GameMsg_C2S_FindPlayer
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nFindFriendTypeIndex = DataIn.GetByte();
                m_nFindRoleID = DataIn.GetUInt();
                m_strFindRoleName = DataIn.GetPerfixString();
                m_nFindLevelIndex = DataIn.GetByte();
                m_nFindSexIndex = DataIn.GetByte();
                m_nFindAgeIndex = DataIn.GetByte();
                m_nFindConstellationIndex = DataIn.GetByte();
                return true;
            }
        }

        public class FriendApplicationIn : GameMsg_C2S_FriendApplication
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleID = DataIn.GetUInt();
                m_callTo = DataIn.GetByte();
                m_callBy = DataIn.GetByte();
                m_bInsertMsgBox = DataIn.GetBool();
                return true;
            }
        }

        /// <summary>
        /// Accept and refuse share one layout: role id, call-by, call-to.
        /// </summary>
        public class AcceptApplicationIn : GameMsg_C2S_AcceptApplication
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleID = DataIn.GetUInt();
                m_nCallBy = DataIn.GetByte();
                m_nCallTo = DataIn.GetByte();
                return true;
            }
        }

        public class RemoveFriendIn : GameMsg_C2S_RemoveFriend
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleId = DataIn.GetUInt();
                return true;
            }
        }

        #endregion
    }
}
