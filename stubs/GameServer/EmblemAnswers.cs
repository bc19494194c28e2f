// Stand-in for the game server's dance group emblem (tuanhui): the emblem effects a group has unlocked, unlocking one for the group's resources, and the emblem and effect the leader saves.
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace GameServer
{
    /// <summary>
    /// The emblems and their effects are those of the effect table (StaticData/effect.bytes, the
    /// client's CEffectInfoMgr): an emblem is the group's to take from its unlock level on; an
    /// effect is locked until the group unlocks it for resources (the effect's params 1 to 3, of
    /// resources A, B, C). Changing to another emblem or effect costs its params 4 to 6; the
    /// leader saves the group's emblem and effect (0: none), and the members see them.
    /// </summary>
    public class EmblemAnswers
    {
        /// <summary>The type of an effect in the unlock request and answer (an emblem's is 1).</summary>
        public const ushort TypeEffect = 2;
        // The error codes the group window reads: 5 refused (no resources, or not to be saved),
        // 8 already unlocked.
        public const ushort ResultOK = 0;
        public const ushort ResultRefused = 5;
        public const ushort ResultUnlocked = 8;

        private readonly GameServer m_Server;
        private readonly DanceGroupAnswers m_Groups;
        private readonly ItemAnswers m_Items;
        private readonly Dictionary<uint, HashSet<ushort>> m_Unlocked = new Dictionary<uint, HashSet<ushort>>();
        private CEffectInfoMgr m_Table;

        public EmblemAnswers(GameServer server, DanceGroupAnswers groups, ItemAnswers items)
        {
            m_Server = server;
            m_Groups = groups;
            m_Items = items;
        }

        public static EmblemAnswers Attach(GameServer server, DanceGroupAnswers groups, ItemAnswers items)
        {
            EmblemAnswers a = new EmblemAnswers(server, groups, items);
            server.Register(GameMsgType.MSG_C2S_SelectDanceGroupTuanhui, a.OnSelect);
            server.Register(GameMsgType.MSG_C2S_UnlockDanceGroupTuanhui, a.OnUnlock);
            server.Register(GameMsgType.MSG_C2S_SaveDanceGroupTuanhui, a.OnSave);
            return a;
        }

        /// <summary>
        /// The effect table of StaticData/effect.bytes (in the item table's folder).
        /// </summary>
        public CEffectInfoMgr Table
        {
            get
            {
                if (m_Table == null)
                {
                    m_Table = new CEffectInfoMgr();
                    string path = Path.Combine(Path.Combine(m_Items.DataFolder, "StaticData"), "effect.bytes");
                    XQFileStream file = new XQFileStream();
                    if (File.Exists(path) && file.Open(File.ReadAllBytes(path)))
                    {
                        m_Table.Load(file);
                    }
                }
                return m_Table;
            }
        }

        private HashSet<ushort> UnlockedOf(DanceGroupAnswers.Group group)
        {
            HashSet<ushort> unlocked;
            if (!m_Unlocked.TryGetValue(group.m_nGroupID, out unlocked))
            {
                unlocked = m_Unlocked[group.m_nGroupID] = new HashSet<ushort>();
            }
            return unlocked;
        }

        private static bool CanPay(DanceGroupAnswers.Group group, int a, int b, int c)
        {
            return group.m_Res[0] >= a && group.m_Res[1] >= b && group.m_Res[2] >= c;
        }

        private static void Pay(DanceGroupAnswers.Group group, int a, int b, int c)
        {
            group.m_Res[0] -= (uint)a;
            group.m_Res[1] -= (uint)b;
            group.m_Res[2] -= (uint)c;
        }

        /// <summary>
        /// Each effect of the table, locked (true) or unlocked for the role's group.
        /// </summary>
        private void OnSelect(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<SelectIn>(session, body) == null || role == null)
            {
                return;
            }
            DanceGroupAnswers.Group group = m_Groups.GroupOfRole(role.m_nRoleID);
            List<ushort> effects = new List<ushort>(Table.GetTuanhuiEffectInfoList().Keys);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, w =>
            {
                w.PutUShort(group != null ? ResultOK : ResultRefused);
                w.PutUShort(group != null ? (ushort)effects.Count : (ushort)0);
                if (group == null)
                {
                    return;
                }
                foreach (ushort id in effects)
                {
                    w.PutUShort(id);
                    w.PutBool(!UnlockedOf(group).Contains(id));
                }
            }));
        }

        /// <summary>
        /// The leader unlocks an effect for the group's resources.
        /// </summary>
        private void OnUnlock(Session session, GameMsgType msgType, byte[] body)
        {
            UnlockIn req = m_Server.Read<UnlockIn>(session, body);
            if (req == null)
            {
                return;
            }
            DanceGroupAnswers.Group group = m_Groups.LeadersGroup(session);
            CTuanhuiEffectInfo effect = Table.GetTuanhuiEffectInfoById(req.m_nUnlockId);
            ushort result = group == null || effect == null || req.m_nTye != TypeEffect ? ResultRefused
                : UnlockedOf(group).Contains(req.m_nUnlockId) ? ResultUnlocked
                : !CanPay(group, effect.nParam1, effect.nParam2, effect.nParam3) ? ResultRefused
                : ResultOK;
            if (result == ResultOK)
            {
                Pay(group, effect.nParam1, effect.nParam2, effect.nParam3);
                UnlockedOf(group).Add(req.m_nUnlockId);
                m_Groups.SendGroupData(group);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, w =>
            {
                w.PutUShort(result);
                w.PutUShort(req.m_nTye);
                w.PutUShort(req.m_nUnlockId);
            }));
        }

        /// <summary>
        /// The leader saves the group's emblem and effect: an emblem of the group's level, an
        /// unlocked effect (or none), each changed one paid for.
        /// </summary>
        private void OnSave(Session session, GameMsgType msgType, byte[] body)
        {
            SaveIn req = m_Server.Read<SaveIn>(session, body);
            if (req == null)
            {
                return;
            }
            DanceGroupAnswers.Group group = m_Groups.LeadersGroup(session);
            CTuanhuiBadgeInfo badge = Table.GetTuanhuiBadgeInfoById(req.m_nBadgeId);
            CTuanhuiEffectInfo effect = Table.GetTuanhuiEffectInfoById(req.m_nEffectId);
            bool valid = group != null && badge != null && badge.m_nUnlockLevel <= group.m_nLevel
                && (req.m_nEffectId == 0 || (effect != null && UnlockedOf(group).Contains(req.m_nEffectId)));
            int a = 0, b = 0, c = 0;
            if (valid && req.m_nBadgeId != group.m_nBadge)
            {
                a += badge.nParam4;
                b += badge.nParam5;
                c += badge.nParam6;
            }
            if (valid && effect != null && req.m_nEffectId != group.m_nEffect)
            {
                a += effect.nParam4;
                b += effect.nParam5;
                c += effect.nParam6;
            }
            ushort result = valid && CanPay(group, a, b, c) ? ResultOK : ResultRefused;
            if (result == ResultOK)
            {
                Pay(group, a, b, c);
                group.m_nBadge = req.m_nBadgeId;
                group.m_nEffect = req.m_nEffectId;
                m_Groups.SendGroupData(group);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew, w =>
            {
                w.PutUShort(result);
                w.PutUInt(group != null ? group.m_nGroupID : 0);
                w.PutUShort(group != null ? group.m_nBadge : (ushort)0);
                w.PutUShort(group != null ? group.m_nEffect : (ushort)0);
            }));
        }

        #region requests (the client's classes, read back)

        public class SelectIn : GameMsg_C2S_SelectDanceGroupTuanhui
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nType = DataIn.GetUShort();
                return true;
            }
        }

        public class UnlockIn : GameMsg_C2S_UnlockDanceGroupTuanhui
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nTye = DataIn.GetUShort();
                m_nUnlockId = DataIn.GetUShort();
                return true;
            }
        }

        public class SaveIn : GameMsg_C2S_SaveDanceGroupTuanhui
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nBadgeId = DataIn.GetUShort();
                m_nEffectId = DataIn.GetUShort();
                return true;
            }
        }

        #endregion
    }
}
