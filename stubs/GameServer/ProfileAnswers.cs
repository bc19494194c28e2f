// Stand-in for the game server's profile requests: the buff list, titles, the info card, the birthday, and the level an ended match raises.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Room;

namespace GameServer
{
    /// <summary>
    /// The buffs and titles of each role. A new role has no buffs and owns no titles; it can
    /// always take its shown title off (id 0) and show only a title it owns. Its first ended
    /// match gives it the title the title table names for finishing a dance, for good. A match
    /// gives a dancer FinishExp besides what its marks give; the experience fills the level's bar
    /// (the client's GetTotalExpByLev), and a full bar raises the level, with a bound M coin
    /// reward and its VIP part (VipAnswers), told when the role is back in the world
    /// (MSG_C2S_EnterZone).
    /// </summary>
    public class ProfileAnswers
    {
        public const byte ChangeTitleNotOwned = 1;
        public const uint FinishDanceTitle = 1;
        public const int PermanentTitle = -1;
        public const uint LevelUpBindMCoin = 10;
        public const uint FinishExp = 100;
        public const byte WorldZone = 0;
        public const byte ConstellationInvalid = 1;
        public const byte ConstellationSame = 2;

        public class RoleProfile
        {
            public List<BuffInfo> m_Buffs = new List<BuffInfo>();
            public Dictionary<BuffInfo, DateTime> m_BuffEnds = new Dictionary<BuffInfo, DateTime>();
            public HashSet<uint> m_Titles = new HashSet<uint>();
            public uint m_nCurrentTitle;
            public List<ushort> m_PendingLevels = new List<ushort>();
        }

        private readonly GameServer m_Server;
        private readonly Dictionary<uint, RoleProfile> m_Profiles = new Dictionary<uint, RoleProfile>();

        /// <summary>
        /// The VIP part of the level rewards (set by VipAnswers.Attach).
        /// </summary>
        public VipAnswers Vip;

        public ProfileAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static ProfileAnswers Attach(GameServer server, RoomAnswers rooms)
        {
            ProfileAnswers profiles = new ProfileAnswers(server);
            server.Register(GameMsgType.MSG_C2S_GetAllBuff, profiles.OnGetAllBuff);
            server.Register(GameMsgType.MSG_C2S_UnApplyBuff, profiles.OnUnApplyBuff);
            server.Register(GameMsgType.MSG_C2S_ChangeTitle, profiles.OnChangeTitle);
            server.Register(GameMsgType.MSG_C2S_GetRoleInfo, profiles.OnGetRoleInfo);
            server.Register(GameMsgType.MSG_C2S_ChangeConstellation, profiles.OnChangeConstellation);
            server.Register(GameMsgType.MSG_C2S_EnterZone, profiles.OnEnterZone);
            server.RolePacketWriters.Add(profiles.WritePlayerInfo);
            rooms.Ended += profiles.OnMatchEnded;
            return profiles;
        }

        private RoleProfile Of(uint roleId)
        {
            RoleProfile profile;
            if (!m_Profiles.TryGetValue(roleId, out profile))
            {
                profile = new RoleProfile();
                m_Profiles[roleId] = profile;
            }
            return profile;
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
            return Of(session.m_Account.m_Role.m_nRoleID);
        }

        /// <summary>
        /// The "playerInfo" block: the unlocked poses (none), then the titles as
        /// PlayerTitleSystem.SerializeTitle reads them.
        /// </summary>
        private void WritePlayerInfo(Account account, GameMsg_S2C_CreateRoleSuc msg)
        {
            RoleProfile profile = Of(account.m_Role.m_nRoleID);
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutUShort(0);
            w.PutUInt(profile.m_nCurrentTitle);
            w.PutUShort((ushort)profile.m_Titles.Count);
            foreach (uint title in profile.m_Titles)
            {
                w.PutUInt(title);
                w.PutInt(PermanentTitle);
            }
            msg.m_Packets["playerInfo"] = w.ToArray();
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
    
        /// <summary>
        /// The info card of a role (GameMsg_S2C_AskPlayInfo's layout), wearing what its bag holds.
        /// </summary>
        private void OnGetRoleInfo(Session session, GameMsgType msgType, byte[] body)
        {
            AskPlayerInfoIn req = m_Server.Read<AskPlayerInfoIn>(session, body);
            Account account = req != null ? m_Server.AccountOfRole(req.m_nRoleID) : null;
            if (account == null)
            {
                return;
            }
            Role role = account.m_Role;
            bool online = m_Server.SessionOfRole(role.m_nRoleID) != null;
            uint title = Of(role.m_nRoleID).m_nCurrentTitle;
            byte[] items = m_Server.ItemPacketOf(account);
            List<uint> wishes = m_Server.Wishes != null ? m_Server.Wishes(role.m_nRoleID) : new List<uint>();
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetRoleInfo, w =>
            {
                w.PutUInt(role.m_nRoleID);
                w.PutString(role.m_strName);
                w.PutByte(role.m_nSex);
                w.PutString(role.m_strBirthday);
                w.PutByte(role.m_nConstellation);
                w.PutString(string.Empty);
                w.PutByte(role.m_nSkin);
                w.PutByte(0);
                w.PutUShort(role.m_nLevel);
                w.PutUShort((ushort)title);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUInt(role.m_nExp);
                w.PutInt(online ? role.m_nLineID : 0);
                w.PutString(online ? string.Format(GameServer.LineNameFormat, role.m_nLineID) : string.Empty);
                w.PutUShort(0);
                w.PutByte(online ? (byte)1 : (byte)0);
                w.PutUShort(0);
                w.PutUShort((ushort)wishes.Count);
                wishes.ForEach(w.PutUInt);
                w.PutByte(0);
                w.PutUInt(0);
                w.PutUShort(0);
                w.PutFixLenBytes(Wrapped(items));
                w.PutFixLenBytes(Wrapped(new byte[2]));
                w.PutBool(false);
                w.PutUInt(0);
                w.PutString(string.Empty);
                w.PutUInt(0);
                w.PutString(string.Empty);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUInt(0);
            }));
        }

        /// <summary>
        /// A packet inside a fixed-length block, as the card carries the bag and the genes.
        /// </summary>
        private static byte[] Wrapped(byte[] packet)
        {
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutFixLenBytes(packet);
            return w.ToArray();
        }

        private void OnChangeConstellation(Session session, GameMsgType msgType, byte[] body)
        {
            ChangeConstellationIn req = m_Server.Read<ChangeConstellationIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            string before = role.m_strBirthday;
            byte res = 0;
            if (!role.SetBirthday(req.m_szYear, req.m_szMonth, req.m_szDay))
            {
                res = ConstellationInvalid;
            }
            else if (role.m_strBirthday == before)
            {
                res = ConstellationSame;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeConstellationRes, w =>
            {
                w.PutByte(res);
                w.PutString(role.m_strBirthday);
                w.PutByte(role.m_nConstellation);
            }));
        }

        /// <summary>
        /// Each dancer of an ended match gets FinishExp more than its marks give (shown in the
        /// results); a full bar raises the level, told once the world shows again. The first
        /// ended match gives the title for finishing a dance.
        /// </summary>
        private void OnMatchEnded(RoomAnswers.ServerRoom room, GameMsg_S2C_EndRoomSuc end)
        {
            foreach (KeyValuePair<Session, RoomPlayerInfo> pair in room.m_Players)
            {
                Role role = pair.Key.Role;
                int pos = pair.Value.m_nRolePos;
                if (role == null || pair.Value.m_nRoleType != (byte)RoleRoomType.Dancer || pos < 0 || pos >= end.m_szDancerExp.Length)
                {
                    continue;
                }
                RoleProfile profile = Of(role.m_nRoleID);
                end.m_szDancerExp[pos] += FinishExp;
                role.m_nExp += end.m_szDancerExp[pos];
                while (role.m_nExp >= TotalExpOf(role.m_nLevel))
                {
                    role.m_nExp -= TotalExpOf(role.m_nLevel);
                    role.m_nLevel++;
                    profile.m_PendingLevels.Add(role.m_nLevel);
                }
                if (profile.m_Titles.Add(FinishDanceTitle))
                {
                    pair.Key.Send(new GameMsg_S2C_SyncTitleInfo() { m_nTitleID = FinishDanceTitle, m_nDurationTime = PermanentTitle });
                }
            }
        }

        /// <summary>
        /// The experience that fills a level's bar, as the client reckons it.
        /// </summary>
        private static uint TotalExpOf(ushort level)
        {
            uint lev = Math.Max((uint)1, level);
            return 100u * lev * lev;
        }

        /// <summary>
        /// The world window shown again (location 0; the room stands on the dance stage's scene,
        /// where the client shows no level reward): the levels a match raised, and each level's
        /// reward, given.
        /// </summary>
        private void OnEnterZone(Session session, GameMsgType msgType, byte[] body)
        {
            EnterZoneIn req = m_Server.Read<EnterZoneIn>(session, body);
            RoleProfile profile = Of(session);
            if (req == null || profile == null || req.m_nLocation != WorldZone)
            {
                return;
            }
            Role role = session.m_Account.m_Role;
            if (profile.m_PendingLevels.Count > 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefreshLevel, w => { w.PutUShort(role.m_nLevel); w.PutUInt(role.m_nExp); w.PutInt(0); }));
            }
            foreach (ushort level in profile.m_PendingLevels)
            {
                List<RewardItemElem> vipItems = Vip != null ? Vip.LevelUpReward(session) : new List<RewardItemElem>();
                role.m_nPtBind += LevelUpBindMCoin;
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RefreshPtBind, w => w.PutUInt(role.m_nPtBind)));
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetLevelUpRewardInfoRes, w =>
                {
                    w.PutUShort(level);
                    w.PutInt(0);
                    w.PutInt((int)LevelUpBindMCoin);
                    w.PutUShort(0);
                    w.PutInt(0);
                    w.PutInt(0);
                    ItemAnswers.WriteRewards(w, vipItems);
                }));
            }
            profile.m_PendingLevels.Clear();
        }

        public class EnterZoneIn : GameMsg_C2S_EnterZone
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nLocation = DataIn.GetByte();
                return true;
            }
        }

        public class AskPlayerInfoIn : GameMsg_C2S_AskPlayerInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleID = DataIn.GetUInt();
                return true;
            }
        }

        public class ChangeConstellationIn : GameMsg_C2S_ChangeConstellation
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_szYear = DataIn.GetPerfixString();
                m_szMonth = DataIn.GetPerfixString();
                m_szDay = DataIn.GetPerfixString();
                return true;
            }
        }
    }
}
