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
            public Dictionary<BuffInfo, DateTime> m_BuffEnds = new Dictionary<BuffInfo, DateTime>();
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
            server.Register(GameMsgType.MSG_C2S_UnApplyBuff, profiles.OnUnApplyBuff);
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

        /// <summary>
        /// A buff from a used item (ItemAnswers): it replaces the role's buff of the same gene, and
        /// one with a time left (seconds; -1 for no end) runs out.
        /// </summary>
        public void AddBuff(Session session, BuffInfo buff)
        {
            RoleProfile profile = Of(session);
            profile.m_Buffs.RemoveAll(b => b.m_nGeneID == buff.m_nGeneID);
            profile.m_Buffs.Add(buff);
            profile.m_BuffEnds[buff] = buff.m_nLeftTime > 0 ? DateTime.UtcNow.AddSeconds(buff.m_nLeftTime) : DateTime.MaxValue;
        }

        private static int LeftTime(RoleProfile profile, BuffInfo buff)
        {
            DateTime end;
            if (!profile.m_BuffEnds.TryGetValue(buff, out end) || end == DateTime.MaxValue)
            {
                return buff.m_nLeftTime;
            }
            return (int)Math.Ceiling((end - DateTime.UtcNow).TotalSeconds);
        }

        private void OnGetAllBuff(Session session, GameMsgType msgType, byte[] body)
        {
            RoleProfile profile = Of(session);
            if (m_Server.Read<GameMsg_C2S_GetAllBuff>(session, body) == null || profile == null)
            {
                return;
            }
            profile.m_Buffs.RemoveAll(b => LeftTime(profile, b) == 0 || LeftTime(profile, b) < -1);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetAllBuff, w =>
            {
                w.PutUShort((ushort)profile.m_Buffs.Count);
                foreach (BuffInfo buff in profile.m_Buffs)
                {
                    w.PutUShort(buff.m_nGeneID);
                    w.PutByte(buff.m_nBuffType);
                    w.PutByte(buff.m_nBuffSrcType);
                    w.PutInt(buff.m_nPercent);
                    w.PutInt(LeftTime(profile, buff));
                    w.PutUInt(buff.m_strItemType);
                    w.PutBool(buff.m_bCanRemove);
                }
            }));
        }

        /// <summary>
        /// The gene of a buff that can be removed; the answer names the gene, and a tip key when
        /// the role has no such buff.
        /// </summary>
        private void OnUnApplyBuff(Session session, GameMsgType msgType, byte[] body)
        {
            RoleProfile profile = Of(session);
            if (profile == null)
            {
                return;
            }
            ushort gene = new NetReadBuffer(body).GetUShort();
            int removed = profile.m_Buffs.RemoveAll(b => b.m_nGeneID == gene && b.m_bCanRemove);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UnApplyBuff, w => { w.PutUShort(gene); w.PutString(removed > 0 ? string.Empty : "Buff_NoBuff"); }));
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
