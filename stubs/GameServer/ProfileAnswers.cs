// Stand-in for the game server's own-role profile requests: the buff list and the shown title.
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;

namespace GameServer
{
    /// <summary>
    /// The buffs and titles of each role. A new role has no buffs and owns no titles; it can
    /// always take its shown title off (id 0) and show only a title it owns.
    /// </summary>
    public class ProfileAnswers
    {
        public const byte ChangeTitleNotOwned = 1;

        public class RoleProfile
        {
            public List<BuffInfo> m_Buffs = new List<BuffInfo>();
            public HashSet<uint> m_Titles = new HashSet<uint>();
            public uint m_nCurrentTitle;
        }

        private readonly GameServer m_Server;
        private readonly Dictionary<uint, RoleProfile> m_Profiles = new Dictionary<uint, RoleProfile>();

        public ProfileAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static ProfileAnswers Attach(GameServer server)
        {
            ProfileAnswers profiles = new ProfileAnswers(server);
            server.Register(GameMsgType.MSG_C2S_GetAllBuff, profiles.OnGetAllBuff);
            server.Register(GameMsgType.MSG_C2S_ChangeTitle, profiles.OnChangeTitle);
            return profiles;
        }

        /// <summary>
        /// The profile of the session's role; null before a role is entered.
        /// </summary>
        public RoleProfile Of(Session session)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return null;
            }
            RoleProfile profile;
            if (!m_Profiles.TryGetValue(session.m_Account.m_Role.m_nRoleID, out profile))
            {
                profile = new RoleProfile();
                m_Profiles[session.m_Account.m_Role.m_nRoleID] = profile;
            }
            return profile;
        }

        private void OnGetAllBuff(Session session, GameMsgType msgType, byte[] body)
        {
            RoleProfile profile = Of(session);
            if (m_Server.Read<GameMsg_C2S_GetAllBuff>(session, body) == null || profile == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetAllBuff, w =>
            {
                w.PutUShort((ushort)profile.m_Buffs.Count);
                foreach (BuffInfo buff in profile.m_Buffs)
                {
                    w.PutUShort(buff.m_nGeneID);
                    w.PutByte(buff.m_nBuffType);
                    w.PutByte(buff.m_nBuffSrcType);
                    w.PutInt(buff.m_nPercent);
                    w.PutInt(buff.m_nLeftTime);
                    w.PutUInt(buff.m_strItemType);
                    w.PutBool(buff.m_bCanRemove);
                }
            }));
        }

        private void OnChangeTitle(Session session, GameMsgType msgType, byte[] body)
        {
            GameMsg_C2S_ChangeTitle req = m_Server.Read<GameMsg_C2S_ChangeTitle>(session, body);
            RoleProfile profile = Of(session);
            if (req == null || profile == null)
            {
                return;
            }
            GameMsg_S2C_ChangeTitleResult res = new GameMsg_S2C_ChangeTitleResult();
            if (req.m_nTittleID != 0 && !profile.m_Titles.Contains(req.m_nTittleID))
            {
                res.m_ErrorCode = ChangeTitleNotOwned;
            }
            else
            {
                profile.m_nCurrentTitle = req.m_nTittleID;
            }
            res.m_TitleID = profile.m_nCurrentTitle;
            session.Send(res);
        }
    }
}
