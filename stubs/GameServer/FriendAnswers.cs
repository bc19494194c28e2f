// Stand-in for the game server's friends: the friend list, finding a role, applying, accepting, refusing and removing.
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
    /// refuses it.
    /// </summary>
    public class FriendAnswers
    {
        public const int MaxFriendCount = 100;
        public const byte FindByRoleID = 0;

        public class Relation
        {
            public byte m_nCallTo;
            public byte m_nCallBy;
        }

        private readonly GameServer m_Server;
        private readonly Dictionary<uint, Role> m_Roles = new Dictionary<uint, Role>();
        // role -> (friend -> the relation as the role sees it)
        private readonly Dictionary<uint, Dictionary<uint, Relation>> m_Friends = new Dictionary<uint, Dictionary<uint, Relation>>();
        // receiver -> (applicant -> the relation as the applicant asked for it)
        private readonly Dictionary<uint, Dictionary<uint, Relation>> m_Applications = new Dictionary<uint, Dictionary<uint, Relation>>();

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
                if (session.m_Account != null && session.m_Account.m_Role != null && session.m_Account.m_Role.m_nRoleID == roleID)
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

        private static Role RoleOf(Session session)
        {
            return session.m_Account != null ? session.m_Account.m_Role : null;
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
        private static void PutFriendInfo(NetWriteBuffer w, Role role, Relation relation)
        {
            w.PutUInt(role.m_nRoleID);
            w.PutString(role.m_strName);
            w.PutString(string.Empty);
            w.PutByte(role.m_nSex);
            w.PutUShort(1);
            w.PutByte(0);
            w.PutByte(relation.m_nCallBy);
            w.PutByte(relation.m_nCallTo);
            w.PutBool(false);
            w.PutUShort(0);
        }

        /// <summary>
        /// FriendMsgOnlineInfo's layout; an offline role has line -1 and an offline time.
        /// </summary>
        private void PutFriendOnlineInfo(NetWriteBuffer w, Role role, Relation relation)
        {
            bool online = SessionOf(role.m_nRoleID) != null;
            w.PutUInt(role.m_nRoleID);
            w.PutString(role.m_strName);
            w.PutString(string.Empty);
            w.PutByte(role.m_nSex);
            w.PutUShort(1);
            w.PutInt(online ? role.m_nLineID : -1);
            w.PutString(online ? string.Format(GameServer.LineNameFormat, role.m_nLineID) : string.Empty);
            w.PutUInt(0);
            w.PutByte(0);
            w.PutByte(0);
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
            Role self = RoleOf(session);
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
            Role self = RoleOf(session);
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
            Role self = RoleOf(session);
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
            Role self = RoleOf(session);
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
            Role self = RoleOf(session);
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

        #region the friend requests as the server reads them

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
